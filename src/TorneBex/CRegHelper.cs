/*
 * Reads single values from keys under HKEY_LOCAL_MACHINE and returns an empty string or zero when
 * the key or value is missing. init stores the dashboard so that successful string reads can be
 * written to its debug printer. Without init the reads still work but nothing is logged.
 */
using System;
using Microsoft.Win32;
using System.Security.Principal;
using System.Data;
using System.Management;



namespace TorneBex
{
       /// <summary>
       /// This class contains Windows registry related functions.
       /// </summary> 
       public class CRegHelper
        {
            private Dashboard m_dashboard;


        public void init(Dashboard mainForm)
        {
            m_dashboard = mainForm;
        }
        
        // Function to getStringValue of key given
            public string GetStringValueKey(string location, string name)
            {
                RegistryKey localKey;
                string strRet = string.Empty;

                // The one-argument overload opens the key read-only. A missing subkey gives null,
                // and the method then returns string.Empty without logging.
                localKey = Registry.LocalMachine.OpenSubKey(location);

                if (localKey == null)
                {
                    return strRet;
                }
                object objTemp = localKey.GetValue(name);

                if (objTemp == null)
                {
                    localKey.Close();
                    return strRet;
                }

                // Any value kind becomes text through ToString, so a DWORD of 5 gives "5".
                strRet = objTemp.ToString();

                localKey.Close();

                if (m_dashboard != null)
                {
                    m_dashboard.getDebugPrintInstance().print("GetStringValueKey: name=" + name + " value=" + strRet);
                }

                return strRet;
            }


            public int GetIntValueFromKey(string strLocation, string name)
            {
                RegistryKey localKey;
                int iRet = 0;

                localKey = Registry.LocalMachine.OpenSubKey(strLocation, false); // readonily

                if (localKey != null)
                {
                    object temp = localKey.GetValue(name);

                    if (temp == null)
                    {
                        localKey.Close();
                        return iRet;
                    }
                    try
                    {
                        // Convert.ToInt32 accepts a DWORD or a numeric string such as "42". A
                        // non-numeric string throws, and the finally block still closes the key
                        // before the exception leaves the method.
                        iRet = Convert.ToInt32(temp);
                    }
                    finally
                    {
                        localKey.Close();
                    }
                }
                return iRet;
            }
        }

        
}

using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TorneBex
{
    public static class CommonUtils
    {
        /// <summary>
        /// This function is used to convert utf8 string to C# string
        /// </summary>
        /// <param name="iPtr"></param>
        /// <returns></returns>
        public static string PtrToStringUtf8(IntPtr iPtr)
        {
            // Reads bytes until the first zero byte, so iPtr must point to a NUL-terminated
            // buffer. A zero pointer or an empty string gives "". Example: bytes 48 69 00 (hex)
            // give "Hi".
            string retStr = "";

            if (iPtr == IntPtr.Zero)
                return retStr;

            int len = 0;

            while (System.Runtime.InteropServices.Marshal.ReadByte(iPtr, len) != 0)
                len++;

            if (len == 0)
                return retStr;
            byte[] array = new byte[len];
            System.Runtime.InteropServices.Marshal.Copy(iPtr, array, 0, len);
            retStr = System.Text.Encoding.UTF8.GetString(array);

            return retStr;
        }


        /// <summary>
        /// Parse the comand line arguments 
        /// </summary>
        /// <param name="args">args is a array of strings</param>
        /// <returns></returns>
        public static StringDictionary parseArguments(string[] args)
        {
            // Example: {"-a","x","y","-b"} gives a="x y" and b="true", and {"-a","-b","v"} gives
            // a="" and b="v". StringDictionary stores keys in lower case, and a repeated parameter
            // keeps its first value. An empty args makes Last() throw; the message is shown and
            // the empty dictionary returned.
            StringDictionary dict = null;
            try
            {
                dict = new StringDictionary();
                // "-p" and "--p" split into {"", "p"}, which has length 2. A token without a
                // leading dash stays at length 1.
                Regex rx = new Regex("^-{1,2}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                string strParam = null;
                String[] parts;
                bool firstDash = false;
                StringBuilder strValue = null;

                //get the last element of the args
                string strLastElement = args.Last();
                int nIndex = 0;

                foreach (String strcurrent in args)
                {
                    parts = rx.Split(strcurrent);
                    nIndex++;

                    // A parameter starts with a hyphen, so a token like "a-b" is collected as a
                    // value.
                    if (strcurrent.StartsWith("-"))
                        firstDash = true;
                    else
                        firstDash = false;

                    if (!firstDash)
                    {

                        if (strValue == null)
                        {
                            strValue = new StringBuilder();
                            strValue.Append(parts[0]);
                        }
                        else
                        {
                            strValue.Append(" ").Append(parts[0]);
                        }
                        // keep collecting the value until the last element, by position, since an
                        // earlier word can have the same text
                        if (nIndex < args.Length)
                        {
                            continue;
                        }
                    }

                    // Found a value (for the last parameter found (space separator))
                    if (parts.Length == 1 && strParam != null)
                    {
                        if (!dict.ContainsKey(strParam))
                        {
                            if (strValue != null)
                            {
                                dict.Add(strParam, strValue.ToString().TrimEnd());
                                strValue = null;
                            }
                            else
                            {
                                dict.Add(strParam, "");
                            }
                        }
                        strParam = null;
                    }
                    // Found a parameter
                    if (parts.Length == 2)
                    {
                        if ((strParam != null) && (!dict.ContainsKey(strParam)))
                        {
                            if (strValue != null)
                            {
                                dict.Add(strParam, strValue.ToString().TrimEnd());
                                strValue = null;
                            }
                            else
                            {
                                dict.Add(strParam, "");
                            }
                        }

                        //sample "-p" = "strParam" 
                        strParam = parts[1];

                    }

                }

                // In case a parameter is still waiting
                if (strParam != null && !dict.ContainsKey(strParam))
                {
                    dict.Add(strParam, "true");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return dict;
        }
    }
}

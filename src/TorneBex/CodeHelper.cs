/*
 * Drives the dashboard's HTML page. It unpacks embedded page files and images to the output
 * directory, then fills page elements through the dashboard's JavaScript helper. In
 * updateDeviceInfo, the main path, it refuses to act while a firmware update runs. Otherwise it
 * selects a device, writes the model and firmware notifications and the details tooltip, and
 * matches the device against the firmware catalogue. It then rebuilds the drive menu and shows the
 * main view. Two pid-keyed tables give each device a display name and a model key, which serves
 * both for catalogue matching and for image file names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Diagnostics;

using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;



using System.Security.Cryptography;


namespace TorneBex
{
    public class CodeHelper
    {
        // External process name
        public string strProcessName = "TorneBex";


        // XML file name
        private string m_device_properties = "device_properties.xml";

        // Drive Model name
        public Dictionary<String, String> m_drives 
             = new Dictionary<String, String>() 
            {
                {"74F0", "SelleTor® Clip Jam"},
                {"74E7", "SelleTor® Clip Sport"},
                {"75A0", "SelleTor® Clip Sport Plus"},
                {"75A1", "SelleTor® Clip Voice"}
            };

        /// <summary>
        /// Model keys per pid. They are compared with catalogue entry models in
        /// setAvailableFirmware, and with ".png" appended they name the drive image. For example,
        /// pid "74E7" gives "clipsport.png", which must be among the files extractResources
        /// unpacks. Keep the keys in step with m_drives.
        /// </summary>
        public Dictionary<String, String> m_models
             = new Dictionary<String, String>() 
            {
                {"74F0", "clipjam"},
                {"74E7", "clipsport"},
                {"75A0", "clipsportplus"},
                {"75A1", "clipvoice"}
            };

        

        // pointer to dashboard
        public Dashboard m_dashboard;

        // smart notification to server
        public bool m_smart_notification = false;
        /// <summary>
        /// Read only inside init, so it must be set before init for debug.html to be loaded into
        /// strDebugHtml.
        /// </summary>
        public bool m_bDebug = false;

        // html to show
        public string strDebugHtml = "";

        // need to refresh submenues
        public int m_subpanel_selected = 0;

        // output directory
        private string m_output_directory = "";

        // menu item html
        private string m_strMenuItem = "<li><a <STYLE_COLOR/> href=\"<MENU_LINK/>\"><MENU_ITEM/></a></li>";

        // init layout
        public void init(Dashboard mainForm)
        {
            // The dashboard is stored first because the following steps read its server URL and
            // output directory through it.
            m_dashboard = mainForm;

            // set url from main dshboard object
            m_ServerURL = m_dashboard.m_server_url;

            if (m_bDebug)
            {
                strDebugHtml = ReadResource("debug.html");
            }

            m_output_directory = m_dashboard.GetOutputDirectory();
        }


        /// <summary>
        /// Holds the dashboard's URL copied in init, and setServerURL can replace it afterward.
        /// </summary>
        private string m_ServerURL;
        public void setServerURL(String url)
        {
            m_ServerURL = url;
        }
        public string getServerURL()
        {
            return m_ServerURL;
        }


        /// <summary>
        /// Returns the text of the first manifest resource whose name ends with strName, or null
        /// when none does. Unlike ExtractResource, no leading dot is required, so a longer name
        /// with the same ending would also match.
        /// </summary>
        public string ReadResource(string strName)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string[] resources = myAssembly.GetManifestResourceNames();
            string temp = null;
            foreach (string resource in resources)
            {
                if (resource.EndsWith(strName))
                {
                    Stream myStream = myAssembly.GetManifestResourceStream(resource);
                    StreamReader sr = new StreamReader(myStream);
                    // StreamReader detects the encoding from a byte order mark and otherwise
                    // assumes UTF-8. The first match wins and the loop stops.
                    temp = sr.ReadToEnd();
                    sr.Close();
                    break;
                }
            }
            return temp;
        }

        /// <summary>
        /// Copies the resource whose name ends with "." + strName to strOutputDirectory\strName, so
        /// "style.css" does not take "menu-drive-style.css".
        /// Returns false when no resource matches or an existing file cannot be deleted, and true
        /// after writing.
        /// </summary>
        public bool ExtractResource(string strName, string strOutputDirectory)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string[] resources = myAssembly.GetManifestResourceNames();
            foreach (string resource in resources)
            {
                if (resource.EndsWith("." + strName))
                {
                    string strOutputName = strOutputDirectory + "\\" + strName;
                        // delete file if it exists
                        FileInfo f = new FileInfo(strOutputName);
                        // Deleting first matters because OpenWrite on an existing file keeps its
                        // length. Without the delete, a shorter resource would leave trailing
                        // bytes of the old file.
                        if (f.Exists)
                        {
                            try
                            {
                                f.Delete();
                            }
                            catch (Exception e)
                            {
                                m_dashboard.getDebugPrintInstance().print("ExtractResource failed for: " + strName + ", Error:" + e.Message);
                                return false;
                            }
                        }
                        m_dashboard.getDebugPrintInstance().print("ExtractResource: " + strOutputName);

                        // write data
                        FileStream outFile = f.OpenWrite();
                        Stream myStream = myAssembly.GetManifestResourceStream(resource);
                        // Copies in 4096-byte blocks. Read returns 0 at the end of the stream,
                        // which ends the loop, and the last block writes only size bytes.
                        byte[] buffer = new byte[4096];
                        int size = 0;
                        while ((size = myStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outFile.Write(buffer, 0, size);
                        }
                        outFile.Close();
                        myStream.Close();
                    return true;
                }
            }
            return false;
        }

        // initialize strings
        public void initializeText()
        {
            // The refresh link markup and tooltip written here match enableAccess, so the two must
            // change together.
            m_dashboard.getJavascriptInstance().PutInnerJS("copyright", m_dashboard.getCultureInstance().getTexts().copyright);

            m_dashboard.getJavascriptInstance().PutInnerJS("refreshDrives", "<a class='RefreshDrives' onClick=\"javascript:external.NavScanDevices();\"></a>");
            m_dashboard.getTooltipsInstance().createTooltip3("refreshDrives", "", m_dashboard.getCultureInstance().getTexts().tooltip_refresh_drives, 875, 68);
        }

        public void disableAccess()
        {
            // Replaces the link with one that has the disabled class and no onClick, so clicking
            // starts no scan until enableAccess writes the clickable link back.
            m_dashboard.getJavascriptInstance().PutInnerJS("refreshDrives", "<a class='RefreshDrivesDisabled'></a>");
        }

        public void enableAccess()
        {
            m_dashboard.getJavascriptInstance().PutInnerJS("refreshDrives", "<a class='RefreshDrives' onClick=\"javascript:external.NavScanDevices();\"></a>");
            m_dashboard.getTooltipsInstance().createTooltip3("refreshDrives", "", m_dashboard.getCultureInstance().getTexts().tooltip_refresh_drives, 875, 68);
        }

        //check if new firmware version is available and update the strings
        private void setAvailableFirmware()
        {
            // For each device, a catalogue entry applies when its model equals m_models[pid] and
            // one of its dependency versions equals the device's current fw_version. A pid missing
            // from m_models matches no entry.
            try
            {
                // get list of firmwares
                List<CFirmwareUpdate.drive_item> driveItems = m_dashboard.getFirmwareUpdateInstance().getDriveItems();

                // for all drives
                for (int j = 0; j < m_dashboard.m_device_list.Count(); ++j)
                {
                    // find match
                    for (int i = 0; i < driveItems.Count(); ++i)
                    {
                        // match mode; an entry whose properties file could not be read has no dependencies
                        if (m_models.ContainsKey(m_dashboard.m_device_list[j].pid) && driveItems[i].model == m_models[m_dashboard.m_device_list[j].pid]
                            && driveItems[i].firmware.dependency != null)
                        {
                            //save local copy
                            // Fields are changed on this copy and only take effect through the
                            // write-back into m_device_list[j] below.
                            Dashboard.my_device_list myDevice = m_dashboard.m_device_list[j];

                            // check for dependency matching current firmware version
                            bool isMatch = false;
                            // For example, a device at fw_version "1.2" matches an entry whose
                            // dependency versions are "1.1" and "1.2". The first equal version
                            // ends this search.
                            for (int k = 0; k < driveItems[i].firmware.dependency.Count(); ++k)
                            {
                                if (driveItems[i].firmware.dependency[k].version == myDevice.fw_version)
                                {
                                    isMatch = true;
                                    break;
                                }
                            }
                            if (isMatch)
                            {
                                // The outer loop keeps scanning entries after a match, so when
                                // several entries match a device, the last one in catalogue order
                                // sets these fields.
                                myDevice.fw_version_available = driveItems[i].firmware.version;

                                // URL
                                if (driveItems[i].url.Contains(m_device_properties))
                                {
                                    // When the entry URL contains the properties file name, that
                                    // name is swapped for the firmware file name, so
                                    // ".../x/device_properties.xml" becomes ".../x/fw.bin" for
                                    // file "fw.bin". Otherwise fw_url keeps its earlier value
                                    // while fw_file is still set.
                                    myDevice.fw_url = driveItems[i].url.Replace(m_device_properties, driveItems[i].firmware.file);
                                }
                                myDevice.fw_file = driveItems[i].firmware.file;

                                // set back to list
                                m_dashboard.m_device_list[j] = myDevice;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a null catalogue list or url, is only logged. Devices
                // written back before the failure keep their new values.
                m_dashboard.getDebugPrintInstance().print("setAvailableFirmware: Exception: " + e.Message);
            }
        }



        /// <summary>
        /// Fills the model and firmware notification area for the selected device, or blanks every
        /// element when the device list is empty. It reads m_selected_device directly, so the
        /// selection must be set before this runs.
        /// </summary>
        private void setNotifications()
        {

            int index = m_dashboard.getSelectedDevice();

            if (m_dashboard.m_device_list.Count > 0)
            {
                // set notifications titles
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTitleModel", m_dashboard.getCultureInstance().getTexts().model);
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTitleFirmware", m_dashboard.getCultureInstance().getTexts().firmware_version);

                m_dashboard.getJavascriptInstance().changeIconJS("notificationIconModel", "notification_ok.png", false);


                m_dashboard.getJavascriptInstance().changeIconJS("notificationIconFirmware", "notification_ok.png", false);

                string strModelName;
                // A pid missing from m_drives shows "Not found" instead of throwing
                // KeyNotFoundException.
                if (m_drives.ContainsKey(m_dashboard.m_device_list[m_dashboard.m_selected_device].pid))
                {
                    strModelName = m_drives[m_dashboard.m_device_list[m_dashboard.m_selected_device].pid];
                }
                else
                {
                    strModelName = "Not found";
                }

                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTextModel", strModelName);
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTextFirmware", m_dashboard.m_device_list[m_dashboard.m_selected_device].fw_version);

                // A pid absent from m_models has no picture.
                string strImageFileName = "";
                if (m_models.ContainsKey(m_dashboard.m_device_list[m_dashboard.m_selected_device].pid))
                {
                    strImageFileName = m_models[m_dashboard.m_device_list[m_dashboard.m_selected_device].pid] + ".png";
                }
                // With no model key the image name is empty, the same value the no-device branch
                // uses to clear the image.
                m_dashboard.getJavascriptInstance().changeIconJS("driveImage", strImageFileName, false);

                // Called only when at least one device exists, because createDetailsTip indexes
                // the device list without checking.
                createDetailsTip();
            }
            else
            {
                // With no devices, every title, text and icon is blanked so values from an earlier
                // device do not stay on the page.
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTitleModel", "");
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTitleFirmware", "");
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTextModel", "");
                m_dashboard.getJavascriptInstance().changeIconJS("notificationIconModel", "", false);
                m_dashboard.getJavascriptInstance().changeIconJS("notificationIconFirmware", "", false);
                m_dashboard.getJavascriptInstance().PutInnerJS("notificationTextFirmware", "");
                m_dashboard.getJavascriptInstance().changeIconJS("driveDetailsTip", "", false);

                m_dashboard.getJavascriptInstance().changeIconJS("driveImage", "",false);
            }



        }

        /// <summary>
        /// Fills each placeholder once with localized titles and the selected device's values.
        /// Requires a valid m_selected_device; a pid absent from m_drives shows "Not found".
        /// </summary>
        private void createDetailsTip()
        {
            // Each tag appears once, so each Replace fills exactly one slot. A null fw_version,
            // serial_number or size makes Replace remove that tag, leaving its bold element empty.
            string message = "<MODEL_STRING_TITLE/><b><MODEL_STRING/></b></br><FIRMWARE_VERSION_TITLE/> <b><FIRMWARE_VERSION/></b></br><SERIAL_TITLE/> <b><SERIAL/></b></br><SIZE_TITLE/> <b><SIZE/></b></br>";

            message = message.Replace("<MODEL_STRING_TITLE/>", m_dashboard.getCultureInstance().getTexts().model);
            string strPid = m_dashboard.m_device_list[m_dashboard.m_selected_device].pid;
            message = message.Replace("<MODEL_STRING/>", m_drives.ContainsKey(strPid) ? m_drives[strPid] : "Not found");
            message = message.Replace("<FIRMWARE_VERSION_TITLE/>", m_dashboard.getCultureInstance().getTexts().firmware_version);
            message = message.Replace("<FIRMWARE_VERSION/>", m_dashboard.m_device_list[m_dashboard.m_selected_device].fw_version);
            message = message.Replace("<SERIAL_TITLE/>", m_dashboard.getCultureInstance().getTexts().serial_number);
            message = message.Replace("<SERIAL/>", m_dashboard.m_device_list[m_dashboard.m_selected_device].serial_number);
            message = message.Replace("<SIZE_TITLE/>", m_dashboard.getCultureInstance().getTexts().size);
            message = message.Replace("<SIZE/>", m_dashboard.m_device_list[m_dashboard.m_selected_device].size);


            // check if hebrew culture
            if (m_dashboard.getCultureInstance().isHebrew())
            {
                // The wrapper is added after all replacements, so it encloses the complete text.
                message = "<div class='detailTipHebrew'>" + message + "</div>";
            }


            // Shows the question image in the details element, then attaches the tooltip there
            // with the bottom-center position and offsets 10 and 14.
            m_dashboard.getJavascriptInstance().changeIconJS("driveDetailsTip", "question2.png", false);
            m_dashboard.getTooltipsInstance().createTooltip("driveDetailsTip", m_dashboard.getCultureInstance().getTexts().details, message, 10, 14);
        }


        public void refreshCultureThread()
        {
            setNotifications();
        }

        public void refreshCulture()
        {
            // Runs setNotifications on a new thread so that refreshCulture returns at once. The
            // thread is not joined.
            Thread refreshCultureThread = new Thread(() => { this.refreshCultureThread(); });
            refreshCultureThread.Start();
        }


        // update notifications
        public void updateDeviceInfo(int index)
        {
            // check if updating
            if (m_dashboard.getFirmwareUpdateInstance().isUpdating() == true)

            {
                // A temporary topmost owner form keeps the message box above other windows, and
                // the using block disposes it once the box closes.
                using (Form owner = new Form { TopMost = true })
                {
                    MessageBox.Show(owner, "Updating, please wait...", m_dashboard.strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // The selection is left unchanged while an update runs.
                return;
            }
            else
            {
                try
                {
                    // The selection is set first because setNotifications and buildDeviceMenu read
                    // it. setAvailableFirmware fills the firmware fields before showMain is
                    // called.
                    m_dashboard.setSelectedDevice(index);
                    setNotifications();
                    setAvailableFirmware();

                    buildDeviceMenu();

                    m_dashboard.getFirmwareUpdateInstance().showMain();

                }
                catch (Exception e)
                {
                    // An exception from any step is logged, and the steps after it are skipped.
                    m_dashboard.getDebugPrintInstance().print("updateDeviceInfo: Exception: " + e.Message);
                }
            }
        }

        public void initMenus()
        {
            m_dashboard.getJavascriptInstance().initDropDownJS();
        }


        // update layout
        public void buildDeviceMenu()
        {

            string strMenuFull = "";
            string strLink = "";
            string strMenuItem = "";


            // The drop-down is shown only with two or more devices; with one or none it is hidden.
            if (m_dashboard.m_device_list.Count > 1)
            {
                m_dashboard.getJavascriptInstance().toggleLayerJS("ProductMenu", true);

                // set title
                m_dashboard.getJavascriptInstance().PutInnerJS("ProductMenuTitle", m_dashboard.getCultureInstance().getTexts().select_drive);

                for (int index = 0; index < m_dashboard.m_device_list.Count; ++index)
                {

                    if (m_drives.ContainsKey(m_dashboard.m_device_list[index].pid))
                    {
                        strMenuItem = m_drives[m_dashboard.m_device_list[index].pid] + " (" + m_dashboard.m_device_list[index].drive_letter + ")";
                    }
                    else
                    {
                        strMenuItem = "Not found";
                    }

                    strLink = m_strMenuItem;
                    // The link carries the list position, so the third device gets
                    // NavSelectDevice(2).
                    strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.NavSelectDevice(" + index + ");");
                    strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
                    // The selected device's item is styled red, and every other item gets an empty
                    // style.
                    if (index == m_dashboard.getSelectedDevice())
                    {
                        strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
                    }
                    else
                    {
                        strLink = strLink.Replace("<STYLE_COLOR/>", "");
                    }
                    // add to drop down menu
                    strMenuFull += strLink;
                }
                m_dashboard.getJavascriptInstance().PutInnerJS("dropdown1", strMenuFull);
            }
            else
            {
                m_dashboard.getJavascriptInstance().toggleLayerJS("ProductMenu", false);
            }
        }

        /// <summary>
        /// Builds five fixed language entries from the same template and styles red the one whose
        /// code equals the current culture. A culture outside these five leaves all entries
        /// unstyled.
        /// </summary>
        public void buildCultureMenu()
        {
            string strMenuFull = "";
            string strLink = "";
            string strLanguage = "";
            string strMenuItem = "";

            // get current language
            string strCurrentCulture = m_dashboard.getCurrentCulture();

            // set title
            m_dashboard.getJavascriptInstance().toggleLayerJS("CultureMenu", true);

            m_dashboard.getJavascriptInstance().PutInnerJS("CultureMenuTitle", m_dashboard.getCultureInstance().getTexts().select_language);


            // English
            strMenuItem = "English";
            strLanguage = "en-US";
            strLink = m_strMenuItem;
            strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.CallChangeCulture('" + strLanguage + "');");
            strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
            if (strCurrentCulture == strLanguage)
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
            }
            else
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "");
            }
            // add to drop down menu
            strMenuFull = strLink;


            // Francais
            strMenuItem = "Français";
            strLanguage = "fr-FR";
            strLink = m_strMenuItem;
            // For this entry the link becomes javascript:external.CallChangeCulture('fr-FR');, and
            // each language follows the same pattern.
            strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.CallChangeCulture('" + strLanguage + "');");
            strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
            if (strCurrentCulture == strLanguage)
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
            }
            else
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "");
            }
            // add to drop down menu
            strMenuFull = strMenuFull + strLink;


            // Español
            strMenuItem = "Español";
            strLanguage = "es-ES";
            strLink = m_strMenuItem;
            strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.CallChangeCulture('" + strLanguage + "');");
            strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
            if (strCurrentCulture == strLanguage)
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
            }
            else
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "");
            }
            // add to drop down menu
            strMenuFull = strMenuFull + strLink;

            // Italiano
            strMenuItem = "Italiano";
            strLanguage = "it-IT";
            strLink = m_strMenuItem;
            strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.CallChangeCulture('" + strLanguage + "');");
            strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
            if (strCurrentCulture == strLanguage)
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
            }
            else
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "");
            }
            // add to drop down menu
            strMenuFull = strMenuFull + strLink;

            // Hebrew
            strMenuItem = "עברית";
            strLanguage = "he-IL";
            strLink = m_strMenuItem;
            strLink = strLink.Replace("<MENU_LINK/>", "javascript:external.CallChangeCulture('" + strLanguage + "');");
            strLink = strLink.Replace("<MENU_ITEM/>", strMenuItem);
            if (strCurrentCulture == strLanguage)
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "style =\"color:red;\"");
            }
            else
            {
                strLink = strLink.Replace("<STYLE_COLOR/>", "");
            }
            // add to drop down menu
            strMenuFull = strMenuFull + strLink;


            // The complete list replaces the content of dropdown2 in a single call.
            m_dashboard.getJavascriptInstance().PutInnerJS("dropdown2", strMenuFull);
        }




        /// <summary>
        /// Unpacks each page file and image to the output directory. The ExtractResource results
        /// are not checked, so a missing resource or a file that cannot be deleted skips only that
        /// file.
        /// </summary>
        public void extractResources()
        {
            // extract CSS
            string mySelletorDir = m_dashboard.GetOutputDirectory();

            ExtractResource("question.png", mySelletorDir);
            ExtractResource("question2.png", mySelletorDir);
            ExtractResource("selletor_logo.png", mySelletorDir);

            ExtractResource("notification_alarm.png", mySelletorDir);
            ExtractResource("notification_ok.png", mySelletorDir);
            ExtractResource("notification_warning.png", mySelletorDir);

            ExtractResource("refresh.png", mySelletorDir);

            ExtractResource("settings_application_update.png", mySelletorDir);

            // These names must equal the m_models values plus ".png", because setNotifications
            // builds the drive image name that way.
            ExtractResource("clipjam.png", mySelletorDir);
            ExtractResource("clipsport.png", mySelletorDir);
            ExtractResource("clipsportplus.png", mySelletorDir);
            ExtractResource("clipvoice.png", mySelletorDir);


            ExtractResource("main.html", mySelletorDir);
            ExtractResource("style.css", mySelletorDir);
            ExtractResource("menu-drive-style.css", mySelletorDir);
            ExtractResource("menu-culture-style.css", mySelletorDir);

            ExtractResource("main.js", mySelletorDir);
            ExtractResource("jquery-1.10.2.min.js", mySelletorDir);
            ExtractResource("jquery.qtip.js", mySelletorDir);
            ExtractResource("jquery.qtip.css", mySelletorDir);
            ExtractResource("tooltips.js", mySelletorDir);
        }


        /// <summary>
        /// The parameter hides the field of the same name. Silent mode turns off shell execution
        /// and window creation, while the other mode lets the shell open FileName.
        /// </summary>
        public bool LaunchExternalProcess(string strProcessName, string strArg, bool isSilent = false, bool isWaitForExit = false)
        {
            bool isRun = false;

            Process process = new Process();
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = strProcessName;

            if (isSilent == true)
            {
                info.CreateNoWindow = true;
                info.UseShellExecute = false;
            }
            else
            {
                info.CreateNoWindow = false;
                info.UseShellExecute = true;
            }

            info.Arguments = strArg;
            process.StartInfo = info;
            // Process.Start can return false when no new process is started, for example when the
            // shell hands the request to a running one.
            isRun = process.Start();

            if (isWaitForExit == true)
                process.WaitForExit();

            // Dispose releases this object's handle. It does not stop the started process.
            process.Dispose();
            return isRun;
        }

        // check if connection is avaliable
        public bool IsConnectionAvailable(string strURL, ref string strErrorMessage)
        {
            // An invalid URL makes the Uri constructor throw UriFormatException, which is not
            // caught here.
            Uri myUri = new Uri(strURL);

            WebRequest myWebRequest = WebRequest.Create(myUri);
            WebResponse myWebResponse = null;
            // Timeout is 10000 ms. A timeout arrives as a WebException and counts as unavailable.
            myWebRequest.Timeout = 10000;
            try
            {
                myWebResponse = myWebRequest.GetResponse();     // Returns a response from an Internet resource
            }
            catch (WebException we)    // Catching WebException when it is thrown by derived class HttpWebRequest
            {
                // Only HTTP error responses append their status code name, so a 404 appends
                // "NotFound". Other failures return false and leave the message unchanged.
                if (we.Status == WebExceptionStatus.ProtocolError)
                {
                    strErrorMessage += ((HttpWebResponse)we.Response).StatusCode;
                    we.Response.Close();
                }


                return false;               // Error, so connection not available
            }

            if (myWebResponse != null)
            {
                myWebResponse.Close(); // Free resources
                myWebRequest = null;
            }

            // Any response that arrives without an exception counts as available.
            return true;
        }

    }

   


   
}

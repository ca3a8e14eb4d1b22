/*
 * Checks a server for drive firmware and installs a chosen image, showing each stage as HTML
 * injected into the dashboard page. getConfig starts a thread that downloads a device list XML.
 * Its completion handler rebuilds m_drive_item and downloads one properties XML per model. Each
 * properties completion fills in that model's firmware and advances a shared counter; when the
 * counter reaches the list size, m_get_config is cleared. showMain maps connectivity and the
 * dashboard's selected device to a status that showContent renders, and proceedUpdate downloads
 * the selected firmware on a new thread that downloadUpdateCompleted finishes by copying it onto
 * the drive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TorneBex
{
    /// <summary>
    /// One check and one update at a time share this object's fields. init must run before any
    /// other member, since every path uses m_dashboard and the folders and urls it copies.
    /// </summary>
    public class CFirmwareUpdate
    {
        /// <summary>
        /// One entry per model from the device list. url already carries the m_server_url prefix,
        /// and firmware keeps its default value until that model's properties file is read.
        /// </summary>
        public struct drive_item
        {
            public string model;
            public string url;
            public drive_fw firmware;
        }

        /// <summary>
        /// Firmware data copied from a FirmwareManifest; dependency pairs other models with the
        /// version value given for each in the manifest.
        /// </summary>
        public struct drive_fw
        {
            public string model;
            public string version;
            public string file;
            public List<dependency_item> dependency;
        }

        public struct dependency_item
        {
            public string model;
            public string version;
        }

        /// <summary>
        /// Decides which message and buttons showContent puts on the page. update_idle, the value
        /// set by init, has no case there, so nothing is rendered for it.
        /// </summary>
        public enum mUpdateStatus
        {
            update_new_fw_avaialble,
            update_no_fw_avaialble,
            update_in_progress,
            update_done,
            update_no_internet,
            update_no_drive_found,
            update_failed,
            update_idle
        }

        /// <summary>
        /// Source of settings, the device list and selected index, and the script, culture, debug
        /// and helper instances used throughout.
        /// </summary>
        Dashboard m_dashboard;

        //button link text
        string m_button_left = "<div id='MainButtonLeft' class='mainButtonLeft'>" +
                                    "<a href='<BUTTON_LINK/>' class='linkButton'><BUTTON_TEXT/></a>" +
                                    "</div>";

        /// <summary>
        /// Same template as the left button. showContent fills &lt;BUTTON_LINK/&gt; and
        /// &lt;BUTTON_TEXT/&gt; on local copies, so these fields keep their placeholders for later
        /// calls.
        /// </summary>
        string m_button_right = "<div id = 'MainButtonRight' class='mainButtonRight'>" +
                                    "<a href = '<BUTTON_LINK/>' class='linkButton'><BUTTON_TEXT/></a>" +
                                    "</div>";

        //progress bar
        const string m_progessbar = "<table width='680' height='24' border='0' cellpadding='0' cellspacing='0'>" +
                                            "<tr>" +
                                                "<td id='ProgressSoFar' class='progressSoFar' width='0%'></td>" +
                                                "<td class='progressPercent'>&nbsp;</td>" +
                                            "</tr>" +
                                        "</table>";

        const string m_resource_html = "firmware_update.html";
        /// <summary>
        /// Used both as the server-side name of the device list and as the name of its local copy
        /// in the output folder.
        /// </summary>
        const string m_lista_devices = "lista_devices.xml";
        /// <summary>
        /// Prefix of each local properties file. The full name is this prefix, then the model, then
        /// .xml. downloadListaCompleted and downloadPropertiesCompleted build it the same way, so
        /// the handler finds the file the download wrote.
        /// </summary>
        const string m_device_properties = "device_properties_";

        /// <summary>
        /// Joined to file names with no separator added, so files land inside this folder only if
        /// it ends with one.
        /// </summary>
        string m_output_folder;
        /// <summary>
        /// m_get_config is true while a check runs and stops getConfig from starting another.
        /// m_no_internet records whether the latest download attempt failed to connect or start;
        /// showMain reads it.
        /// </summary>
        bool m_get_config, m_no_internet;

        /// <summary>
        /// Holds only the latest client. Each download creates its own client and wires its events
        /// on that instance.
        /// </summary>
        WebClient webClient;

        public bool isChecking()
        {
            return m_get_config;
        }

        string m_server_url;
        string m_server_folder;

        /// <summary>
        /// Number of properties downloads completed in the current check. getConfig resets it, and
        /// it is compared with m_drive_item's size.
        /// </summary>
        int m_total_devices;

        /// <summary>
        /// Local path of the firmware being downloaded, shared by proceedUpdateThread and
        /// downloadUpdateCompleted.
        /// </summary>
        public string m_new_fw_file;        
        /// <summary>
        /// Set true only after the selected file name passes validation, and cleared at each
        /// handled end of the update.
        /// </summary>
        public bool m_is_updating;

        mUpdateStatus m_status;
        public List<drive_item> m_drive_item;

        public List<drive_item> getDriveItems() { return m_drive_item; }

        //initialization
        public void init(Dashboard mainForm)
        {
            // The folder and server settings are copied, so later changes on the dashboard are not
            // seen until init runs again.
            m_dashboard = mainForm;
            m_output_folder = m_dashboard.GetOutputDirectory();
            m_server_url = m_dashboard.m_server_url;
            m_server_folder = m_dashboard.m_server_folder;
            // Calling init again discards the items from an earlier check.
            m_drive_item = new List<drive_item>();
            m_status = mUpdateStatus.update_idle;            
        }

        /// <summary>
        /// Writes buttons and a message into the page regions MainButtons and MainMessage, and
        /// sometimes ProgressBar, for m_status. Only update_new_fw_avaialble shows two buttons, the
        /// left one starting the update; every other button shown calls NavExit.
        /// </summary>
        public void showContent()
        {
            string strButtonLeft = m_button_left;
            string strButtonRight = m_button_right;
            switch (m_status)
            {
                case mUpdateStatus.update_no_drive_found:
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().ok);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().no_drive_found);
                    break;
                case mUpdateStatus.update_no_internet:
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().cancel);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().no_internet);
                    break;
                case mUpdateStatus.update_new_fw_avaialble:
                    strButtonLeft = strButtonLeft.Replace("<BUTTON_LINK/>", "javascript: window.external.NavProceedUpdate();");
                    strButtonLeft = strButtonLeft.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().update_firmware);
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().cancel);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonLeft + strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().firmware_available);
                    break;
                case mUpdateStatus.update_no_fw_avaialble:
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().ok);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().no_firmware_available);
                    break;
                // Inserts the bar whose ProgressSoFar cell ProgressChanged later widens, and
                // clears the buttons so nothing can be clicked during the download.
                case mUpdateStatus.update_in_progress:
                    m_dashboard.getJavascriptInstance().PutInnerJS("ProgressBar", m_progessbar);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", "");
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().update_in_progress);
                    break;
                case mUpdateStatus.update_done:
                    // Removes the progress bar that update_in_progress added.
                    m_dashboard.getJavascriptInstance().PutInnerJS("ProgressBar", "");
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().ok);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().update_done);
                    break;
                case mUpdateStatus.update_failed:
                    m_dashboard.getJavascriptInstance().PutInnerJS("ProgressBar", "");
                    strButtonRight = strButtonRight.Replace("<BUTTON_LINK/>", "javascript:window.external.NavExit();");
                    strButtonRight = strButtonRight.Replace("<BUTTON_TEXT/>", m_dashboard.getCultureInstance().getTexts().ok);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainButtons", strButtonRight);
                    m_dashboard.getJavascriptInstance().PutInnerJS("MainMessage", m_dashboard.getCultureInstance().getTexts().update_failed);
                    break;
            }
        }

        //show update menu
        public void showMain()
        {
            string strFWAvailable = string.Empty;
            // Index into m_device_list; negative when no drive is selected.
            int nDevice = m_dashboard.getSelectedDevice();

            // Connectivity is tested first, so a failed last download hides the device state. With
            // m_no_internet false and nDevice -1 the status is update_no_drive_found; with nDevice
            // 0 and an empty fw_version_available it is update_no_fw_avaialble.
            if(m_no_internet)
            {
                m_status = mUpdateStatus.update_no_internet;
            }
            else
            if (nDevice >= 0)
            {
                strFWAvailable = m_dashboard.m_device_list[nDevice].fw_version_available;
                // Any non-empty available version counts as new; no comparison with the installed
                // version happens here.
                if (!string.IsNullOrEmpty(strFWAvailable))
                {
                    m_status = mUpdateStatus.update_new_fw_avaialble;
                }
                else
                {
                    m_status = mUpdateStatus.update_no_fw_avaialble;
                }
            }
            else
            {
                m_status = mUpdateStatus.update_no_drive_found;
            }

            showContent();
        }

        //name relative to its folder, without drive, root or parent references
        private static bool IsRelativeName(string strName)
        {
            // Rejects null or empty names, names containing invalid path characters, and rooted
            // names such as C:\fw.bin or \fw.bin.
            if (string.IsNullOrEmpty(strName) || strName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(strName))
                return false;
            // Only whole segments are compared, so a/../b is rejected while a..b passes. Both
            // separators are split on because either can appear in a name.
            return !strName.Split('\\', '/').Contains("..");
        }

        //download file
        private void downloadFile(string strURL, string strDestination, string strModel, bool IsLista)
        {            
            string strErrorMsg = "";
            // Reset on each call, so the flag reflects the most recent attempt.
            m_no_internet = false;
            if (m_dashboard.getCodeHelperInstance().IsConnectionAvailable(strURL, ref strErrorMsg))
            {
                webClient = new WebClient();

                //delete file if existing
                if (File.Exists(strDestination))
                {
                    try { File.Delete(strDestination); }
                    catch (Exception error)
                    {
                        // The flag is cleared here, but the method goes on to start the download.
                        m_get_config = false;
                        m_dashboard.getDebugPrintInstance().print("downloadFile: Delete file Exception: " + error.Message);
                    }
                }

                if (IsLista)
                {
                    try
                    {
                        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadListaCompleted);
                    }
                    catch (Exception error)
                    {
                        m_no_internet = true;
                        m_get_config = false;
                        m_dashboard.getDebugPrintInstance().print("downloadFile: Exception: " + error.Message);
                    }
                }
                else
                {
                    try
                    {
                        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadPropertiesCompleted);
                    }
                    catch (Exception error)
                    {
                        m_no_internet = true;
                        m_get_config = false;
                        m_dashboard.getDebugPrintInstance().print("downloadFile: Exception: " + error.Message);
                    }
                }

                try
                {
                    // UserState carries the destination path for the list and the model for
                    // properties files. Each completion handler casts it back to a string and
                    // depends on this choice.
                    if (IsLista)
                        webClient.DownloadFileAsync(new Uri(strURL), strDestination, strDestination);
                    else
                        webClient.DownloadFileAsync(new Uri(strURL), strDestination, strModel);
                }
                catch (WebException error)
                {
                    m_dashboard.getDebugPrintInstance().print("downloadFile: Exception: " + error.Message);
                    m_no_internet = true;
                    m_get_config = false;
                }
            }
            else
            {
                m_no_internet = true;
                m_get_config = false;
            }
        }

        //build url and download firmware version file
        private void getConfigThread()
        {
            // The parts are concatenated as they are, so m_server_url and m_server_folder must
            // carry their own separators.
            string strURL = m_server_url + m_server_folder + m_lista_devices;
            string strFilePath = m_output_folder + m_lista_devices;

            downloadFile(strURL, strFilePath, string.Empty, true);
        }

        // build list in device output folder
        public void getConfig()
        {
            // The flag is set before the thread starts, so a second call made straight after this
            // one sees it and returns.
            if (!m_get_config)
            {
                // Reset before any properties download can complete and increment it.
                m_total_devices = 0;
                m_get_config = true;
                // The connection test and the start of the download run off the caller's thread.
                Thread t1 = new Thread(() => getConfigThread());
                t1.Start();
            }
        }

        //device list download completion
        private void downloadListaCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // e.Error is not examined. The method relies on readXML returning null when the file
            // is missing or is not a valid device list.
            string strLocalPath = (string)e.UserState;
            lista_devices info = readXML(strLocalPath);
            if (info != null)
            {
                // The list is rebuilt from scratch, so models dropped from the server list
                // disappear.
                m_drive_item.Clear();
                for (int i = 0; i < info.lista_device.Count; i++)
                {
                    // Model names become part of local file names, so names that could leave the
                    // output folder are logged and skipped.
                    if (!IsRelativeName(info.lista_device[i].model))
                    {
                        m_dashboard.getDebugPrintInstance().print("downloadListaCompleted: invalid model name: " + info.lista_device[i].model);
                        continue;
                    }

                    drive_item item = new drive_item();

                    item.model = info.lista_device[i].model;
                    // Urls in the list are relative to m_server_url.
                    item.url = m_server_url + info.lista_device[i].url;
                    m_drive_item.Add(item);
                }

                //second download, properties file of each device
                for (int i = 0; i < m_drive_item.Count(); i++)
                {
                    string strFilePath = m_output_folder + m_device_properties + m_drive_item[i].model + ".xml";
                    downloadFile(m_drive_item[i].url, strFilePath, m_drive_item[i].model, false);
                }
            }

            //no properties file to wait for: the check ends here
            if (info == null || m_drive_item.Count() == 0)
                m_get_config = false;
        }

        /// <summary>
        /// Reads the properties file for the model passed as UserState and stores its firmware on
        /// every matching entry; a failed read leaves that entry's firmware unset. Interlocked
        /// keeps concurrent completions from losing a count. With three models, for example, the
        /// third completion brings m_total_devices to 3 and ends the check.
        /// </summary>
        private void downloadPropertiesCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string strModel = (string)e.UserState;
            string strFilePath = m_output_folder + m_device_properties + strModel + ".xml";

            FirmwareManifest info = readFwXML(strFilePath);
            if (info != null)
            {
                //go through list, replace if model match
                for (int i = 0; i < m_drive_item.Count(); i++)
                {
                    if (strModel == m_drive_item[i].model)
                    {
                        // drive_item is a struct, so the entry is copied, changed and written
                        // back; assigning to a field of the list element directly would not
                        // compile.
                        drive_item item = m_drive_item[i];

                        drive_fw fw = new drive_fw();
                        fw.model = info.fwmodel;
                        fw.version = info.fwversion;
                        fw.file = info.fwfile;
                        fw.dependency = new List<dependency_item>();
                        // Each manifest dependency becomes a dependency_item with the same model
                        // and with version set to the dependency's Value.
                        for (int j = 0; j < info.dependency.Count(); j++)
                        {
                            dependency_item dependency = new dependency_item();
                            dependency.model = info.dependency[j].model;
                            dependency.version = info.dependency[j].Value;
                            fw.dependency.Add(dependency);
                        }
                        item.firmware = fw;
                        m_drive_item[i] = item;
                    }
                }
            }

            //every properties file counts, read or not, so the check ends
            if (Interlocked.Increment(ref m_total_devices) == m_drive_item.Count())
                m_get_config = false;
        }

        //read xml config lista
        public lista_devices readXML(string strFullPath)
        {
            m_dashboard.getDebugPrintInstance().print("readXML: lista devices: " + strFullPath);

            // Any exception, including a missing file or XML that does not match lista_devices, is
            // logged and turned into null; callers treat null as no data.
            try
            {
                // The using block disposes of the reader even if Deserialize throws.
                using (TextReader textReader = new StreamReader(strFullPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(lista_devices));
                    lista_devices info = (lista_devices)serializer.Deserialize(textReader);
                    textReader.Close();
                    return info;
                }
            }
            catch (Exception error)
            {
                m_dashboard.getDebugPrintInstance().print("readXML: Exception: " + error.Message);
                return null;
            }
        }

        //read xml device properties
        public FirmwareManifest readFwXML(string strFullPath)
        {
            m_dashboard.getDebugPrintInstance().print("readXML: device properties: " + strFullPath);

            // Same pattern as readXML, for FirmwareManifest; its log lines also begin with
            // readXML.
            try
            {
                using (TextReader textReader = new StreamReader(strFullPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(FirmwareManifest));
                    FirmwareManifest info = (FirmwareManifest)serializer.Deserialize(textReader);
                    textReader.Close();
                    return info;
                }
            }
            catch(Exception error)            
            {
                m_dashboard.getDebugPrintInstance().print("readXML: Exception: " + error.Message);
                return null;
            }
        }

        //progress changed, show progress
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The bar is updated only below 100 percent, and on completion showContent removes it
            // for update_done or update_failed.
            if (e.ProgressPercentage < 100)
            {
                m_dashboard.getJavascriptInstance().updateProgressBarJS("ProgressSoFar", e.ProgressPercentage, 1);
            }
        }

        //proceed update
        public void proceedUpdate()
        {
            // Cleared before the thread starts and set by the thread only after validation, so
            // isUpdating can read false briefly after this returns.
            m_is_updating = false;
            Thread t1 = new Thread(() => proceedUpdateThread());            
            t1.Start();                     
        }

        public bool isUpdating()
        {
            return m_is_updating;
        }

        //download the new fw
        public void proceedUpdateThread()
        {
            string strURL;
            string strErrorMsg = "";

            // Nothing happens when no device is selected, and the page stays as it was.
            int nDevice = m_dashboard.getSelectedDevice();
            if (nDevice >= 0)
            {
                // fw_file is joined to the output folder and later to the drive root, so a name
                // that could leave either is refused before access is disabled.
                if (!IsRelativeName(m_dashboard.m_device_list[nDevice].fw_file))
                {
                    m_dashboard.getDebugPrintInstance().print("proceedUpdateThread: invalid firmware file name: " + m_dashboard.m_device_list[nDevice].fw_file);
                    m_status = mUpdateStatus.update_failed;
                    showContent();
                    return;
                }

                m_is_updating = true;
                // From here on, each handled exit calls enableAccess: the failure branches below,
                // or downloadUpdateCompleted once the download finishes.
                m_dashboard.getCodeHelperInstance().disableAccess();
                strURL = m_dashboard.m_device_list[nDevice].fw_url;
                m_new_fw_file = m_output_folder + m_dashboard.m_device_list[nDevice].fw_file;
                                
                if (m_dashboard.getCodeHelperInstance().IsConnectionAvailable(strURL, ref strErrorMsg))
                {
                    webClient = new WebClient();

                    //delete file if existing
                    if (File.Exists(m_new_fw_file))
                    {
                        try { File.Delete(m_new_fw_file); }
                        catch (Exception error)
                        {
                            m_dashboard.getDebugPrintInstance().print("downloadFile: Delete file Exception: " + error.Message);
                            m_status = mUpdateStatus.update_failed;
                            showContent();
                            m_dashboard.getCodeHelperInstance().enableAccess();
                            m_is_updating = false;
                            return;
                        }
                    }

                    try
                    {
                        // A failure wiring the handlers is only logged, and the download still
                        // starts.
                        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadUpdateCompleted);
                        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                    }
                    catch (Exception error)
                    {
                        m_dashboard.getDebugPrintInstance().print("downloadFile: Exception: " + error.Message);
                    }

                    try
                    {
                        // The page is switched to update_in_progress before the download starts,
                        // so the ProgressSoFar cell exists when ProgressChanged first fires.
                        m_status = mUpdateStatus.update_in_progress;
                        showContent();
                        webClient.DownloadFileAsync(new Uri(strURL), m_new_fw_file);
                    }
                    catch (WebException error)
                    {
                        m_dashboard.getDebugPrintInstance().print("downloadFile: Exception: " + error.Message);
                        m_status = mUpdateStatus.update_failed;
                        showContent();
                        m_dashboard.getCodeHelperInstance().enableAccess();
                        m_is_updating = false;
                    }
                }
                else
                {
                    // A failed connection test shows update_no_internet rather than update_failed.
                    m_status = mUpdateStatus.update_no_internet;
                    showContent();
                    m_dashboard.getCodeHelperInstance().enableAccess();
                    m_is_updating = false;
                }    
            }
        }

        //Download update completed
        private void downloadUpdateCompleted(object sender, AsyncCompletedEventArgs e)
        {   
            // A cancelled or failed download deletes the partial file and ends as update_failed.
            // showContent runs here and again at the end with the same status.
            if (e.Cancelled || e.Error != null)
            {
                m_dashboard.getDebugPrintInstance().print("CompletedUpdates: Firmware update cancelled");
                m_status = mUpdateStatus.update_failed;
                showContent();
                if (m_new_fw_file != string.Empty)
                {
                    if (System.IO.File.Exists(m_new_fw_file))
                    {
                        try
                        {
                            System.IO.File.Delete(m_new_fw_file);
                        }
                        catch (Exception error)
                        {
                            m_dashboard.getDebugPrintInstance().print("CompletedUpdates: failed to delete firmware file" + error.Message);
                        }
                    }
                }                                
            }
            else
            {                
                // The file is installed only if it exists locally and the file named by
                // m_version_filename exists at the root of the selected drive.
                if (System.IO.File.Exists(m_new_fw_file))
                {
                    int nDevice = m_dashboard.getSelectedDevice();
                    if (m_dashboard.m_device_list.Count > 0)
                    {
                        string strFullPathVersion = m_dashboard.m_device_list[nDevice].drive_letter + "\\" + m_dashboard.m_version_filename;
                        if (System.IO.File.Exists(strFullPathVersion) && IsRelativeName(m_dashboard.m_device_list[nDevice].fw_file))
                        {
                            // The target path is drive_letter, a backslash and fw_file; the copy
                            // overwrites an existing file of that name.
                            string strFirmwareFile = m_dashboard.m_device_list[nDevice].drive_letter + "\\" + m_dashboard.m_device_list[nDevice].fw_file;

                            System.IO.File.Copy(m_new_fw_file, strFirmwareFile, true);
                            // Success is judged by the target file existing after the copy, and
                            // only then is the downloaded copy removed.
                            if (System.IO.File.Exists(strFirmwareFile))
                            {
                                m_status = mUpdateStatus.update_done;
                                System.IO.File.Delete(m_new_fw_file);
                            }
                            else
                            {
                                m_status = mUpdateStatus.update_failed;
                            }
                        }
                        else
                        {
                            m_status = mUpdateStatus.update_failed;
                        }
                    }
                    else
                    {
                        m_status = mUpdateStatus.update_failed;
                    }   
                }
                else
                {
                    m_status = mUpdateStatus.update_failed;
                }
            }

            // Runs for every outcome, then restores access and clears m_is_updating for callers of
            // isUpdating.
            showContent();
            m_dashboard.getCodeHelperInstance().enableAccess();
            m_is_updating = false;
        }
    }
}

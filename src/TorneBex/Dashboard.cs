/*
 * Builds the main window around a web page and runs the scan for players. The constructor reads
 * the server and debug options, picks the UI language, extracts resources into a temp folder and
 * loads the page. Once the page has loaded, it is filled with text and menus and a scan starts. A
 * scan reads version.txt from each ready drive, starts the catalogue check, and polls it with a
 * 100 ms timer until it ends, then shows player 0. The helper objects receive this form through
 * init and reach one another through the get...Instance accessors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorneBex
{
    /// <summary>
    /// The main window. Its whole face is main.html in webBrowser1: the helpers write into the
    /// page through CJavascript, and the page calls the Nav methods back through window.external.
    /// </summary>
    [ComVisible(true)]
    public class Dashboard : Form
    {
        /// <summary>
        /// Created in the constructor after the helpers' init calls; it is public so the tests can
        /// read its recorded script calls.
        /// </summary>
        public WebBrowser webBrowser1;

        // update server, and the catalogue's folder on it
        public string m_server_url = "http://www.example.com/";
        public string m_server_folder = "mp3updater/";

        // file in a player's root that names its model, firmware version and serial number
        public string m_version_filename = "version.txt";

        public string strApplicationName = "SelleTor MP3 Updater";

        // a player found by the scan
        public struct my_device_list
        {
            /// <summary>
            /// pid, fw_version and serial_number come from version.txt and stay null when their key
            /// is missing; readDevices sets none of the last three fields.
            /// </summary>
            public string pid;
            public string drive_letter;
            public string fw_version;
            public string serial_number;
            public string size;
            public string fw_version_available;
            public string fw_url;
            public string fw_file;
        }

        /// <summary>
        /// Each scan replaces the whole list; the index that the page's device menu passes back
        /// points into it.
        /// </summary>
        public List<my_device_list> m_device_list = new List<my_device_list>();
        /// <summary>
        /// setSelectedDevice stores any index without a bounds check, and getSelectedDevice reports
        /// -1 while the list is empty.
        /// </summary>
        public int m_selected_device = 0;

        // languages of CCulture; the first is the default
        private string[] m_cultures = { "en-US", "fr-FR", "es-ES", "it-IT", "he-IL" };
        /// <summary>
        /// Starts as one of m_cultures, but CallChangeCulture stores whatever string the page
        /// passes.
        /// </summary>
        private string m_current_culture;

        private string m_output_directory;

        private CCulture m_culture = new CCulture();
        private CJavascript m_javascript = new CJavascript();
        private CTooltips m_tooltips = new CTooltips();
        private CodeHelper m_code_helper = new CodeHelper();
        private CFirmwareUpdate m_firmware_update = new CFirmwareUpdate();
        private DebugPrint m_debug_print = new DebugPrint();

        // polls the catalogue download that a scan starts
        private Timer m_config_timer = new Timer();

        public Dashboard(StringDictionary arguments)
        {
            // Keys arrive without their dashes, as the parseArguments test shows: -server URL
            // becomes arguments["server"].
            if (arguments.ContainsKey("server"))
            {
                m_server_url = arguments["server"];
            }
            // CodeHelper.init reads m_bDebug, so it is set first
            if (arguments.ContainsKey("debug"))
            {
                m_debug_print.enable();
                m_code_helper.m_bDebug = true;
            }

            // Only an exact name match counts: a UI culture of fr-FR keeps French, while fr-CA or
            // de-DE falls back to en-US.
            m_current_culture = m_cultures[0];
            if (Array.IndexOf(m_cultures, CultureInfo.CurrentUICulture.Name) >= 0)
            {
                m_current_culture = CultureInfo.CurrentUICulture.Name;
            }

            // The trailing separator is added by hand because Navigate appends main.html directly
            // to this path.
            m_output_directory = Path.Combine(Path.GetTempPath(), "SelleTorMP3Updater") + "\\";
            Directory.CreateDirectory(m_output_directory);

            m_culture.SetDashboard(this);
            m_culture.loadTexts(m_current_culture);
            m_javascript.init(this);
            m_tooltips.init(this);
            m_code_helper.init(this);
            m_firmware_update.init(this);

            Text = strApplicationName;
            ClientSize = new System.Drawing.Size(960, 640);

            webBrowser1 = new WebBrowser();
            webBrowser1.Dock = DockStyle.Fill;
            // Exposes the public Nav and Call methods to the page as window.external; the real
            // WebBrowser accepts only a ComVisible object here.
            webBrowser1.ObjectForScripting = this;
            // Subscribed before Navigate so the completion of the first load is not missed.
            webBrowser1.DocumentCompleted += webBrowser1_DocumentCompleted;
            Controls.Add(webBrowser1);

            // A Windows Forms timer ticks on the window's thread, so configTimer_Tick can write
            // into the page.
            m_config_timer.Interval = 100;
            m_config_timer.Tick += configTimer_Tick;

            // Navigate loads main.html from the output folder, so extraction runs first.
            m_code_helper.extractResources();
            webBrowser1.Navigate(m_output_directory + "main.html");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer belongs to no components container, so it is disposed here.
                m_config_timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Every completed load fills in the texts and menus again and then starts a fresh
            // scan.
            m_code_helper.initializeText();
            m_code_helper.initMenus();
            m_code_helper.buildCultureMenu();
            if (m_code_helper.m_bDebug)
            {
                m_javascript.PutInnerJS("debug", m_code_helper.strDebugHtml);
            }
            NavScanDevices();
        }

        // output folder of the page and the downloads, with a trailing separator
        public string GetOutputDirectory()
        {
            return m_output_directory;
        }

        public string getCurrentCulture()
        {
            return m_current_culture;
        }

        public CCulture getCultureInstance()
        {
            return m_culture;
        }

        public CJavascript getJavascriptInstance()
        {
            return m_javascript;
        }

        public CTooltips getTooltipsInstance()
        {
            return m_tooltips;
        }

        public CodeHelper getCodeHelperInstance()
        {
            return m_code_helper;
        }

        public CFirmwareUpdate getFirmwareUpdateInstance()
        {
            return m_firmware_update;
        }

        public DebugPrint getDebugPrintInstance()
        {
            return m_debug_print;
        }

        public void setSelectedDevice(int index)
        {
            m_selected_device = index;
        }

        // -1 while no player is in the list
        public int getSelectedDevice()
        {
            // The test is on the list, not on m_selected_device, so an index left over from an
            // earlier scan reads as -1 once nothing is found.
            if (m_device_list.Count == 0)
            {
                return -1;
            }
            return m_selected_device;
        }

        // every ready drive whose root holds m_version_filename is a player
        private List<my_device_list> readDevices()
        {
            List<my_device_list> devices = new List<my_device_list>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Reading a drive that is not ready throws, so it is skipped before its files or
                // TotalSize are touched.
                if (!drive.IsReady)
                {
                    continue;
                }
                my_device_list device = new my_device_list();
                // A drive named E:\ becomes E:, and the file looked for is E:\version.txt.
                device.drive_letter = drive.Name.TrimEnd('\\');
                string strVersionFile = device.drive_letter + "\\" + m_version_filename;
                if (!File.Exists(strVersionFile))
                {
                    continue;
                }
                // lines key=value
                foreach (string strLine in File.ReadAllLines(strVersionFile))
                {
                    // Splitting at the first = only keeps any later one in the value, so
                    // serial=AB=1 gives AB=1; lines without = are skipped, and a repeated key
                    // keeps its last value.
                    string[] parts = strLine.Split(new char[] { '=' }, 2);
                    if (parts.Length < 2)
                    {
                        continue;
                    }
                    switch (parts[0].Trim())
                    {
                        case "pid":
                            device.pid = parts[1].Trim();
                            break;
                        case "version":
                            device.fw_version = parts[1].Trim();
                            break;
                        case "serial":
                            device.serial_number = parts[1].Trim();
                            break;
                    }
                }
                // Bytes divided by 1073741824 with one decimal, in the invariant culture so the
                // dot stays in every language: 16,000,000,000 bytes shows as 14.9 GB.
                device.size = (drive.TotalSize / 1073741824.0).ToString("0.0", CultureInfo.InvariantCulture) + " GB";
                devices.Add(device);
                m_debug_print.print("readDevices: " + device.drive_letter + " pid=" + device.pid + " version=" + device.fw_version);
            }
            return devices;
        }

        private void configTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 100 ms until the catalogue check ends, then stops itself and passes index
            // 0 to updateDeviceInfo.
            if (!m_firmware_update.isChecking())
            {
                m_config_timer.Stop();
                m_code_helper.updateDeviceInfo(0);
            }
        }

        // page: the refresh link; also the scan at start
        public void NavScanDevices()
        {
            m_javascript.PutInnerJS("MainMessage", m_culture.getTexts().splash_scanning);
            // The old list is replaced before the catalogue check starts, so the timer's final
            // update sees only this scan's players.
            m_device_list = readDevices();
            m_firmware_update.getConfig();
            m_config_timer.Start();
        }

        // page: the player menu
        public void NavSelectDevice(int index)
        {
            m_code_helper.updateDeviceInfo(index);
        }

        // page: the language menu
        public void CallChangeCulture(string strCulture)
        {
            // Texts are reloaded and each part of the page is rebuilt in turn, ending with the
            // firmware area; UnknownCultureChangesNoText shows that an unknown name leaves the
            // page texts as they were.
            m_current_culture = strCulture;
            m_culture.loadTexts(strCulture);
            m_code_helper.initializeText();
            m_code_helper.buildCultureMenu();
            m_code_helper.refreshCulture();
            m_code_helper.buildDeviceMenu();
            m_firmware_update.showContent();
        }

        // page: the "Update Now" button
        public void NavProceedUpdate()
        {
            m_firmware_update.proceedUpdate();
        }

        // page: the OK and Cancel buttons
        public void NavExit()
        {
            Close();
        }
    }
}

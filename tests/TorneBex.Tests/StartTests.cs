/*
 * Checks what the dashboard shows and writes at start-up. Each test opens a Window against
 * Server.ClosedUrl(), a URL that the update tests show ends in the no-internet message, and
 * disposes it when its using block ends. The first test reads the filled header, the tooltip
 * script and the culture menu through Inner and Last. The second test checks the files extracted
 * to the output directory and the element ids in main.html, and the third checks that -debug
 * brings in the debug panel.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TorneBex.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartFillsTheHeaderAndTheLanguageMenu()
        {
            using (Window window = new Window("-server", Server.ClosedUrl()))
            {
                Assert.Equal(window.Texts.copyright, window.Inner("copyright"));
                Assert.Equal("<a class='RefreshDrives' onClick=\"javascript:external.NavScanDevices();\"></a>", window.Inner("refreshDrives"));
                // Last gives the last script call that begins with the prefix. Its text must start
                // with the localized refresh tooltip and the two numbers and end with the two
                // positions, so the part between them is left unchecked.
                Assert.StartsWith(window.Texts.tooltip_refresh_drives + ", 875, 68,", window.Last("createTooltip(refreshDrives, , "));
                Assert.EndsWith(", top center, top center", window.Last("createTooltip(refreshDrives, , "));

                string strMenu = window.Inner("dropdown2");
                // There is one CallChangeCulture link per language, five in all, and exactly one
                // is coloured red: the link for the current culture, as the next assert pins down.
                Assert.Equal(5, Regex.Matches(strMenu, "external.CallChangeCulture").Count);
                Assert.Single(Regex.Matches(strMenu, "color:red"));
                Assert.Contains("style =\"color:red;\" href=\"javascript:external.CallChangeCulture('" + window.m_dashboard.getCurrentCulture() + "');\"", strMenu);

                // no -debug: no debug panel
                Assert.Null(window.Inner("debug"));
            }
        }

        [Fact]
        public void StartExtractsThePage()
        {
            using (Window window = new Window("-server", Server.ClosedUrl()))
            {
                string strOutput = window.m_dashboard.GetOutputDirectory();
                // The output path is joined by plain concatenation, so GetOutputDirectory must
                // already end with a separator for these checks to find the files.
                string[] files = { "question.png", "question2.png", "selletor_logo.png", "notification_alarm.png",
                    "notification_ok.png", "notification_warning.png", "refresh.png", "settings_application_update.png",
                    "clipjam.png", "clipsport.png", "clipsportplus.png", "clipvoice.png", "main.html", "style.css",
                    "menu-drive-style.css", "menu-culture-style.css", "main.js", "jquery-1.10.2.min.js",
                    "jquery.qtip.js", "jquery.qtip.css", "tooltips.js" };
                foreach (string strFile in files)
                {
                    // The message argument names the file that is missing when the assert fails.
                    Assert.True(File.Exists(strOutput + strFile), strFile);
                }
                // style.css is not one of the menu styles whose names end with it
                Assert.Equal(File.ReadAllText(Repo.Path("src", "TorneBex", "Resources", "style.css")), File.ReadAllText(strOutput + "style.css"));

                // main.html is read from disk rather than through the window, so every id, debug
                // included, must be in the extracted page even though Inner("debug") gives null
                // without -debug.
                string strPage = File.ReadAllText(strOutput + "main.html");
                string[] ids = { "copyright", "refreshDrives", "notificationTitleModel", "notificationTitleFirmware",
                    "notificationIconModel", "notificationIconFirmware", "notificationTextModel", "notificationTextFirmware",
                    "driveImage", "driveDetailsTip", "ProductMenu", "ProductMenuTitle", "dropdown1", "CultureMenu",
                    "CultureMenuTitle", "dropdown2", "MainMessage", "MainButtons", "ProgressBar", "debug" };
                foreach (string strId in ids)
                {
                    Assert.Contains("id=\"" + strId + "\"", strPage);
                }
            }
        }

        [Fact]
        public void DebugShowsTheDebugPanel()
        {
            // Only the extra -debug argument differs from the first test, where the panel came
            // back null.
            using (Window window = new Window("-server", Server.ClosedUrl(), "-debug"))
            {
                Assert.Contains("Debug mode is on", window.Inner("debug"));
            }
        }
    }
}

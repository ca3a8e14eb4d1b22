/*
 * Checks that changing the language re-renders the page. Each test waits until the first scan has
 * settled, calls CallChangeCulture, and reads back the last html each element received. Switching
 * to French must translate every title, message and button. Hebrew must turn the tooltips
 * right-to-left, and English must undo that. An unknown culture must leave the texts as they were.
 */
using Xunit;

namespace TorneBex.Tests
{
    public class CultureTests
    {
        [Fact]
        public void ChangeCultureTranslatesThePage()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player clipjam = new Player("clipjam"))
            using (Player clipsport = new Player("clipsport"))
            using (Window window = new Window("-server", server.m_url))
            {
                // Waiting for the scan's final message lets its updates land before the switch, so
                // the last calls checked belong to the new language.
                window.WaitForMessage(window.Texts.firmware_available);
                // A separate CCulture supplies the expected French strings, so none are written
                // into the test.
                CCulture french = new CCulture();
                french.loadTexts("fr-FR");
                CCulture.texts texts = french.getTexts();

                window.m_dashboard.CallChangeCulture("fr-FR");
                // the notifications come last, from a thread of their own
                window.WaitFor(() => window.Last("createTooltip(driveDetailsTip, " + texts.details + ", ") != null);
                Assert.Equal(texts.model, window.Inner("notificationTitleModel"));
                Assert.Equal(texts.firmware_version, window.Inner("notificationTitleFirmware"));
                Assert.Equal(texts.copyright, window.Inner("copyright"));
                Assert.Equal(texts.select_language, window.Inner("CultureMenuTitle"));
                Assert.Equal(texts.select_drive, window.Inner("ProductMenuTitle"));
                Assert.Equal(texts.firmware_available, window.Inner("MainMessage"));
                Assert.Contains(texts.update_firmware, window.Inner("MainButtons"));
                // The entry for the current language in the language menu is the one marked red.
                Assert.Contains("style =\"color:red;\" href=\"javascript:external.CallChangeCulture('fr-FR');\"", window.Inner("dropdown2"));
            }
        }

        [Fact]
        public void HebrewTurnsTheTipsRightToLeftAndBack()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player clipjam = new Player("clipjam"))
            using (Window window = new Window("-server", server.m_url))
            {
                window.WaitForMessage(window.Texts.firmware_available);

                window.m_dashboard.CallChangeCulture("he-IL");
                window.WaitFor(() => window.Last("createTooltip(driveDetailsTip, פרטים, ") != null);
                Assert.Contains("direction:rtl", window.Last("createTooltip(refreshDrives, "));
                Assert.StartsWith("<div class='detailTipHebrew'>", window.Last("createTooltip(driveDetailsTip, פרטים, "));

                window.m_dashboard.CallChangeCulture("en-US");
                // Waiting for the English details title shows the tooltips were rebuilt before
                // checking that the Hebrew styling is gone.
                window.WaitFor(() => window.Last("createTooltip(driveDetailsTip, ").StartsWith("Drive Details, "));
                Assert.DoesNotContain("direction:rtl", window.Last("createTooltip(refreshDrives, "));
                Assert.DoesNotContain("detailTipHebrew", window.Last("createTooltip(driveDetailsTip, "));
            }
        }

        [Fact]
        public void UnknownCultureChangesNoText()
        {
            // ClosedUrl gives a port nothing listens on, so the scan ends on the no-internet
            // message.
            using (Window window = new Window("-server", Server.ClosedUrl()))
            {
                window.WaitForMessage(window.Texts.no_internet);
                string[] ids = { "copyright", "CultureMenuTitle", "MainMessage", "MainButtons" };
                string[] before = System.Array.ConvertAll(ids, window.Inner);

                window.m_dashboard.CallChangeCulture("xx-XX");
                // the notifications, blank without a player, come last from a thread of their own
                window.WaitFor(() => window.Calls.FindAll(call => call.StartsWith("changeIcon(driveImage, ")).Count == 2);
                // Comparing whole arrays checks that all four elements got exactly the same html
                // back.
                Assert.Equal(before, System.Array.ConvertAll(ids, window.Inner));
            }
        }
    }
}

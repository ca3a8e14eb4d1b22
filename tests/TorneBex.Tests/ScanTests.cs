/*
 * Checks the device scan end to end against a local HTTP server and bind-mounted player folders.
 * The tests cover the device menu, the details of the selected player, the firmware message for
 * each player, a model absent from the catalogue, broken or empty catalogue files, and a scan with
 * no player. Each test waits for the message the scan ends with before reading the last html sent
 * to each element.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TorneBex.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanListsBothPlayersAndTheMenuSelectsOne()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player clipjam = new Player("clipjam"))
            using (Player clipsport = new Player("clipsport"))
            using (Window window = new Window("-server", server.m_url))
            {
                window.WaitForMessage(window.Texts.firmware_available);
                // Only drives with version.txt at their root are listed, so the two mounted
                // players make the count.
                Assert.Equal(2, window.m_dashboard.m_device_list.Count);
                string strMenu = window.Inner("dropdown1");
                // The selected entry, index 0 after a scan, is styled red and the other gets an
                // empty style; each label ends with the player's drive path.
                Assert.Contains("<a style =\"color:red;\" href=\"javascript:external.NavSelectDevice(0);\">SelleTor® Clip Jam (" + clipjam.m_folder + ")</a>", strMenu);
                Assert.Contains("<a  href=\"javascript:external.NavSelectDevice(1);\">SelleTor® Clip Sport (" + clipsport.m_folder + ")</a>", strMenu);
                // A 1 shows the device menu; the test without players expects 0.
                Assert.Equal("toggleBox(ProductMenu, 1)", window.Calls.FindLast(call => call.StartsWith("toggleBox(ProductMenu")));
                Assert.Equal("SelleTor® Clip Jam", window.Inner("notificationTextModel"));
                Assert.Equal("1.01.00", window.Inner("notificationTextFirmware"));
                string strDetails = window.Last("createTooltip(driveDetailsTip, ");
                Assert.Contains("<b>CJ0012345678</b>", strDetails);
                // The size is checked only by pattern because it depends on the file system behind
                // the mount.
                Assert.Matches(@"<b>\d+\.\d GB</b>", strDetails);
                Assert.EndsWith(", bottom center, bottom center", strDetails);

                // the Clip Sport is at the catalogue's newest version
                window.m_dashboard.NavSelectDevice(1);
                Assert.Equal("SelleTor® Clip Sport", window.Inner("notificationTextModel"));
                Assert.Contains("<a style =\"color:red;\" href=\"javascript:external.NavSelectDevice(1);\">", window.Inner("dropdown1"));
                Assert.Equal(window.Texts.no_firmware_available, window.Inner("MainMessage"));
            }
        }

        [Fact]
        public void ScanShowsAPlayerOfAnUnknownModelBesideAKnownOne()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player unknown = new Player("clipjam"))
            using (Player clipjam = new Player("clipjam"))
            {
                // Rewriting version.txt with another pid makes this player an unknown model, shown
                // as Not found.
                File.WriteAllText(Path.Combine(unknown.m_folder, "version.txt"), "pid=7777\nversion=1.00.00\nserial=XX0000000001\n");
                using (Window window = new Window("-server", server.m_url))
                {
                    window.WaitForMessage(window.Texts.no_firmware_available);
                    Assert.Equal("Not found", window.Inner("notificationTextModel"));
                    Assert.StartsWith("<b>Not found</b>", window.Last("createTooltip(driveDetailsTip, " + window.Texts.details + ", " + window.Texts.model));

                    // the notifications come again, from a thread of their own
                    window.m_dashboard.CallChangeCulture("fr-FR");
                    // After the switch Texts holds the French strings, so the wait looks for the
                    // French details title.
                    window.WaitFor(() => window.Last("createTooltip(driveDetailsTip, " + window.Texts.details + ", ") != null);

                    window.m_dashboard.NavSelectDevice(1);
                    Assert.Equal("SelleTor® Clip Jam", window.Inner("notificationTextModel"));
                    Assert.Equal(window.Texts.firmware_available, window.Inner("MainMessage"));
                }
            }
        }

        [Fact]
        public void ScanEndsWhenThePropertiesOrTheCatalogueHoldNothing()
        {
            using (ServerFiles files = new ServerFiles())
            using (Server server = new Server(files.m_folder))
            using (Player clipsport = new Player("clipsport"))
            using (Player clipjam = new Player("clipjam"))
            {
                File.WriteAllText(files.Path("clipsport", "device_properties.xml"), "not xml");
                using (Window window = new Window("-server", server.m_url))
                {
                    // With one model's properties file unreadable, the scan still ends, and player
                    // 0 shows no update.
                    window.WaitForMessage(window.Texts.no_firmware_available);
                    window.m_dashboard.NavSelectDevice(1);
                    // Player 1, whose files are intact, still finds its firmware.
                    Assert.Equal(window.Texts.firmware_available, window.Inner("MainMessage"));

                    // An empty catalogue and a fresh scan leave no player with an update,
                    // including the one that had one.
                    File.WriteAllText(files.Path("lista_devices.xml"), "<lista_devices></lista_devices>");
                    window.m_dashboard.NavScanDevices();
                    window.WaitForMessage(window.Texts.no_firmware_available);
                    window.m_dashboard.NavSelectDevice(1);
                    Assert.Equal(window.Texts.no_firmware_available, window.Inner("MainMessage"));
                }
            }
        }

        [Fact]
        public void ScanWithoutPlayersShowsNoDriveFound()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Window window = new Window("-server", server.m_url))
            {
                // With no version.txt on any drive, the list is empty, the device menu is hidden
                // and the model text is blank.
                window.WaitForMessage(window.Texts.no_drive_found);
                Assert.Equal("toggleBox(ProductMenu, 0)", window.Calls.FindLast(call => call.StartsWith("toggleBox(ProductMenu")));
                Assert.Equal("", window.Inner("notificationTextModel"));
            }
        }
    }
}

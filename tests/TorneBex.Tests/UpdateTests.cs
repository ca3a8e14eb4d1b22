/*
 * Drives the firmware update flow end to end. A Server serves a catalogue folder, a Player
 * provides a player folder (m_folder) for a model, and a Window runs the dashboard pointed at the
 * server's URL with -server. Each test waits for a localized message with WaitForMessage, then
 * calls the dashboard's Nav methods directly, the way the page's links would, and checks the
 * player folder or the page. The nested using blocks dispose the window, then the player, then the
 * server.
 */
using System;
using System.IO;
using Xunit;

namespace TorneBex.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void UpdateNowPutsTheFirmwareOnThePlayer()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player clipjam = new Player("clipjam"))
            using (Window window = new Window("-server", server.m_url))
            {
                // The buttons are read only after firmware_available appears, because that message
                // comes once the server has answered. Reading them earlier would find them
                // missing.
                window.WaitForMessage(window.Texts.firmware_available);
                string strButtons = window.Inner("MainButtons");
                Assert.Contains("<a href='javascript: window.external.NavProceedUpdate();' class='linkButton'>" + window.Texts.update_firmware + "</a>", strButtons);
                Assert.Contains("<a href = 'javascript:window.external.NavExit();' class='linkButton'>" + window.Texts.cancel + "</a>", strButtons);

                // an earlier update's copy on the player is replaced
                File.WriteAllText(Path.Combine(clipjam.m_folder, "clipjam-1.02.00.bin"), "earlier copy");
                // The copy written just before must end up byte-for-byte equal to the catalogue's
                // file, so the update has to overwrite it and not skip a file that already exists.
                window.m_dashboard.NavProceedUpdate();
                window.WaitForMessage(window.Texts.update_done);
                Assert.Equal(File.ReadAllBytes(Repo.Path("stubs", "server", "mp3updater", "clipjam", "clipjam-1.02.00.bin")),
                    File.ReadAllBytes(Path.Combine(clipjam.m_folder, "clipjam-1.02.00.bin")));
                // An empty ProgressBar after update_done shows that the bar is cleared once the
                // update ends.
                Assert.Equal("", window.Inner("ProgressBar"));
            }
        }

        [Fact]
        public void UnreachableServerShowsNoInternet()
        {
            // No Server is started here. With a player present, the check against the closed URL
            // has to end in no_internet.
            using (Player clipjam = new Player("clipjam"))
            using (Window window = new Window("-server", Server.ClosedUrl()))
            {
                window.WaitForMessage(window.Texts.no_internet);
            }
        }

        [Fact]
        public void ServerGoneAtUpdateShowsNoInternetAndGivesTheRefreshBack()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            using (Player clipjam = new Player("clipjam"))
            using (Window window = new Window("-server", server.m_url))
            {
                window.WaitForMessage(window.Texts.firmware_available);
                // Disposing the server after the model check but before NavProceedUpdate makes the
                // download fail. The using block disposes the same server again at the end.
                server.Dispose();
                window.m_dashboard.NavProceedUpdate();
                // WaitFor polls for the restored state: the refresh link back in its start-up form
                // and isUpdating false. Neither needs to hold at the moment no_internet appears.
                window.WaitForMessage(window.Texts.no_internet);
                // the refresh link and the player menu work again
                window.WaitFor(() => window.Inner("refreshDrives") == "<a class='RefreshDrives' onClick=\"javascript:external.NavScanDevices();\"></a>"
                    && !window.m_dashboard.getFirmwareUpdateInstance().isUpdating());
            }
        }

        [Fact]
        public void FirmwareFileOutsideThePlayerFailsTheUpdate()
        {
            // the stand-in catalogue, with a Clip Jam firmware named ../escaped.bin
            using (ServerFiles files = new ServerFiles())
            {
                string strProperties = files.Path("clipjam", "device_properties.xml");
                // The model's firmware name is pointed one folder up. escaped.bin is then written
                // at the catalogue root so the server can serve it and a download would succeed.
                File.WriteAllText(strProperties, File.ReadAllText(strProperties).Replace("clipjam-1.02.00.bin", "../escaped.bin"));
                File.WriteAllText(files.Path("escaped.bin"), "firmware");
                using (Server server = new Server(files.m_folder))
                using (Player clipjam = new Player("clipjam"))
                using (Window window = new Window("-server", server.m_url))
                {
                    window.WaitForMessage(window.Texts.firmware_available);
                    // the failure says so in Italian too
                    window.m_dashboard.CallChangeCulture("it-IT");
                    window.m_dashboard.NavProceedUpdate();
                    window.WaitForMessage(window.Texts.update_failed);
                    Assert.StartsWith("SelleTor MP3 Updater non è riuscito", window.Texts.update_failed);
                    // After the failure the player folder holds only version.txt: no downloaded
                    // file is left in it. The temp folder has no escaped.bin either.
                    Assert.Equal(new[] { Path.Combine(clipjam.m_folder, "version.txt") }, Directory.GetFiles(clipjam.m_folder));
                    Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "escaped.bin")));
                }
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            using (Window window = new Window("-server", Server.ClosedUrl()))
            {
                // NavExit disposes the dashboard form itself, before the using block disposes the
                // window.
                window.m_dashboard.NavExit();
                Assert.True(window.m_dashboard.IsDisposed);
            }
        }
    }
}

/*
 * Checks three helpers in isolation. CRegHelper must read string and DWORD values and give an
 * empty string or 0 for a missing key. LaunchExternalProcess must return true for a program that
 * runs and throw for one that cannot start. IsConnectionAvailable must tell a served file from a
 * 404.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace TorneBex.Tests
{
    public class HelperTests
    {
        [Fact]
        public void RegistryValuesComeBackAndMissingOnesAreEmpty()
        {
            string strKey = @"SOFTWARE\TorneBexTests";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(strKey))
            {
                key.SetValue("Name", "clip jam");
                key.SetValue("Count", 42, RegistryValueKind.DWord);
            }
            try
            {
                CRegHelper helper = new CRegHelper();
                Assert.Equal("clip jam", helper.GetStringValueKey(strKey, "Name"));
                Assert.Equal(42, helper.GetIntValueFromKey(strKey, "Count"));
                Assert.Equal("", helper.GetStringValueKey(strKey + @"\Missing", "Name"));
                Assert.Equal(0, helper.GetIntValueFromKey(strKey + @"\Missing", "Count"));
            }
            finally
            {
                // Deleting the key in finally removes it even when an assertion fails.
                Registry.LocalMachine.DeleteSubKeyTree(strKey);
            }
        }

        [Fact]
        public void LaunchExternalProcessRunsAProgramOrThrows()
        {
            CodeHelper helper = new CodeHelper();
            Assert.True(helper.LaunchExternalProcess("true", "", true, true));
            Assert.ThrowsAny<Exception>(() => helper.LaunchExternalProcess("no-such-program-tornebex", "", true, true));
        }

        [Fact]
        public void IsConnectionAvailableTellsAnAnswerFromANotFound()
        {
            using (Server server = new Server(Repo.Path("stubs", "server")))
            {
                CodeHelper helper = new CodeHelper();
                string strMessage = "status: ";
                Assert.True(helper.IsConnectionAvailable(server.m_url + "mp3updater/lista_devices.xml", ref strMessage));
                Assert.False(helper.IsConnectionAvailable(server.m_url + "mp3updater/missing.xml", ref strMessage));
                // The message keeps its prefix and gains the status name, so the ref argument is
                // appended to rather than replaced.
                Assert.Equal("status: NotFound", strMessage);
            }
        }
    }
}

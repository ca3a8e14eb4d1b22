/*
 * Checks CommonUtils. parseArguments must turn single- or double-dashed names into keys, join the
 * words after a name into one value, and give a bare flag the value "true". PtrToStringUtf8 must
 * decode UTF-8 up to the first zero byte and return an empty string for a null pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace TorneBex.Tests
{
    public class CommonUtilsTests
    {
        [Fact]
        public void ParseArgumentsSplitsParametersAndValues()
        {
            var dict = CommonUtils.parseArguments(new[] { "-server", "http://my-host/", "--name", "two", "words", "-debug" });
            Assert.Equal("http://my-host/", dict["server"]);
            Assert.Equal("two words", dict["name"]);
            Assert.Equal("true", dict["debug"]);
            Assert.Equal(3, dict.Count);
        }

        [Fact]
        public void PtrToStringUtf8ReadsUpToTheZeroByte()
        {
            // The two-byte é shows the bytes are read as UTF-8, and the text after the zero byte
            // must not appear.
            byte[] bytes = Encoding.UTF8.GetBytes("éHi\0rest");
            IntPtr buffer = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, buffer, bytes.Length);
                Assert.Equal("éHi", CommonUtils.PtrToStringUtf8(buffer));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            Assert.Equal("", CommonUtils.PtrToStringUtf8(IntPtr.Zero));
        }
    }
}

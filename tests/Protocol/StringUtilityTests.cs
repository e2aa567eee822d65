using Xunit;

namespace ProtocolTests
{
    // The game's StringUtility fills and reads the protocol's fixed NUL-terminated UTF-8 arrays.
    public class StringUtilityTests
    {
        [Fact]
        public void StringsAreCutToFitTheFixedArrayAndReadBackToTheTerminator()
        {
            byte[] key = new byte[9];
            StringUtility.StringToUTF8Bytes("0123456789", ref key);
            Assert.Equal("01234567", StringUtility.UTF8BytesToString(ref key));
            Assert.Equal(0, key[8]);
            byte[] two = new byte[3];
            StringUtility.StringToUTF8Bytes("aé", ref two); // 'é' needs 2 bytes: it is dropped whole
            Assert.Equal("a", StringUtility.UTF8BytesToString(ref two));
            byte[] name = new byte[16];
            StringUtility.StringToUTF8Bytes("Zoë 車", ref name);
            Assert.Equal("Zoë 車", StringUtility.UTF8BytesToString(ref name));
            Assert.Equal(new byte[] { 0x61, 0xC3, 0xA9 }, StringUtility.StringToUTF8Bytes("aé"));
        }
    }
}

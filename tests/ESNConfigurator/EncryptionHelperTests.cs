/*
 * Checks that EncryptionHelper's cipher text differs from the password and decrypts back to it.
 */
using ESNConfigurator;
using Xunit;

namespace Backend.Tests.ESNConfigurator
{
    public class EncryptionHelperTests
    {
        [Fact]
        public void EncryptThenDecryptGivesBackThePassword()
        {
            string cipher = EncryptionHelper.Encrypt("s3cret!");
            Assert.NotEqual("s3cret!", cipher);
            Assert.Equal("s3cret!", EncryptionHelper.Decrypt(cipher));
        }
    }
}

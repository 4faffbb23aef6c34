/*
 * Round-trips text through both Cryptography and AesCryptography, and checks two edge cases of
 * Cryptography: an empty stored value decrypts to empty, and text encrypted under one key throws a
 * CryptographicException when decrypted with another.
 */
using System.Security.Cryptography;
using JalvaTec.Core.Security;
using Xunit;

namespace Core.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void EncryptedTextDecryptsWithTheSameKey()
        {
            string encrypted = Cryptography.Encrypt("<ENCRYPTION_KEY>", "s3cret pässword");

            Assert.NotEqual("s3cret pässword", encrypted);
            Assert.Equal("s3cret pässword", Cryptography.Decrypt("<ENCRYPTION_KEY>", encrypted));
        }

        [Fact]
        public void EmptyStoredValueDecryptsToEmpty()
        {
            Assert.Equal(string.Empty, Cryptography.Decrypt("<CACHE_PASSWORD_KEY>", string.Empty));
        }

        [Fact]
        public void TextEncryptedWithAnotherKeyFailsToDecrypt()
        {
            string encrypted = Cryptography.Encrypt("<encryption-key>", "community");

            Assert.ThrowsAny<CryptographicException>(() => Cryptography.Decrypt("CRYPTO_KEY_PLACEHOLDER", encrypted));
        }

        [Fact]
        public void AesEncryptedTextDecryptsWithTheSameKey()
        {
            // AesCryptography takes the text first and the key second, the reverse of the argument
            // order Cryptography uses.
            string encrypted = AesCryptography.Encrypt("1234", "<CRYPTOGRAPHY_KEY>");

            Assert.Equal("1234", AesCryptography.Decrypt(encrypted, "<CRYPTOGRAPHY_KEY>"));
        }
    }
}

/*
 * Round-trips text through the RSA and DES helpers and bytes through the two compressors, and pins
 * down how each helper fails. A wrong key or undecodable input returns a value instead of
 * throwing, and RSA encryption with an unusable key returns null. ArrayExtensions.Skip slices the
 * byte ranges used by the shortcut header checks.
 */
using System.Text;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void RsaRoundTripsWithAGeneratedKeyAndRefusesAnotherPair()
        {
            // true gives a key able to decrypt as well as encrypt, so the same string serves both
            // calls.
            string key = Encryption.GetRSAKey(true);
            string cipher = Encryption.RSAEncrypt("快讯 news", key);
            Assert.NotEqual("快讯 news", cipher);
            Assert.Equal("快讯 news", Encryption.RSADecrypt(cipher, key));

            // GetRSAKey makes a new pair each call: another pair's key cannot decrypt it, and
            // text that is no ciphertext comes back unchanged.
            Assert.NotEqual("快讯 news", Encryption.RSADecrypt(cipher, Encryption.GetRSAKey(true)));
            Assert.Equal("not base64!", Encryption.RSADecrypt("not base64!", key));
            // false gives only the public part, with no <D> private exponent element in the XML.
            Assert.DoesNotContain("<D>", Encryption.GetRSAKey(false));

            // A key that does not load gives no ciphertext, not the plain text.
            Assert.Null(Encryption.RSAEncrypt("快讯 news", "<RSAKeyValue/>"));
        }

        [Fact]
        public void DesRoundTripsAndAWrongKeyGivesTheCipherBack()
        {
            string cipher = Encryption.DESEncrypt("财经日历", "k1");
            Assert.NotEqual("财经日历", cipher);
            Assert.Equal("财经日历", Encryption.DESDecrypt(cipher, "k1"));
            // Decrypting with the wrong DES key hands back the ciphertext itself.
            Assert.Equal(cipher, Encryption.DESDecrypt(cipher, "other"));
            Assert.Equal("not base64!", Encryption.DESDecrypt("not base64!", "k1"));
            // A non-ASCII key round-trips as well as the short ASCII one.
            Assert.Equal("财经日历", Encryption.DESDecrypt(Encryption.DESEncrypt("财经日历", "密钥"), "密钥"));
        }

        [Fact]
        public void GZipAndDeflateRoundTrip()
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('a', 1000) + "快讯");
            byte[] zipped = Encryption.ZipCompress(data);
            // The 1000 repeated characters compress well, so the gzip output must be shorter.
            Assert.True(zipped.Length < data.Length);
            Assert.Equal(data, Encryption.ZipDecompress(zipped));

            Assert.Equal(data, Encryption.Decompress(Encryption.Compress(data)));
            // The fixed seed yields the same 100000 random bytes every run. Random data hardly
            // compresses, so this checks only the round trip and not the size.
            byte[] large = new byte[100000];
            new System.Random(7).NextBytes(large);
            Assert.Equal(large, Encryption.Decompress(Encryption.Compress(large)));
        }
    }

    static class ArrayExtensions
    {
        /// <summary>
        /// Copies count bytes from offset into a new array. Array.Copy throws if the range runs
        /// past the end of data.
        /// </summary>
        public static byte[] Skip(this byte[] data, int offset, int count)
        {
            byte[] result = new byte[count];
            System.Array.Copy(data, offset, result, 0, count);
            return result;
        }
    }
}

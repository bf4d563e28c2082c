/*
 * Wraps the .NET RSA, DES, GZip and Deflate classes in static helpers that work on strings and
 * byte arrays. RSA keys are passed as XML strings made by GetRSAKey, and the encrypt/decrypt and
 * sign/verify pairs must be given the two halves of one key pair. Text becomes bytes through
 * Encoding.Default, so both ends must use the same code page. The string DES methods wrap the
 * byte-array overloads with Base64. The failure paths differ: some methods return null, some
 * return the input unchanged, and some let the exception escape.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;

namespace Evraro.Tools
{
    /// <summary>
	/// Encryption File Class
	/// </summary>
	public class Encryption
    {
        #region 单例模式 & 构造函数

        private static object objRSALock = new object();

        #endregion

        #region RSA相关操作

        #region ========加密======== 

        /// <summary>
        /// RSA公钥加密
        /// </summary>
        /// <param name="plaintext"></param>
        /// <param name="RSAPublicKey"></param>
        /// <returns></returns>
        public static String RSAEncrypt(String plaintext, String RSAPublicKey)
        {
            try
            {
                byte[] Data = Encoding.Default.GetBytes(plaintext);
                Byte[] encryptedData;
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    // FromXmlString replaces the key pair the provider generated when it was
                    // built; a public-only XML key is enough to encrypt.
                    RSA.FromXmlString(RSAPublicKey);
                    // Passing false selects PKCS#1 v1.5 padding instead of OAEP. That padding
                    // limits input to the key size in bytes minus 11, for example 117 bytes for a
                    // 1024-bit key, and longer text throws and ends in the catch below.
                    encryptedData = RSA.Encrypt(Data, false);//进行Encrypt方法加密 
                    RSA.Clear();
                }
                return Convert.ToBase64String(encryptedData);
            }
            catch
            {
                // Any failure, such as bad key XML, input that is too long or null text, returns
                // null instead of throwing.
                return null;
            }
        }

        #endregion

        #region ========解密======== 

        /// <summary>
        /// RSA私钥解密
        /// </summary>
        /// <param name="ciphertext"></param>
        /// <param name="RSAPrivateKey"></param>
        /// <returns></returns>
        public static String RSADecrypt(String ciphertext, String RSAPrivateKey)
        {
            try
            {
                // Text that is not valid Base64 throws here and goes to the catch.
                Byte[] deData = Convert.FromBase64String(ciphertext);
                Byte[] decryptedData;
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    // The XML must hold the private parameters, as produced by GetRSAKey(true);
                    // with a public-only key, Decrypt throws.
                    RSA.FromXmlString(RSAPrivateKey);
                    decryptedData = RSA.Decrypt(deData, false);//进行Decrypt方法解密 
                    RSA.Clear();
                }
                return Encoding.Default.GetString(decryptedData);
            }
            catch
            {
                // Unlike RSAEncrypt, a failure returns the ciphertext itself, so callers cannot
                // spot a failed decrypt by checking for null.
                return ciphertext;
            }
        }

        #endregion

        #region ========签名验签======== 

        /// <summary> 
        /// 生成XML字符串的方法 
        /// </summary> 
        /// <param name="includePrivateParameters">是否包括私钥</param> 
        /// <returns></returns> 
        public static string GetRSAKey(bool includePrivateParameters)
        {
            string xmlString = null;
            // Each new provider generates a fresh random key pair, so two calls return unrelated
            // keys. Take both halves from one call with true: that XML also carries the public
            // modulus and exponent, so it works for RSAEncrypt and Authentication as well.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                xmlString = rsa.ToXmlString(includePrivateParameters);
                rsa.Clear();
            }
            return xmlString;
        }

        /// <summary>
        /// 签名(A用B的私钥对数据执行签名操作，算法：SHA1withRSA)
        /// </summary>
        /// <param name="sourceText">待签名数据</param>
        /// <param name="RSAPrivateKey">广播端私钥</param>
        /// <returns>签名</returns>
        public static string Signature(string sourceText, string RSAPrivateKey)
        {
            try
            {
                //进行签名操作：用SHA1算法预先对待认证数据进行杂凑运算，并对运算结果用RSA密钥对进行加密（在服务器上用RSA密钥中的私钥进行）形成数据认证码。 
                //获取待签名数据 
                byte[] data = Encoding.Default.GetBytes(sourceText);

                //实例化RSA类 
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    //接收RSA私钥 
                    rsa.FromXmlString(RSAPrivateKey);

                    //用SHA1Managed生成签名类，并确定签名算法 
                    RSAPKCS1SignatureFormatter rsaFormatter = new RSAPKCS1SignatureFormatter(rsa);
                    // The algorithm name comes from the SR resource table, and Authentication
                    // reads the same entry, so signer and verifier always set the same name.
                    rsaFormatter.SetHashAlgorithm(SR.GetString(SRID.Param16));

                    //创建一个新的SHA1对象 
                    using (SHA1Managed hash = new SHA1Managed())
                    {
                        //创建签名数据 
                        byte[] hashValue = hash.ComputeHash(data);
                        // The formatter pads the digest with PKCS#1 v1.5 and applies the private
                        // key; a public-only key throws here, which yields null.
                        byte[] SignedHashValue = rsaFormatter.CreateSignature(hashValue);
                        hash.Clear();
                        rsa.Clear();

                        // The signature is as long as the key in bytes, for example 128 bytes, or
                        // 172 Base64 characters, for a 1024-bit key.
                        return Convert.ToBase64String(SignedHashValue);
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 认证(B用A的公钥来认证A的签名)
        /// </summary>
        /// <param name="sourceText">原字符串</param>
        /// <param name="signText">签名字符串</param>
        /// <param name="RSAPublicKey">公钥</param>
        /// <returns>是否验证通过</returns>
        public static bool Authentication(string sourceText, string signText, string RSAPublicKey)
        {
            // This stays false unless VerifySignature finishes, so bad Base64, a malformed key or
            // any other exception all count as a failed check.
            bool success = false;
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    //接收RSA公钥 
                    rsa.FromXmlString(RSAPublicKey);
                    // 对Protected Message进行SHA1摘要 
                    RSAPKCS1SignatureDeformatter rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsa);
                    rsaDeformatter.SetHashAlgorithm(SR.GetString(SRID.Param16));

                    byte[] rgbHash = Convert.FromBase64String(signText);
                    using (SHA1Managed hash2 = new SHA1Managed())
                    {
                        // The source text is hashed again with the same Encoding.Default bytes and
                        // SHA-1 as Signature. A different code page on the verifying side changes
                        // the hash of non-ASCII text, and the check fails.
                        success = rsaDeformatter.VerifySignature(hash2.ComputeHash(Encoding.Default.GetBytes(sourceText)), rgbHash);
                        hash2.Clear();
                    }
                    rsaDeformatter = null;
                    rsa.Clear();
                }
            }
            catch
            {
            }
            return success;
        }

        #endregion

        #endregion

        #region DES相关操作

        /// <summary>
        /// target base64 DESEncrypt
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="encrKey"></param>
        /// <returns></returns>
        public static string DESEncrypt(string plainText, string encrKey)
        {
            // The string overload pairs Encoding.Default bytes with Base64 output, and
            // DESDecrypt(string, string) reverses both steps.
            byte[] plainBytes = Encoding.Default.GetBytes(plainText);

            byte[] desBytes = DESEncrypt(plainBytes, encrKey);
            if (desBytes == null)
            {
                return plainText;
            }

            return Convert.ToBase64String(desBytes);
        }

        /// <summary>
        /// target DESEncrypt
        /// </summary>
        /// <param name="plainBytes"></param>
        /// <param name="encrKey"></param>
        /// <returns></returns>
        public static byte[] DESEncrypt(byte[] plainBytes, string encrKey)
        {
            byte[] keyIV = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            // Keys shorter than 8 characters are padded on the left with spaces, so "abc" becomes
            // five spaces followed by "abc". A null key throws here, and this overload catches
            // nothing.
            encrKey = encrKey.PadLeft(8, ' ');

            byte[] data = null;
            using (DESCryptoServiceProvider desp = new DESCryptoServiceProvider())
            {
                // ECB encrypts each 8-byte block on its own with the provider's default PKCS7
                // padding. The output is the input length rounded up to the next multiple of 8: 5
                // bytes give 8, and 8 bytes give 16. DESDecrypt sets the same mode.
                desp.Mode = CipherMode.ECB;
                using (MemoryStream ms = new MemoryStream())
                {
                    // Only the first 8 characters count, so "abcdefghij" and "abcdefgh" encrypt
                    // the same way. Non-ASCII characters take several UTF-8 bytes, and Resize then
                    // cuts the array back to the 8 bytes DES needs.
                    byte[] byKey = Encoding.UTF8.GetBytes(encrKey.Substring(0, 8));
                    Array.Resize(ref byKey, 8);
                    using (CryptoStream cs = new CryptoStream(ms, desp.CreateEncryptor(byKey, keyIV), CryptoStreamMode.Write))
                    {
                        cs.Write(plainBytes, 0, plainBytes.Length);
                        // FlushFinalBlock writes the padded last block; without it, ms.ToArray
                        // below would not include that block.
                        cs.FlushFinalBlock();
                        cs.Close();
                    }

                    // MemoryStream.ToArray still works after the CryptoStream has closed ms.
                    data = ms.ToArray();
                    ms.Close();
                }

                desp.Clear();
            }

            return data;
        }

        /// <summary>
        /// target base64 DESDecrypt
        /// </summary>
        /// <param name="cipherText"></param>
        /// <param name="decrKey"></param>
        /// <returns></returns>
        public static string DESDecrypt(string cipherText, string decrKey)
        {
            byte[] cipherBytes;
            try
            {
                // Input that is not Base64 is returned unchanged instead of throwing.
                cipherBytes = Convert.FromBase64String(cipherText);
            }
            catch
            {
                return cipherText;
            }

            // A wrong key or corrupt data makes the byte overload return null, and the caller
            // again gets the original text back.
            byte[] desByte = DESDecrypt(cipherBytes, decrKey);
            if (desByte == null)
            {
                return cipherText;
            }

            // Decodes with Encoding.Default, matching DESEncrypt(string, string).
            return Encoding.Default.GetString(desByte);
        }

        /// <summary>
        /// target DESDecrypt
        /// </summary>
        /// <param name="cipherBytes"></param>
        /// <param name="decrKey"></param>
        /// <returns></returns>
        public static byte[] DESDecrypt(byte[] cipherBytes, string decrKey)
        {
            // Key handling repeats DESEncrypt exactly: pad on the left to 8, take the first 8
            // characters, encode as UTF-8 and cut to 8 bytes. Any difference would produce a
            // different DES key.
            decrKey = decrKey.PadLeft(8, ' ');
            byte[] data = null;
            byte[] keyIV = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            using (DESCryptoServiceProvider desp = new DESCryptoServiceProvider())
            {
                desp.Mode = CipherMode.ECB;
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] byKey = Encoding.UTF8.GetBytes(decrKey.Substring(0, 8));
                    Array.Resize(ref byKey, 8);

                    // A wrong key or truncated input normally fails the padding check in
                    // FlushFinalBlock. Rarely, a wrong key produces padding that looks valid, and
                    // garbage bytes are returned.
                    try
                    {
                        using (CryptoStream cs = new CryptoStream(ms, desp.CreateDecryptor(byKey, keyIV), CryptoStreamMode.Write))
                        {
                            cs.Write(cipherBytes, 0, cipherBytes.Length);
                            cs.FlushFinalBlock();
                            cs.Close();
                        }
                    }
                    catch
                    {
                        // A failed decrypt becomes null instead of an exception.
                        return null;
                    }

                    data = ms.ToArray();
                    ms.Close();
                }

                desp.Clear();
            }

            return data;
        }

        #endregion

        #region 压缩及解压缩

        /// <summary>
        /// 使用GZip算法压缩byte[]
        /// </summary>
        /// <param name="data">源byte[]</param>
        /// <returns>压缩后的byte[]</returns>
        public static byte[] ZipCompress(byte[] data)
        {
            using (MemoryStream outputStream = new MemoryStream())
            {
                // The gzip stream writes into outputStream. Close must run before ToArray so the
                // final compressed block and the gzip trailer are written, and ToArray still works
                // on the closed MemoryStream.
                GZipStream gzipStream = new GZipStream(outputStream, CompressionMode.Compress);
                gzipStream.Write(data, 0, data.Length);
                gzipStream.Close();

                return outputStream.ToArray();
            }
        }

        /// <summary>
        /// 使用GZip算法解压缩byte[]
        /// </summary>
        /// <param name="data">源byte[]</param>
        /// <returns>解压缩后的byte[]</returns>
        public static byte[] ZipDecompress(byte[] data)
        {
            // A null array throws from the MemoryStream constructor, which is outside the try
            // below.
            using (GZipStream gzipStream = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                byte[] tempData = new byte[512];

                using (MemoryStream outputStream = new MemoryStream())
                {
                    int bytesRead = 0;

                    try
                    {
                        do
                        {
                            // Copies 512-byte chunks until Read returns 0, which marks the end of
                            // the data. Input must be gzip as made by ZipCompress; raw Deflate
                            // from Compress has no gzip header and fails to read.
                            bytesRead = gzipStream.Read(tempData, 0, 512);
                            if (bytesRead > 0)
                            {
                                outputStream.Write(tempData, 0, bytesRead);
                            }
                        }
                        while (bytesRead > 0);
                    }
                    catch
                    {
                        // Corrupt or non-gzip input is logged with a resource message and reported
                        // as null, and any partial output is discarded.
                        SysLog.WriteLog(SR.GetString(SR.Config_ZipDecompressErr), string.Empty);
                        return null;
                    }

                    return outputStream.ToArray();
                }
            }
        }

        #region 压缩与解压缩
        /// <summary>
        /// 将输入的byte[]压缩为Deflate格式
        /// </summary>
        /// <param name="buffer">待压缩的byte[]</param>
        /// <returns></returns>
        public static byte[] Compress(byte[] buffer)
        {
            var ms = new MemoryStream();
            // leaveOpen is true, so closing the deflate stream writes the last block without
            // closing ms, which ToArray then reads. The output is raw Deflate with no gzip header:
            // Decompress can read it, but ZipDecompress cannot.
            var compressedzipStream = new DeflateStream(ms, CompressionMode.Compress, true);

            //压缩
            compressedzipStream.Write(buffer, 0, buffer.Length);
            compressedzipStream.Close();

            var bytes = ms.ToArray();
            return bytes;
        }

        /// <summary>
        /// 解压Deflate格式的byte[]
        /// </summary>
        /// <param name="buffer">待解压的byte[]</param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] buffer)
        {
            var ms = new MemoryStream();
            // The input is copied into a new stream and rewound to position 0, because the deflate
            // reader starts from the current position.
            ms.Write(buffer, 0, buffer.Length);
            ms.Position = 0;

            var compressedzipStream = new DeflateStream(ms, CompressionMode.Decompress);

            compressedzipStream.Flush();

            //解压
            int MaxBuffLen = 16 * 1024 + 256;
            // The buffer starts at 16640 bytes (16*1024+256) and doubles each time it fills, to
            // 33280, then 66560 and so on, so output of any size fits.
            var decompressedBytes = new byte[MaxBuffLen];
            int gotLen = 0, read;
            while ((read = compressedzipStream.Read(decompressedBytes, gotLen, decompressedBytes.Length - gotLen)) > 0)
            {
                gotLen += read;
                // Growing the buffer before the next Read means a nonzero count is always
                // requested, so a Read of 0 can only mean the end of the data. Corrupt input
                // throws from Read and is not caught here.
                if (gotLen == decompressedBytes.Length) Array.Resize(ref decompressedBytes, gotLen * 2);
            }
            compressedzipStream.Close();
            // Trims the buffer to the bytes actually produced; empty output gives a zero-length
            // array.
            Array.Resize(ref decompressedBytes, gotLen);
            return decompressedBytes;
        }

        #endregion

        #endregion
    }
}

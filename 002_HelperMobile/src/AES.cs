/*
 * Symmetric text encryption helpers. Encrypt turns UTF-8 text into Base64 ciphertext, and Decrypt
 * reverses it. Both configure RijndaelManaged the same way: the key is the UTF-8 bytes of the key
 * string, with ECB mode and PKCS7 padding. Decrypt therefore accepts Encrypt's output only under
 * the same key string. Every exception, including a bad key length or malformed Base64, is
 * swallowed and returned as an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Helper.Mobile
{
    /// <summary>
    /// 解密加密类
    /// </summary>
    public static class AES
    {
        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="key">密码</param>
        /// <param name="data">要加密的数据</param>
        /// <returns></returns>
        public static string Encrypt(string key, string data)
        {
            try
            {
                // The key size is the UTF-8 byte count of the key string, so it must come to 16,
                // 24 or 32 bytes. A 10-character ASCII key, for example, makes the Key assignment
                // throw, and the method returns empty.
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                byte[] contentBytes = Encoding.UTF8.GetBytes(data);
                using (var aes = new RijndaelManaged())
                {
                    aes.Key = keyBytes;
                    aes.Mode = CipherMode.ECB;
                    aes.Padding = PaddingMode.PKCS7;

                    using (var trans = aes.CreateEncryptor())
                    {
                        var encryptedBytes = trans.TransformFinalBlock(contentBytes, 0, contentBytes.Length);
                        return Convert.ToBase64String(encryptedBytes);
                    }
                }
            }
            catch (Exception)
            {
                // Empty always means failure here, because even empty input encrypts to one full
                // padded block.
                return string.Empty;
            }
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="key">密码</param>
        /// <param name="content">要解密的内容</param>
        /// <returns></returns>
        public static string Decrypt(string key, string content)
        {
            try
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                var contentBytes = Convert.FromBase64String(content);
                using (var aes = new RijndaelManaged())
                {
                    aes.Key = keyBytes;
                    aes.Mode = CipherMode.ECB;
                    aes.Padding = PaddingMode.PKCS7;

                    using (var trans = aes.CreateDecryptor())
                    {
                        var decryptedBytes = trans.TransformFinalBlock(contentBytes, 0, contentBytes.Length);
                        return Encoding.UTF8.GetString(decryptedBytes);
                    }
                }
            }
            catch (Exception)
            {
                // Unlike in Encrypt, an empty result here is ambiguous, since decrypting the
                // ciphertext of an empty string also yields empty.
                return string.Empty;
            }
        }
    }
}

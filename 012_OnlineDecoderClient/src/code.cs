/*
 * Encrypts strings to uppercase hex and decrypts them back with DES. Dese and Desd wrap the
 * general methods with a fixed key. Text goes through Encoding.Default in both directions, so a
 * round trip depends on both sides sharing that encoding. The key bytes also serve as the IV, so
 * encryption and decryption must use the same key string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace OnlineDecoderClient
{
    public class code
    {
        /// <summary>
        /// 加密算法
        /// </summary>
        /// <param name="strEncrypt"></param>
        /// <returns></returns>
        public static string Dese(string strEncrypt)
        {
            return DESEncrypt(strEncrypt, "CHANGEME");
        }

        /// <summary>
        /// 解密算法
        /// </summary>
        /// <param name="strEncrypt"></param>
        /// <returns></returns>
        public static string Desd(string strEncrypt)
        {
            return DESDecrypt(strEncrypt, "CHANGEME");
        }

        public static string DESEncrypt(string strEncrypt, string Key)
        {
            StringBuilder s = new StringBuilder();
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.Default.GetBytes(strEncrypt);
                // The key must encode to exactly 8 ASCII bytes, or setting Key throws.
                provider.Key = System.Text.Encoding.ASCII.GetBytes(Key);
                provider.IV = System.Text.Encoding.ASCII.GetBytes(Key);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, provider.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // Writes the padded last block before the stream is read. With the
                        // provider's default PKCS7 padding, 5 input bytes give 8 output bytes,
                        // which become 16 hex characters.
                        cs.FlushFinalBlock();
                    }
                    foreach (byte b in ms.ToArray())
                    {
                        // Two uppercase digits per byte, for example 10 becomes "0A".
                        s.AppendFormat("{0:X2}", b);
                    }
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="strEncrypt">待解密的十六进制字符串</param>
        /// <param name="Key">解密密钥,要求为8位,和加密密钥相同</param>
        /// <returns>解密后的字符串</returns>
        public static string DESDecrypt(string strEncrypt, string Key)
        {
            string result;
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                // Each pair of characters becomes one byte. An odd trailing character is ignored,
                // and a non-hex pair makes Convert.ToInt32 throw FormatException.
                byte[] inputByteArray = new byte[strEncrypt.Length / 2];
                for (int x = 0; x < strEncrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(strEncrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }
                provider.Key = System.Text.Encoding.ASCII.GetBytes(Key);
                provider.IV = System.Text.Encoding.ASCII.GetBytes(Key);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, provider.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // Checks and strips the padding; a wrong key or altered input usually
                        // throws CryptographicException here.
                        cs.FlushFinalBlock();
                    }
                    result = Encoding.Default.GetString(ms.ToArray());
                }
            }
            return result;
        }

    }
}

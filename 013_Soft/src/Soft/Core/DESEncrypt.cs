/*
 * Encrypts strings with DES into uppercase hex text and decrypts that hex text back. The
 * one-argument overloads fall back to a fixed default key. Both directions derive the 8-byte key
 * and IV from the key string in the same way, and both use Encoding.Default for the text bytes. A
 * value therefore round-trips only when encrypt and decrypt use the same key and the same system
 * code page.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Web.Security;

namespace Soft.Core
{
    /// <summary>
    /// DES加密/解密类。
    /// </summary>
    public class DESEncrypt
    {
        #region 构造函数
        public DESEncrypt()
        {
        }
        #endregion

        #region 字符串加密/解密方法
        /// <summary>
        /// 对字符串进行DES加密
        /// </summary>
        /// <param name="Text">待加密的字符串</param>
        /// <returns>加密后的十六进制编码的字符串</returns>
        public static string Encrypt(string Text)
        {
            return Encrypt(Text, "SOFT");
        }
        /// <summary>
        /// 对字符串进行DES加密
        /// </summary>
        /// <param name="Text">待加密的字符串</param>
        /// <param name="sKey">密钥</param>
        /// <returns>加密后的十六进制编码的字符串</returns>
        public static string Encrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray;
            inputByteArray = Encoding.Default.GetBytes(Text);
            // The MD5 hash comes back as 32 hex characters. Its first 8 characters, read as ASCII,
            // give exactly the 8 bytes a DES key needs.
            des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            // The IV is derived the same way from the 40-character SHA-1 hex string, keeping its
            // first 8 characters, so the IV depends only on the key.
            des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "sha1").Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // The default PKCS7 padding rounds the output up to the next multiple of 8. A 5-byte
            // input gives 8 bytes, and an 8-byte input gives 16.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits, e.g. 10 becomes "0A", so the result
                // is twice the ciphertext length.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
        /// <summary>
        /// 对DES加密后的字符串进行解密
        /// </summary>
        /// <param name="Text">待解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string Text)
        {
            return Decrypt(Text, "SOFT");
        }
        /// <summary>
        /// 对DES加密后的字符串进行解密
        /// </summary>
        /// <param name="Text">待解密的字符串</param>
        /// <param name="sKey">密钥</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Two hex characters make one byte, so "0A1B" gives 2 bytes, and an odd trailing
            // character is ignored. A non-hex pair throws FormatException in the loop.
            int len = Text.Length / 2;
            byte[] inputByteArray = new byte[len];
            int x;
            for (x = 0; x < len; x++)
            {
                int i = Convert.ToInt32(Text.Substring(x * 2, 2), 16);
                inputByteArray[x] = (byte)i;
            }
            des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "sha1").Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Removing the padding here can throw CryptographicException when the key differs or
            // the text did not come from Encrypt.
            cs.FlushFinalBlock();
            return Encoding.Default.GetString(ms.ToArray());
        }
        #endregion
    }
}

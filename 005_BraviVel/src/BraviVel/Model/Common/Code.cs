/*
 * Converts strings to and from uppercase hexadecimal DES ciphertext. Dese and Desd pass a fixed
 * key to DESEncrypt and DESDecrypt. Those methods take the key as text, use the same bytes as both
 * key and IV, and push the data through a CryptoStream into a MemoryStream. Both directions turn
 * text into bytes with the system default encoding, so a round trip only matches when both runs
 * share that encoding.
 */
namespace BraviVel.Model.Common
{
    using System;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    
    /// <summary>
    /// DES加解密类
    /// </summary>
    public class Code
    {
        /// <summary>
        /// Initializes a new instance of the Code class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Code()
        {
        }

        /// <summary>
        /// 加密函数
        /// </summary>
        /// <param name="strEncrypt">待加密的字符串</param>
        /// <returns>返回加密后的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Dese(string strEncrypt)
        {
            // The key text must be eight ASCII characters because DES takes a 64-bit key. Desd
            // passes the same literal so it can read back what this produces.
            return DESEncrypt(strEncrypt, "12345678");
        }

        /// <summary>
        /// 解密函数
        /// </summary>
        /// <param name="strEncrypt">待解密的字符串</param>
        /// <returns>返回解密后的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Desd(string strEncrypt)
        {
            return DESDecrypt(strEncrypt, "12345678");
        }

        /// <summary>
        /// 加密函数
        /// </summary>
        /// <param name="strEncrypt">待加密的字符串</param>
        /// <param name="Key">加密密钥</param>
        /// <returns>返回加密后的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DESEncrypt(string strEncrypt, string Key)
        {
            StringBuilder StrBul = new StringBuilder();
            using (DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider())
            {
                // Encoding.Default depends on the machine's code page. DESDecrypt decodes with the
                // same encoding, so both sides must agree on it.
                byte[] inputByteArray = Encoding.Default.GetBytes(strEncrypt);
                desProvider.Key = ASCIIEncoding.ASCII.GetBytes(Key);
                // The IV reuses the key bytes. A key whose ASCII form is not exactly 8 bytes makes
                // the Key setter throw.
                desProvider.IV = ASCIIEncoding.ASCII.GetBytes(Key);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, desProvider.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // FlushFinalBlock pads and writes the last block, so ms must not be read
                        // before it. For example, a 3-byte input becomes one 8-byte block, which
                        // is 16 hex characters.
                        cs.FlushFinalBlock();
                        foreach (byte b in ms.ToArray())
                        {
                            // Each byte becomes two uppercase hex digits, so 10 becomes "0A" and
                            // the output is twice the ciphertext length.
                            StrBul.AppendFormat("{0:X2}", b);
                        }
                    }
                }
            }

            return StrBul.ToString();
        }

        /// <summary>
        /// 解密函数
        /// </summary>
        /// <param name="strEncrypt">待解密的字符串</param>
        /// <param name="Key">解密密钥</param>
        /// <returns>返回解密后的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DESDecrypt(string strEncrypt, string Key)
        {
              string strDecrypt;
              using (DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider())
            {
                // Two hex characters make one byte, so "0A" gives 10. An odd trailing character is
                // dropped, and a non-hex pair makes Convert.ToInt32 throw.
                byte[] inputByteArray = new byte[strEncrypt.Length / 2];
                for (int x = 0; x < strEncrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(strEncrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                desProvider.Key = ASCIIEncoding.ASCII.GetBytes(Key);
                desProvider.IV = ASCIIEncoding.ASCII.GetBytes(Key);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, desProvider.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // Here the padding is checked and stripped. Input that is not a whole
                        // number of 8-byte blocks throws, and a mismatched key typically fails the
                        // padding check.
                        cs.FlushFinalBlock();
                    }

                    // This runs after the CryptoStream is disposed, which is fine because
                    // MemoryStream.ToArray still works once the stream is closed.
                    strDecrypt =Encoding.Default.GetString(ms.ToArray());
                }
            }

              return strDecrypt;
        }
    }
}

/*
 * Converts strings to DES ciphertext written as uppercase hex and back. Dese and Desd are
 * shortcuts that use one fixed string as both key and IV. Text is converted with Encoding.Default,
 * so a value must be decrypted under the same code page it was encrypted with.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BraviVel.Client.INet
{
    public class Encryption
    {
        /// <summary>
        /// Only static members are used, and the protected constructor blocks direct instantiation
        /// from outside.
        /// </summary>
        protected Encryption() { }
        public static string Dese(string strEncrypt)
        {
            return DESEncrypt(strEncrypt, "CHANGEME");
        }
        public static string Desd(string strEncrypt)
        {
            return DESDecrypt(strEncrypt, "CHANGEME");
        }

        public static string DESEncrypt(string strEncrypt, string Key)
        {
            var s = new StringBuilder();
            using (var Des = new DESCryptoServiceProvider())
            {

                byte[] inputByteArray = Encoding.Default.GetBytes(strEncrypt);
                // DES needs an 8-byte key and IV, so Key must be 8 ASCII characters or these
                // assignments throw.
                Des.Key = ASCIIEncoding.ASCII.GetBytes(Key);
                Des.IV = ASCIIEncoding.ASCII.GetBytes(Key);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, Des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // FlushFinalBlock adds padding (PKCS7 by default), so 13 input bytes
                        // become 16 cipher bytes and then 32 hex characters.
                        cs.FlushFinalBlock();
                    }
                    foreach (byte b in ms.ToArray())
                    {
                        s.AppendFormat("{0:X2}", b);
                    }
                }
            }
            return s.ToString();
        }

        public static string DESDecrypt(string strEncrypt, string Key)
        {
            using (var Des = new DESCryptoServiceProvider())
            {
                // Each pair of hex digits gives one byte. A trailing odd digit is dropped by the
                // integer division, and a non-hex pair makes Convert.ToInt32 throw.
                var Buf = new byte[strEncrypt.Length / 2];
                for (int x = 0; x < strEncrypt.Length / 2; x++)
                {
                    int i = (System.Convert.ToInt32(strEncrypt.Substring(x * 2, 2), 16));
                    Buf[x] = (byte)i;
                }
                Des.Key = ASCIIEncoding.ASCII.GetBytes(Key);
                Des.IV = ASCIIEncoding.ASCII.GetBytes(Key);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, Des.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(Buf, 0, Buf.Length);
                        // A wrong key or damaged input usually fails here with a
                        // CryptographicException when the padding does not check out.
                        cs.FlushFinalBlock();
                    }

                    return Encoding.Default.GetString(ms.ToArray());
                }
            }
        }
    }
}

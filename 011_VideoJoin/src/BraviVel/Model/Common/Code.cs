/*
 * Encrypts text with DES and writes the ciphertext as uppercase hex, and reverses that. Dese and
 * Desd use the fixed class key, while DESEncrypt and DESDecrypt take any key. The key's ASCII
 * bytes serve as both key and IV, so the key must give exactly eight bytes. Text is turned into
 * bytes with Encoding.Default, so both sides need the same default code page.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BraviVel.Model.Common
{
  public class Code
  {
    private const string DesKey = "KEY_HERE";

    protected Code()
    {
    }

    public static string Dese(string strEncrypt)
    {
      return Code.DESEncrypt(strEncrypt, Code.DesKey);
    }

    public static string Desd(string strEncrypt)
    {
      return Code.DESDecrypt(strEncrypt, Code.DesKey);
    }

    /// <summary>
    /// The provider's defaults are CBC mode with PKCS7 padding, so the output is a multiple of 16
    /// hex characters, and an empty string still gives one block, 16 characters.
    /// </summary>
    public static string DESEncrypt(string strEncrypt, string Key)
    {
      StringBuilder stringBuilder = new StringBuilder();
      using (DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider())
      {
        byte[] bytes = Encoding.Default.GetBytes(strEncrypt);
        cryptoServiceProvider.Key = Encoding.ASCII.GetBytes(Key);
        cryptoServiceProvider.IV = Encoding.ASCII.GetBytes(Key);
        using (MemoryStream memoryStream = new MemoryStream())
        {
          using (CryptoStream cryptoStream = new CryptoStream((Stream) memoryStream, cryptoServiceProvider.CreateEncryptor(), CryptoStreamMode.Write))
          {
            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.FlushFinalBlock();
            // Reading after FlushFinalBlock means the padded last block is in the stream; each
            // byte becomes two digits, e.g. 10 gives "0A".
            foreach (byte num in memoryStream.ToArray())
              stringBuilder.AppendFormat("{0:X2}", (object) num);
          }
        }
      }
      return stringBuilder.ToString();
    }

    public static string DESDecrypt(string strEncrypt, string Key)
    {
      using (DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider())
      {
        // Each pair of hex digits, in either case, becomes one byte; an odd trailing digit is
        // dropped.
        byte[] buffer = new byte[strEncrypt.Length / 2];
        for (int index1 = 0; index1 < strEncrypt.Length / 2; ++index1)
        {
          int int32 = Convert.ToInt32(strEncrypt.Substring(index1 * 2, 2), 16);
          buffer[index1] = (byte) int32;
        }
        cryptoServiceProvider.Key = Encoding.ASCII.GetBytes(Key);
        cryptoServiceProvider.IV = Encoding.ASCII.GetBytes(Key);
        using (MemoryStream memoryStream = new MemoryStream())
        {
          using (CryptoStream cryptoStream = new CryptoStream((Stream) memoryStream, cryptoServiceProvider.CreateDecryptor(), CryptoStreamMode.Write))
          {
            cryptoStream.Write(buffer, 0, buffer.Length);
            cryptoStream.FlushFinalBlock();
          }
          // ToArray still works after the CryptoStream has closed the MemoryStream.
          return Encoding.Default.GetString(memoryStream.ToArray());
        }
      }
    }
  }
}

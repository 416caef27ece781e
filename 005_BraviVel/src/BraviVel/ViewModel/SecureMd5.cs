using System.Security.Cryptography;
using System.Text;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// MD5 of a text (UTF-8) as 32 lower-case hex digits: names a video's preview file and signs the case-clue login.
    /// </summary>
    public static class SecureMd5
    {
        public static string StringToMd5(this string text)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// MD5 hashes as lower-case hexadecimal text.
    /// </summary>
    public static class HashUtils
    {
        public static string GetMd5FromString(string text)
        {
            using (var md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static string GetMd5FromFile(string filePath)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(filePath))
            {
                return ToHex(md5.ComputeHash(stream));
            }
        }

        private static string ToHex(byte[] hash)
        {
            var builder = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }
    }
}

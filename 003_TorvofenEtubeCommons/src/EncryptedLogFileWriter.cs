using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// Writes log text encrypted as DatFileEncryption.EncryptedFileRead reads it: the IV's bytes,
    /// then the text in UTF-16, encrypted with the file key; the file is complete once disposed.
    /// </summary>
    public class EncryptedLogFileWriter : IDisposable
    {
        private FileStream file;

        private CryptoStream crypto;

        private ICryptoTransform encryptor;

        public EncryptedLogFileWriter(string filePath)
        {
            FilePath = filePath;
            file = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read | FileShare.Delete);
            DatFileEncryption.FileKey((aes, bytesIV) =>
            {
                encryptor = aes.CreateEncryptor();
                crypto = new CryptoStream(file, encryptor, CryptoStreamMode.Write);
                crypto.Write(bytesIV, 0, bytesIV.Length);
            });
        }

        public string FilePath { get; private set; }

        public void Put(Constants.LogKind kind, string text)
        {
            Put(string.Format("[{0}] {1}" + Environment.NewLine, kind, text));
        }

        public void Put(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            crypto.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            if (crypto != null)
            {
                crypto.Dispose();
                encryptor.Dispose();
                crypto = null;
            }
        }
    }
}

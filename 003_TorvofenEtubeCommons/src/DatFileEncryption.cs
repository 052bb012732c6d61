/*
 * Decrypts a file that was encrypted with AES-128 in CBC mode with PKCS7 padding, and returns its
 * plaintext as UTF-16 text. FileKey configures a provider with a new random IV and the class key,
 * then passes both to a callback while the provider is still alive. EncryptedFileRead supplies a
 * callback that reads the whole file, decrypts it and drops the leading characters that came from
 * the first block.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Torvofen.EtubeCommons
{
    public class DatFileEncryption
    {
        /// <summary>
        ///  Create AES encryption KEY
        /// </summary>

        private static readonly byte[] aesKey = {
            0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
            0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00
        };

        public static void FileKey(Action<AesCryptoServiceProvider, byte[]> action)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.GenerateIV();
                byte[] bytesIV = aes.IV;
                aes.Key = DatFileEncryption.aesKey;
                action(aes, bytesIV);
            }
        }


        public static string EncryptedFileRead(string readFilePath)
        {
            string text = string.Empty;
            Action<AesCryptoServiceProvider, byte[]> readFile = (aes, bytesIV) =>
            {
                using (FileStream fs = new FileStream(readFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    long fileLength = (long)fs.Length;
                    byte[] cipherBytes = new byte[fileLength];
                    fs.Read(cipherBytes, 0, cipherBytes.Length);
                    using (ICryptoTransform dEncryptor = aes.CreateDecryptor())
                    {
                        byte[] dBytes = dEncryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                        text = System.Text.Encoding.Unicode.GetString(dBytes, 0, dBytes.Length);
                        // In CBC the IV only affects the first decrypted block, so the random IV
                        // alters just those 16 bytes. Half the IV length, 8 UTF-16 characters, is
                        // cut off. A plaintext shorter than 8 characters makes Substring throw.
                        text = text.Substring(bytesIV.Length / 2, text.Length - bytesIV.Length / 2);
                    }
                }
            };

            FileKey(readFile);
            return text;
        }
    }

}

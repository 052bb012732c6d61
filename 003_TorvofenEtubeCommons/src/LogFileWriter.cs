using System;
using System.IO;
using System.Text;
using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// Writes log lines to a text file, one line per entry, flushed at once so that the file can be
    /// copied while it stays open.
    /// </summary>
    public class LogFileWriter : IDisposable
    {
        private StreamWriter writer;

        public LogFileWriter(string filePath, bool append)
        {
            FilePath = filePath;
            var stream = new FileStream(filePath, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
            writer = new StreamWriter(stream, Encoding.UTF8) { AutoFlush = true };
        }

        public string FilePath { get; private set; }

        public void Put(Constants.LogKind kind, string text)
        {
            Put(string.Format("[{0}] {1}", kind, text));
        }

        public void Put(string text)
        {
            writer.WriteLine(text);
        }

        public void Dispose()
        {
            if (writer != null)
            {
                writer.Dispose();
                writer = null;
            }
        }
    }
}

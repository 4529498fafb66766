using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Quavito.Hematology.DryrunRuleStatistics
{
    /// <summary>
    /// Collects text lines in a temporary file that can later be exported as a whole. Lines are
    /// kept in memory and written to the file in batches of the given size; EndWrite and
    /// ExportTo write what is left. Safe to use from several threads.
    /// </summary>
    public class TempFileManager
    {
        private readonly object syncObj = new object();
        private readonly string filePath;
        private readonly int bufferLines;
        private readonly List<string> pendingLines = new List<string>();

        public TempFileManager(string filePath, int bufferLines)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }
            this.filePath = filePath;
            this.bufferLines = Math.Max(1, bufferLines);
        }

        /// <summary>
        /// Starts a new content: the temporary file is emptied.
        /// </summary>
        public void BeginWrite()
        {
            lock (this.syncObj)
            {
                this.pendingLines.Clear();
                File.WriteAllText(this.filePath, string.Empty, Encoding.Default);
            }
        }

        public void WriteLine(string line)
        {
            lock (this.syncObj)
            {
                this.pendingLines.Add(line ?? string.Empty);
                if (this.pendingLines.Count >= this.bufferLines)
                {
                    this.Flush();
                }
            }
        }

        public void EndWrite()
        {
            lock (this.syncObj)
            {
                this.Flush();
            }
        }

        /// <summary>
        /// Copies the content to the given file, replacing it. Returns false when that fails.
        /// </summary>
        public bool ExportTo(string destFilePath)
        {
            lock (this.syncObj)
            {
                try
                {
                    this.Flush();
                    if (!File.Exists(this.filePath))
                    {
                        return false;
                    }
                    File.Copy(this.filePath, destFilePath, true);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        private void Flush()
        {
            if (this.pendingLines.Count > 0)
            {
                File.AppendAllLines(this.filePath, this.pendingLines, Encoding.Default);
                this.pendingLines.Clear();
            }
        }
    }
}

using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// Copies a file in chunks, reporting the bytes copied so far after each chunk, and stops the
    /// copy in progress when CancelCopy is called from another thread.
    /// </summary>
    public static class XCopy
    {
        public delegate void CopyProgress(double bytesTransferred, double totalBytes);

        private const int ChunkSize = 1024 * 1024;
        private static volatile bool _cancel;

        public static void CancelCopy()
        {
            _cancel = true;
        }

        /// <summary>
        /// Overwrites the destination. A cancelled copy throws OperationCanceledException and
        /// removes the partial destination file.
        /// </summary>
        public static void CopyFile(string source, string destination, CopyProgress progress)
        {
            _cancel = false;
            byte[] buffer = new byte[ChunkSize];
            bool cancelled = false;

            using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write))
            {
                double totalBytes = input.Length;
                double bytesTransferred = 0;
                int bytesRead;
                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (_cancel)
                    {
                        cancelled = true;
                        break;
                    }
                    output.Write(buffer, 0, bytesRead);
                    bytesTransferred += bytesRead;
                    if (progress != null)
                    {
                        progress(bytesTransferred, totalBytes);
                    }
                }
            }

            if (cancelled)
            {
                File.Delete(destination);
                throw new System.OperationCanceledException(destination);
            }
        }
    }
}

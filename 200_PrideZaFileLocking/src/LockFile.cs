namespace PrideZa.FileLocking
{
    using System;
    using System.IO;

    /// <summary>
    /// A lock between processes and threads held by a lock file: the file is opened exclusively (a
    /// holder already there is waited for, as <see cref="ExclusiveFileStream"/> waits) and kept open
    /// until the lock is disposed; the file is then removed.
    /// </summary>
    public class LockFile : IDisposable
    {
        private readonly string path;

        private ExclusiveFileStream stream;

        public LockFile(string path)
        {
            this.path = path;
            this.stream = new ExclusiveFileStream(path, FileMode.OpenOrCreate);
        }

        public void Dispose()
        {
            if (this.stream == null)
            {
                return;
            }

            this.stream.Dispose();
            this.stream = null;
            try
            {
                File.Delete(this.path);
            }
            catch (IOException)
            {
                // Another holder has opened it meanwhile and removes it when it is done.
            }
        }
    }
}

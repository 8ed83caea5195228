namespace PrideZa.FileLocking
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// A file opened for reading and writing that no other stream may open at the same time. A file
    /// that another stream holds is waited for until it is released.
    /// </summary>
    public class ExclusiveFileStream : Stream
    {
        private readonly FileStream stream;

        public ExclusiveFileStream(string path, FileMode mode)
        {
            while (true)
            {
                try
                {
                    this.stream = new FileStream(path, mode, FileAccess.ReadWrite, FileShare.None);
                    return;
                }
                catch (IOException) when (File.Exists(path))
                {
                    Thread.Sleep(50);
                }
            }
        }

        public override bool CanRead => this.stream.CanRead;

        public override bool CanSeek => this.stream.CanSeek;

        public override bool CanWrite => this.stream.CanWrite;

        public override long Length => this.stream.Length;

        public override long Position
        {
            get => this.stream.Position;
            set => this.stream.Position = value;
        }

        public override void Flush() => this.stream.Flush();

        public override int Read(byte[] buffer, int offset, int count) => this.stream.Read(buffer, offset, count);

        public override void Write(byte[] buffer, int offset, int count) => this.stream.Write(buffer, offset, count);

        public override long Seek(long offset, SeekOrigin origin) => this.stream.Seek(offset, origin);

        public override void SetLength(long value) => this.stream.SetLength(value);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.stream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

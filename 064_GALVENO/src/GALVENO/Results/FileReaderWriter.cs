using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GALVENO.Results
{
    /// <summary>
    /// A binary result file opened for reading and/or writing: 64-bit integers and 32-bit floats,
    /// little-endian, one after another. Reads return the count of values read.
    /// </summary>
    public class FileReaderWriter : IDisposable
    {
        private readonly FileStream stream;

        public FileReaderWriter(string path, FileMode mode, FileAccess access, FileShare share)
        {
            stream = new FileStream(path, mode, access, share);
        }

        /// <summary>The length of the file in bytes.</summary>
        public long StreamLength => stream.Length;

        public long Seek(long offset, SeekOrigin origin) => stream.Seek(offset, origin);

        public long ReadLong()
        {
            var bytes = ReadBytes(sizeof(long));
            if (bytes.Length < sizeof(long))
                throw new EndOfStreamException();
            return BitConverter.ToInt64(bytes, 0);
        }

        public long ReadInt64() => ReadLong();

        public float ReadFloat()
        {
            var bytes = ReadBytes(sizeof(float));
            if (bytes.Length < sizeof(float))
                throw new EndOfStreamException();
            return BitConverter.ToSingle(bytes, 0);
        }

        public void Write(long value) => WriteBytes(BitConverter.GetBytes(value));

        public void Write(float value) => WriteBytes(BitConverter.GetBytes(value));

        public int Read(long[] values) => Read(values, 0, values.Length);

        public int Read(long[] values, int offset, int count)
        {
            var bytes = ReadBytes(count * sizeof(long));
            var read = bytes.Length / sizeof(long);
            Buffer.BlockCopy(bytes, 0, values, offset * sizeof(long), read * sizeof(long));
            return read;
        }

        public int Write(long[] values)
        {
            var bytes = new byte[values.Length * sizeof(long)];
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            WriteBytes(bytes);
            return values.Length;
        }

        public unsafe int Read(long* values, int count)
        {
            var bytes = ReadBytes(count * sizeof(long));
            Marshal.Copy(bytes, 0, (IntPtr)values, bytes.Length);
            return bytes.Length / sizeof(long);
        }

        public unsafe int Write(long* values, int count)
        {
            var bytes = new byte[count * sizeof(long)];
            Marshal.Copy((IntPtr)values, bytes, 0, bytes.Length);
            WriteBytes(bytes);
            return count;
        }

        public unsafe int Read(float* values, int offset, int count)
        {
            var bytes = ReadBytes(count * sizeof(float));
            Marshal.Copy(bytes, 0, (IntPtr)(values + offset), bytes.Length);
            return bytes.Length / sizeof(float);
        }

        public unsafe int Write(float* values, int count)
        {
            var bytes = new byte[count * sizeof(float)];
            Marshal.Copy((IntPtr)values, bytes, 0, bytes.Length);
            WriteBytes(bytes);
            return count;
        }

        private byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            var total = 0;
            while (total < count)
            {
                var n = stream.Read(bytes, total, count - total);
                if (n == 0)
                    break;
                total += n;
            }
            if (total < count)
                Array.Resize(ref bytes, total);
            return bytes;
        }

        private void WriteBytes(byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

        public void Dispose() => stream.Dispose();
    }
}

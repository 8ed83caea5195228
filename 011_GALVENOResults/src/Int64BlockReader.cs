using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GALVENO.Results {
    /// <summary>
    /// Read-only version of the block cache. Offsets are byte positions; blocks are 1000 values
    /// (8000 bytes).
    /// </summary>
    public class Int64BlockReader : IDisposable {
        protected const int TYPESIZE = sizeof(Int64);

        private bool disposed;

        protected field m_Block1;
        protected int m_Block1Pos;
        protected int m_Block1Size;
        protected FileStream m_Fs;
        public int m_Size = Marshal.SizeOf(typeof(field));

        public bool OpenFile(string fileName) {
            // A missing file gives false instead of an exception.
            if (File.Exists(fileName)) {
                // ReadWrite sharing lets a writer keep the same file open.
                m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                return true;
            }

            return false;
        }

        public string FileName() {
            return m_Fs.Name;
        }

        public Int64BlockReader() {
        }

        /// <summary>
        /// Opens the file at once (the DRD 1D element reader creates its index reader this way).
        /// </summary>
        public Int64BlockReader(string fileName) {
            OpenFile(fileName);
        }

        /// <summary>
        /// Reads as <see cref="Read"/> does: dim values from the byte offset (the name the DRD
        /// element readers call it by).
        /// </summary>
        public int GetData(Int64[] buffer, int offset, int dim)
        {
            return Read(buffer, offset, dim);
        }

        /// <summary>
        /// Reads as <see cref="Read"/> does (the name the DRD point reader calls it by).
        /// </summary>
        public int ReadToBuffer(Int64[] buffer, int offset, int bufferSize)
        {
            return Read(buffer, offset, bufferSize);
        }

        public int Read(Int64[] buffer, int offset, int bufferSize)
        {
            // From here on, bufferSize is in bytes. The return value is the number of bytes copied.
            bufferSize = bufferSize * TYPESIZE;

            if (buffer == null) return 0;

            if (m_Block1 == null) ReadBlock(m_Block1, offset, m_Size);

            return ReadRecordFromBlock(buffer, offset, bufferSize);
        }

        protected int ReadRecordFromBlock(Int64[] buffer, int offset, int bufferSize) {
            var writenNumberOfBytes = 0;

            // Reload when the offset lies outside the cached byte range.
            if (m_Block1Pos > offset || offset >= m_Block1Size + m_Block1Pos)
                ReadBlock(m_Block1, offset, m_Size);
            do {
                // Size 0 means the read went past the end of the file; return the bytes copied so
                // far.
                if (m_Block1Size == 0) return writenNumberOfBytes;

                // These are the bytes left in the block after the current position. The copy takes
                // either these bytes or what is still missing from the request, whichever is
                // smaller.
                var posInBlock = m_Block1Pos + m_Block1Size - offset - writenNumberOfBytes;
                var step = 0;

                if (posInBlock + writenNumberOfBytes > bufferSize)
                    step = bufferSize - writenNumberOfBytes;
                else
                    step = posInBlock;

                Array.Copy(m_Block1.pole, (offset + writenNumberOfBytes - m_Block1Pos) / TYPESIZE, buffer,
                    writenNumberOfBytes / TYPESIZE, step / TYPESIZE);

                writenNumberOfBytes = writenNumberOfBytes + step;
                if (writenNumberOfBytes < bufferSize)
                    ReadBlock(m_Block1, offset + writenNumberOfBytes, m_Size);
            } while (writenNumberOfBytes != bufferSize && m_Block1Size != 0);

            return writenNumberOfBytes;
        }

        

        protected int ReadBlock(field block, int offset, int bufferSize) {
            if (block == null) block = new field();

            // Zero-filled, so values missing after a short read at the end of the file come out as
            // 0.
            var ptr = new byte[m_Size];

            if (offset > m_Fs.Length) {
                m_Block1Pos = offset;
                m_Block1Size = 0;
                return m_Block1Size;
            }

            m_Fs.Seek(offset, SeekOrigin.Begin);
            m_Block1Size = m_Fs.Read(ptr, 0, m_Size);
            m_Block1Pos = offset;
            // Pinned so the address stays valid while the bytes are copied into a new field.
            var gch = GCHandle.Alloc(ptr, GCHandleType.Pinned);

            m_Block1 = (field) Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(field));
            gch.Free();

            return m_Block1Size;
        }

        public void CloseFile() {
            m_Fs.Close();
        }

        // The names the solver's result readers (064's SolverK2Files) use for the same calls.
        public bool Open(string fileName) {
            return OpenFile(fileName);
        }

        public bool OpenReader(string fileName) {
            return OpenFile(fileName);
        }

        public void Close() {
            CloseFile();
        }

        public void CloseReader() {
            CloseFile();
        }

        public string FileDescriptor() {
            return FileName();
        }

        public int ReadBlock(Int64[] buffer, int offset, int bufferSize) {
            return Read(buffer, offset, bufferSize);
        }

        /// <summary>
        /// No pool of readers is kept: every call hands out a new reader.
        /// </summary>
        public static Int64BlockReader FromPoolOrNew() {
            return new Int64BlockReader();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            if (!disposed)
            {
                if (disposing)
                    if (m_Fs != null) {
                        m_Fs.Dispose();
                        m_Fs = null;
                    }
                disposed = true;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class field
		{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
			public Int64[] pole = new Int64[1000];
        }
    }
}

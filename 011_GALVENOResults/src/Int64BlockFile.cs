/*
 * Reads and writes a file of 64-bit integers addressed by byte offset. Reads go through one cached
 * window of 1000 values (block1, starting at byte block1Pos and holding block1Size bytes), which
 * is refilled from the read stream whenever a request falls outside it or runs past its end.
 * Writes go straight to disk through a separate BinaryWriter, then empty the window so the next
 * read reloads from the file. OpenFile or Open must run before Read or Write, and CloseFile, Close
 * or Dispose releases both streams.
 */
using System;
using System.IO;

namespace GALVENO.Results
{
    public class Int64BlockFile : IDisposable
    {
        private bool disposed;
        /// <summary>
        /// Marks the cached window as changed by WriteRecordIntoBlock; the read paths check it
        /// before replacing the window.
        /// </summary>
        private bool notSavedData;
        

        protected const int TYPESIZE = sizeof(Int64);
        protected Field block1;
        protected int block1Pos;
        protected int block1Size;
        protected FileStream fs;
        /// <summary>
        /// With sequential layout, Pack = 1 and a by-value array of 1000 Int64, this is 8000 bytes:
        /// one window, and the byte count ReadBlock reads per call.
        /// </summary>
        public int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Field));
        BinaryWriter fsf;
        public Int64BlockFile() : base()
        {

        }


        /// <summary>
        /// The marshalling attributes make PtrToStructure read exactly 1000 consecutive 8-byte
        /// values in native byte order into pole.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
		public class Field
		{
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1000)]
			public long[] pole = new long[1000];
		}
		public long Length
		{
			get
            {
                // Returns 0 when no file is open, including after CloseFile.
                if (fs == null) return 0;

                return fs.Length;
            }
        }


        public bool OpenFile(string fileName, bool write)
        {
            if (write)
            {
                if (File.Exists(fileName))
                {
                    // In write mode the file is held by two handles, a writer and a reader, so
                    // both open with FileShare.ReadWrite to let them coexist.
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
                else
                {
                    // CreateNew is reached only when the file is absent; it creates the file, so
                    // the read stream opened next with FileMode.Open finds it.
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
            } else
            {
                // This constructor shares only for reading, so no other handle can open the file
                // for writing while it is open.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                return true;
            }
        }

        public void CloseFile()
        {
            if (fsf != null)
            {
                fsf.Dispose();
                // Nulling the fields makes a second close harmless and makes Length report 0.
                fsf = null;
            }
            if (fs != null)
            {
                fs.Dispose();
                fs = null;
            }
        }

        public int Read(Int64[] buffer, int offset, int bufferSize)
        {
            // The caller passes a count of values, offset is in bytes, and the return value is the
            // number of bytes copied.
            bufferSize = bufferSize * TYPESIZE;

            if (buffer == null) return 0;

            if (block1 == null)
            {
                ReadBlock(block1, offset);
            }

            return ReadRecordFromBlock(buffer, offset, bufferSize);
        }

        // The names the solver's result readers (064's SolverK2Files) use for the same calls.
        public bool Open(string fileName, bool write)
        {
            return OpenFile(fileName, write);
        }

        public void Close()
        {
            CloseFile();
        }

        public bool WriteBlock(Int64[] buffer, int offset, int bufferSize)
        {
            return Write(buffer, offset, bufferSize);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected int ReadRecordFromBlock(Int64[] buffer, int offset, int bufferSize)
        {
            int writenNumberOfBytes = 0;

            // The window is replaced when offset lies before it or at or beyond its last loaded
            // byte.
            if ((block1Pos > offset) || (offset >= block1Size + block1Pos))
            {
                if (notSavedData)
                {
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                }
                ReadBlock(block1, offset);
            }
            do
            {
                // An empty window means offset reached or passed the end of the file, so only the
                // bytes copied so far are returned.
                if (block1Size == 0) return writenNumberOfBytes;

                // Bytes left in the window from the current read position. Example: window at 0
                // holding 8000 bytes, offset 7992, 2 values (16 bytes) requested: 8 bytes are
                // left, so 1 value is copied from pole[999], then the window at byte 8000 is
                // loaded and its pole[0] fills buffer[1].
                Int32 posInBlock = (block1Pos + block1Size) - offset - writenNumberOfBytes;
                int step = 0;

                if (posInBlock + writenNumberOfBytes > bufferSize)
                {
                    step = bufferSize - writenNumberOfBytes;
                }
                else
                {
                    step = posInBlock;
                }

                // Byte positions become array indexes by integer division, so an offset that is
                // not a multiple of 8 is rounded down to a whole value.
                Array.Copy(block1.pole, (offset + writenNumberOfBytes - block1Pos) / TYPESIZE, buffer, writenNumberOfBytes / TYPESIZE, step / TYPESIZE);

                writenNumberOfBytes = writenNumberOfBytes + step;
                if (writenNumberOfBytes < bufferSize)
                {
                    if (notSavedData)
                    {
                        WriteBlock(block1, block1Pos);
                        notSavedData = false;
                    }
                    ReadBlock(block1, offset + writenNumberOfBytes);
                }
            } while ((writenNumberOfBytes != bufferSize) && (block1Size != 0));
            
            return writenNumberOfBytes;
        }

        protected int ReadBlock(Field block, int offset)
        {
            if (block == null) block = new Field();

            var ptr = new byte[size];

            // An offset equal to the length also gives block1Size 0, through the zero-byte read
            // below.
            if (offset > fs.Length)
            {
                block1Pos = offset;
                block1Size = 0;
                return block1Size;
            }
            fs.Seek(offset, SeekOrigin.Begin);
            // Near the end of the file this can be fewer than 8000 bytes; block1Size keeps the
            // real count, so bytes past it are never copied.
            block1Size = fs.Read(ptr, 0, size);
            block1Pos = offset;
            // The byte array is pinned so its address stays fixed while PtrToStructure copies from
            // it, and the handle is freed immediately after.
            var gch = System.Runtime.InteropServices.GCHandle.Alloc(ptr, System.Runtime.InteropServices.GCHandleType.Pinned);
            
            block1 = (Field)System.Runtime.InteropServices.Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(Field));
            gch.Free();

            return block1Size;
        }

        public bool Write(Int64[] buffer, int offset, int bufferSize)
        {
            // Here bufferSize is a count of values, each written as 8 bytes starting at the byte
            // offset.
            fsf.Seek(offset, SeekOrigin.Begin);
            for (Int32 i = 0; i < bufferSize; i++)
            {
                fsf.Write(buffer[i]);
            }
            fsf.Flush();
            // With block1Size at 0, the next range check in ReadRecordFromBlock always reloads the
            // window, so reads see the data just written.
            block1Size = 0;
            return true;
        }

        /// <summary>
        /// Unlike Write, offset and bufferSize here are in bytes, and the data is copied into the
        /// cached window, moving window by window when it crosses the 8000-byte boundary.
        /// </summary>
        private bool WriteRecordIntoBlock(Int64[] buffer, int offset, int bufferSize)
        {
            int writenNumberOfBytes = 0;

            if (block1 == null)
            {
                block1 = new Field();
                block1Pos = 0;
                block1Size = size;
            }

            if ((block1Pos > offset) || (offset >= size + block1Pos))
            {
                if (notSavedData) 
                {
                    WriteBlock(block1, block1Pos);
                }
                // Past the end of the file there is nothing to read, so a blank, zero-filled
                // window is started at offset.
                if (offset > fs.Length)
                {
                    block1 = new Field();
                    block1Pos = offset;
                    block1Size = size;
                }
                else
                {
                    ReadBlock(block1, offset);
                    // The whole window counts as writable even when the file held fewer bytes at
                    // that position.
                    block1Size = size;
                }
            }
            do
            {
                Int32 posInBlock = block1Pos + size - offset - writenNumberOfBytes;
                Int32 step = 0;

                if (posInBlock + writenNumberOfBytes < bufferSize)
                {
                    step = posInBlock;
                }
                else
                {
                    step = bufferSize - writenNumberOfBytes;
                }

                Array.Copy(buffer, writenNumberOfBytes / TYPESIZE, block1.pole, (offset + writenNumberOfBytes - block1Pos) / TYPESIZE, step / TYPESIZE);
                notSavedData = true;
                writenNumberOfBytes = writenNumberOfBytes + step;
                if (writenNumberOfBytes < bufferSize)
                {
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                    ReadBlock(block1, offset + writenNumberOfBytes);
                    block1Size = size;
                }
            } while (writenNumberOfBytes != bufferSize);

            return true;
        }

        protected int WriteBlock(Field block, int offset)
        {
            return 0;
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    if (fsf != null)
                    {
                        fsf.Dispose();
                        fsf = null;
                    }
                    if (fs!=null)
                    { 
                        fs.Dispose();
                        fs = null;
                    }
                }
                disposed = true;
            }
        }

    }
}

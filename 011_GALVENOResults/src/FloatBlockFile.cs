/*
 * Gives random access to a binary file of 4-byte floats addressed by byte offset, caching one
 * window of up to 12000 bytes (3000 floats) read from the requested offset. OpenFile must come
 * first: in write mode it holds a BinaryWriter plus a separate read stream on the same file, in
 * read mode only the read stream. Read turns a float count into bytes and hands off to
 * ReadRecordFromBlock, which reloads the window through ReadBlock whenever the offset leaves it
 * and keeps refilling until the request is met or the file ends. Write goes straight to disk and
 * empties the window so later reads see the new data. Most remaining public methods forward to
 * OpenFile, CloseFile or Read under other names.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GALVENO.Results {

	public class FloatBlockFile : IDisposable {

		private bool disposed = false;
		/// <summary>
		/// Set when the cached window holds changes not yet passed to WriteBlock; the read path
		/// checks it before replacing the window.
		/// </summary>
		private bool notSavedData = false;

		/// <summary>
		/// Marshalled with no padding, so size comes to 3000 × 4 = 12000 bytes, the most one
		/// ReadBlock call fetches.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public class Field {
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
			public float[] pole = new float[3000];
		}

		protected Field block1;
		/// <summary>
		/// Byte offset in the file where the cached window starts; windows start wherever a read
		/// asked, not on multiples of size.
		/// </summary>
		protected Int32 block1Pos;
		/// <summary>
		/// Number of valid bytes in the window: less than size near the end of the file and 0 past
		/// it, which ends the read loop.
		/// </summary>
		protected Int32 block1Size;
		protected FileStream fs;
		private BinaryWriter fsf;

		protected const Int32 TYPESIZE = 4;
		public Int32 size = Marshal.SizeOf(typeof(Field));

		public Int64 Length {
			get { return fs == null ? 0 : fs.Length; }
		}

		public Int64 LengthFsForWrite {
			get { return fsf == null ? 0 : fsf.BaseStream.Length; }
		}

		/// <summary>
		/// Returns true on every path that returns, so open errors reach the caller as exceptions;
		/// both write-mode streams use FileShare.ReadWrite so the read stream can open while the
		/// writer holds the file.
		/// </summary>
		public bool OpenFile(string fileName, bool write) {
			if (write) {
				if (File.Exists(fileName)) {
					fsf = new BinaryWriter(File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite));
					fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					return true;
				}
				// CreateNew throws if the file exists by now.
				fsf = new BinaryWriter(File.Open(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite));
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				return true;
			}
			fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			return true;
		}

		public void CloseFile() {
			if (fsf != null) {
				fsf.Close(); fsf = null;
			}

			if (fs != null) {
				fs.Close(); fs = null;
			}
		}

		/// <summary>
		/// bufferSize arrives as a float count and is scaled to bytes, while offset stays a byte
		/// offset; the result is the number of bytes copied, which falls short of the request only
		/// when the file ends.
		/// </summary>
		public Int32 Read(float[] buffer, Int32 offset, Int32 bufferSize) {
			bufferSize *= TYPESIZE;
			if (buffer == null) return 0;
			if (block1 == null) ReadBlock(block1, offset);
			return ReadRecordFromBlock(buffer, offset, bufferSize);
		}

		// The names the solver's result readers (064's SolverK2Files) use for the same calls.
		public bool Open(string fileName, bool write) {
			return OpenFile(fileName, write);
		}

		public bool OpenReader(string fileName, bool write) {
			return OpenFile(fileName, write);
		}

		public void Close() {
			CloseFile();
		}

		public void CloseReader() {
			CloseFile();
		}

		public FloatBlockFile() {
		}

		/// <summary>
		/// Opens the file at once (the DRD 1D element reader creates its results file this way).
		/// </summary>
		public FloatBlockFile(string fileName, bool write) {
			OpenFile(fileName, write);
		}

		/// <summary>
		/// Reads as <see cref="Read"/> does: dim values from the byte offset (the name the DRD
		/// element readers call it by).
		/// </summary>
		public Int32 GetData(float[] buffer, Int32 offset, Int32 dim) {
			return Read(buffer, offset, dim);
		}

		public Int32 ReadRecordTo(float[] buffer, Int32 offset, Int32 bufferSize) {
			return Read(buffer, offset, bufferSize);
		}

		public Int32 ReadBlock(float[] buffer, Int32 offset, Int32 bufferSize) {
			return Read(buffer, offset, bufferSize);
		}

		/// <summary>
		/// No pool of files is kept: every call hands out a new one.
		/// </summary>
		public static FloatBlockFile FromPoolOrNew() {
			return new FloatBlockFile();
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		protected Int32 ReadRecordFromBlock(float[] buffer, Int32 offset, Int32 bufferSize) {

			Int32 reald = 0;

			// Reload when the offset lies outside [block1Pos, block1Pos + block1Size); after Write
			// sets block1Size to 0 this holds for any offset, forcing a fresh read from disk.
			if (block1Pos > offset || offset >= (block1Size + block1Pos)) {
				if (notSavedData) {
					WriteBlock(block1, block1Pos);
					notSavedData = false;
				}
				ReadBlock(block1, offset);
			}
			do {
				if (block1Size == 0)
					return reald;

				// Bytes left in the window past the current position. Example: window at 0 holding
				// 12000 bytes, request of 10 floats (40 bytes) at 11992: canRead is 8, so 2 floats
				// are copied, the window reloads at 12000, and the next pass copies the other 32
				// bytes.
				Int32 canRead = (block1Pos + block1Size) - offset - reald;

				Int32 size = 0;
				if (canRead + reald > bufferSize)
					size = bufferSize - reald;
				else
					size = canRead;

				// Byte positions are divided by TYPESIZE to index the float arrays.
				Array.Copy(block1.pole, (offset + reald - block1Pos) / TYPESIZE, buffer, reald / TYPESIZE, size / TYPESIZE);
				reald += size;

				if (reald < bufferSize) {
					if (notSavedData) {
						WriteBlock(block1, block1Pos);
						notSavedData = false;
					}
					ReadBlock(block1, offset + reald);
				}
			} while (reald != bufferSize && block1Size != 0);
			return reald;
		}

		protected Int32 ReadBlock(Field block, Int32 offset) {
			Int32 result;

			if (block == null) block = new Field();
			Byte[] buff = new Byte[size];
			// Past the end of the file the window becomes empty at the requested offset, so
			// callers get 0 bytes and stop.
			if (offset > fs.Length) {
				block1Pos = offset;
				block1Size = 0;
				return block1Size;
			}
			fs.Seek(offset, SeekOrigin.Begin);
			// Near the end of the file fewer than size bytes may come back; block1Size records the
			// real count.
			result = fs.Read(buff, 0, size);
			block1Size = result;
			block1Pos = offset;
			// The raw bytes are pinned and marshalled into a new Field, which replaces block1
			// whatever block was passed in.
			GCHandle handle1 = GCHandle.Alloc(buff, GCHandleType.Pinned);
			block1 = (Field)Marshal.PtrToStructure(handle1.AddrOfPinnedObject(), typeof(Field));
			handle1.Free();
			return block1Size;
		}

		/// <summary>
		/// Unlike Read, bufferSize here counts floats; each is written as 4 bytes from the byte
		/// offset, the flush makes them visible to the separate read stream, and zeroing block1Size
		/// invalidates the cached window.
		/// </summary>
		public bool Write(float[] buffer, Int32 offset, Int32 bufferSize) {
			fsf.Seek(offset, SeekOrigin.Begin);
			for (Int32 i = 0; i < bufferSize; i++) {
				fsf.Write(buffer[i]);
			}
			fsf.Flush();
			block1Size = 0;
			return true;
		}

		/// <summary>
		/// Copies the record into the cached window instead of the file and marks it unsaved; when
		/// the record crosses the window end it calls WriteBlock and loads the next window from the
		/// offset just past the copied part.
		/// </summary>
		private bool WriteRecordIntoBlock(float[] buffer, Int32 offset, Int32 bufferSize) {

			Int32 wrote = 0;

			if (block1 == null) {
				block1 = new Field();
				block1Pos = 0;
				block1Size = size;
			}

			if (block1Pos > offset || offset >= (size + block1Pos)) {
				if (notSavedData)
					WriteBlock(block1, block1Pos);

				if (offset > fs.Length) {
					block1 = new Field();
					block1Pos = offset;
					block1Size = size;
				}
				else {
					ReadBlock(block1, offset);
					block1Size = size;
				}
			}
			do {
				Int32 canWrite = (block1Pos + size) - offset - wrote;

				Int32 count;
				if (canWrite < bufferSize)
					count = canWrite;
				else
					count = bufferSize - wrote;

				Array.Copy(buffer, wrote / TYPESIZE, block1.pole, (offset + wrote - block1Pos) / TYPESIZE, count / TYPESIZE);
				notSavedData = true;
				wrote += count;

				if (wrote < bufferSize) {
					WriteBlock(block1, block1Pos);
					notSavedData = false;
					ReadBlock(block1, offset + wrote);
					block1Size = size;
				}
			} while (wrote != bufferSize);
			return true;
		}

		protected Int32 WriteBlock(Field block, Int32 offset) {
			return 0;
		}

		/// <summary>
		/// Releases the writer before the read stream; later calls do nothing because disposed
		/// stays true.
		/// </summary>
		private void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing && fsf != null) {
					fsf.Close(); fsf = null;
				}
				if (disposing && fs != null) {
					fs.Dispose(); fs = null;
				}
			}
			disposed = true;
		}
	}
}

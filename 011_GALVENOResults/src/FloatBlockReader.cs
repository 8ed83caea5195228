/*
 * Reads floats from a file by byte offset through one cached window of up to 12000 bytes (3000
 * floats) fetched from the requested offset. OpenFile must succeed first and returns false when
 * the file is missing. Read scales a float count to bytes, then ReadRecordFromBlock copies from
 * the window, calling ReadBlock to refetch whenever the request starts outside the window or runs
 * past its end, until the request is met or the file ends.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GALVENO.Results {

	///<summary>
	/// Class provides filestream blockwise reading
	///</summary>
	public class FloatBlockReader : IDisposable {

		private bool disposed;

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public class field {
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
			public float[] pole = new float[3000];
		}

		protected const Int32 TYPESIZE = 4;
		protected field m_Block1;
		protected Int32 m_Block1Pos;
		protected Int32 m_Block1Size;
		protected FileStream m_Fs;
		public Int32 m_Size = Marshal.SizeOf(typeof(field));

		///<summary>
		/// Open file for reading
		///</summary>
		public bool OpenFile(String fileName) {
			if (File.Exists(fileName)) {
				// FileShare.ReadWrite lets the file stay open here while another stream writes to
				// it.
				m_Fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				return true;
			}
			return false;
		}

		///<summary>
		/// Return size of the reading file
		///</summary>
		public Int64 Length {
			get { return m_Fs == null ? 0 : m_Fs.Length; }
		}

		///<summary>
		/// Read data from filestream
		///</summary>
		public Int32 Read(float[] buffer, Int32 offset, Int32 bufferSize) {
			// The result counts bytes copied, not floats; offset is in bytes while bufferSize
			// comes in as floats.
			bufferSize *= TYPESIZE;
			if (buffer == null) return 0;
			if (m_Block1 == null) ReadBlock(m_Block1, offset, m_Size);

			// reading record from block
			return ReadRecordFromBlock(buffer, offset, bufferSize);
		}

		protected Int32 ReadRecordFromBlock(float[] buffer, Int32 offset, Int32 bufferSize) {

			Int32 reald = 0;

			// Refetch when offset is outside [m_Block1Pos, m_Block1Pos + m_Block1Size).
			if (m_Block1Pos > offset || offset >= (m_Block1Size + m_Block1Pos))
				ReadBlock(m_Block1, offset, m_Size);

			do {
				if (m_Block1Size == 0)
					return reald;

				Int32 canRead = (m_Block1Pos + m_Block1Size) - offset - reald;
				Int32 size;
				if (canRead + reald > bufferSize)
					size = bufferSize - reald;
				else
					size = canRead;

				Array.Copy(m_Block1.pole, (offset + reald - m_Block1Pos) / TYPESIZE, buffer, reald / TYPESIZE, size / TYPESIZE);
				reald += size;

				if (reald < bufferSize) ReadBlock(m_Block1, offset + reald, m_Size);
			} while (reald != bufferSize && m_Block1Size != 0);

			return reald;
		}

		///<summary>
		/// Read file into block
		///</summary>
		protected Int32 ReadBlock(field block, Int32 offset, Int32 bufferSize) {
			//current block does not contain wanted data

			if (block == null)
				block = new field();
			Byte[] m_Read = new Byte[m_Size];
			// An offset past the end leaves an empty window, so ReadRecordFromBlock returns what
			// it has copied so far.
			if (offset > m_Fs.Length) {
				m_Block1Pos = offset;
				m_Block1Size = 0;
				return m_Block1Size;
			}
			m_Fs.Seek(offset, SeekOrigin.Begin);
			// A short read near the end of the file is recorded as the window's real size.
			m_Block1Size = m_Fs.Read(m_Read, 0, m_Size);
			m_Block1Pos = offset;
			GCHandle pinnedRead = GCHandle.Alloc(m_Read, GCHandleType.Pinned);
			m_Block1 = (field)Marshal.PtrToStructure(pinnedRead.AddrOfPinnedObject(), typeof(field));
			pinnedRead.Free();

			return m_Block1Size;
		}

		///<summary>
		/// Close filestream
		///</summary>
		public void CloseFile() {
			if (m_Fs != null) {
				m_Fs.Dispose(); m_Fs = null;
			}
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing && m_Fs != null) {
					m_Fs.Dispose(); m_Fs = null;
				}
			}
			disposed = true;
		}

		#endregion

	}
}

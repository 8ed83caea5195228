/*
 * Reads fixed-size binary blocks from a file opened read-only with shared read/write access.
 * OpenFile must be called first. Each Read seeks to a byte offset, reads up to size bytes into a
 * pinned buffer and marshals them into a new object of the given type, and CloseFile releases the
 * stream.
 */
namespace GALVENO.Results
{
	#region using

	using System;
	using System.Runtime.InteropServices;
	using System.IO;

	#endregion

	public class UnknownBlockReader
	{
		#region Variables

		protected const int TYPESIZE = 8;
        protected int m_Block1Pos;
		protected int m_Block1Size;
		protected FileStream m_Fs;

		#endregion

		#region Methods

		public void OpenFile(string fileName)
		{
            m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
   		}

        public int Read(ref object block, Type t, int size, int offset) {
            byte[] b1 = new byte[size];
            // An offset past the end of the file returns 0 and leaves block unchanged.
            if (offset > m_Fs.Length) {
			   m_Block1Pos = offset;
			   m_Block1Size = 0;
			   return m_Block1Size;
			}

			// Seek to block def
            m_Fs.Seek(offset, SeekOrigin.Begin);

			// Read block def
			m_Block1Size = m_Fs.Read(b1, 0, size);

			// Get data
			m_Block1Pos = offset;
            GCHandle gch1 = GCHandle.Alloc(b1, GCHandleType.Pinned);
            block = Marshal.PtrToStructure(gch1.AddrOfPinnedObject(), t);
			gch1.Free();

			return m_Block1Size;
		}

        public void CloseFile()
		{
			m_Fs.Close();
		}

		#endregion
	}
}

/*
 * Reads byte records from a binary file at absolute byte offsets, keeping the last 100-byte window
 * in memory so that small nearby reads don't each seek the file. BlockReader owns the FileStream
 * and the cached window, which is its start in the file and the number of bytes it holds.
 * BlockReaderGeneric<T> wraps a BlockReader, reads the marshalled size of T at an offset and turns
 * those bytes into a T. OpenFile must come before any read, and CloseFile after the last.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GALVENO.Results
{
  public class BlockReader
  {
    protected const int BLOCKSIZE = 100;
    protected byte[] m_Block1 = new byte[BLOCKSIZE];
    protected int m_Block1Pos;
    protected int m_Block1Size;
    protected FileStream m_Fs;
    /// <summary>
    /// A new reader of doubles with no file open yet (064's RFEM result files make theirs this way).
    /// </summary>
    public static DoubleBlockReader New()
    {
      return new DoubleBlockReader();
    }
    public void OpenFile(string fileName)
    {
      m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    }
    /// <summary>
    /// offset is a position in the file, not in buffer: data always lands at buffer index 0. The
    /// return value is the number of bytes copied.
    /// </summary>
    public int Read(byte[] buffer, int offset, int bufferSize)
    {
      if (buffer == null) return 0;
      // A request of BLOCKSIZE bytes or more skips the cache and goes straight into the caller's
      // buffer.
      if (bufferSize >= BLOCKSIZE) { m_Fs.Seek(offset, SeekOrigin.Begin); return m_Fs.Read(buffer, 0, bufferSize); }
      if (m_Block1 == null)
      {
        ReadBlock(m_Block1, offset, BLOCKSIZE);
      }
      return ReadRecordFromBlock(buffer, offset, bufferSize);
    }
    protected int ReadRecordFromBlock(byte[] buffer, int offset, int bufferSize)
    {
      // Reloads unless the whole range from offset to offset+bufferSize lies in the cached window.
      // The window fields start at zero, so the first call with a positive size always loads.
      // Example: window at 0 holding 100 bytes, offset 90, size 20: 100 - 90 = 10 < 20, so the
      // window is reread from 90.
      if (m_Block1Pos > offset || m_Block1Size - (offset - m_Block1Pos) < bufferSize)
      {
        //nemám všechno v jednom bloku
        ReadBlock(m_Block1, offset, BLOCKSIZE);
      }
      int count = bufferSize;
      // Near the end of the file the window holds fewer bytes, so the copy is capped at what it
      // holds.
      if (count > m_Block1Size) { count = m_Block1Size; }

      Array.Copy(m_Block1, offset - m_Block1Pos, buffer, 0, count);
      return count;
    }
    protected int ReadBlock(byte[] buffer, int offset, int bufferSize)
    {
      if (buffer == null) return 0;
      // An offset past the end leaves an empty window at that position, so the caller gets no
      // bytes.
      if (offset > m_Fs.Length)
      {
        m_Block1Pos = offset;
        m_Block1Size = 0;
        return m_Block1Size;
      }
      m_Fs.Seek(offset, SeekOrigin.Begin);
      m_Block1Size = m_Fs.Read(buffer, 0, BLOCKSIZE);
      m_Block1Pos = offset;
      return m_Block1Size;
    }
    public void CloseFile()
    {
      m_Fs.Close();
    }
  }

  public class BlockReaderGeneric<T>
  {
    public sealed class TSSize
    {
      public int m_Size;
      public TSSize()
      {
        m_Size = Marshal.SizeOf(typeof(T));
      }
      public int Size { get { return m_Size; } }
    }
    BlockReader m_File = new BlockReader();
    TSSize m_StructSize = new TSSize();

    public void OpenFile(string fileName)
    {
      m_File.OpenFile(fileName);
    }
    public void CloseFile()
    {
      m_File.CloseFile();
    }
    /// <summary>
    /// Reads Size bytes at offset and marshals them into a T. The read goes through the cache when
    /// Size is under 100. The return value is the struct size, not the count actually read.
    /// </summary>
    public int Read(ref T buffer, int offset)
    {
      byte[] pole = new byte[m_StructSize.Size];
      m_File.Read(pole, offset, m_StructSize.Size);
      var pinBuf = GCHandle.Alloc(pole, GCHandleType.Pinned); // pin the managed buffer in-place
      buffer = (T)Marshal.PtrToStructure(pinBuf.AddrOfPinnedObject(), typeof(T));
      pinBuf.Free();
      return m_StructSize.Size;
    }
  }
}

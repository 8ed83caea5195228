/*
 * Reads arrays of 32-bit integers from a binary file at byte offsets, through a cached window of
 * 1000 ints (4000 bytes). Read turns the requested int count into bytes. ReadRecordFromBlock
 * copies from the window and loads the following window whenever a request runs past it, stopping
 * when the request is filled or the file ends. ReadBlock seeks, reads raw bytes and marshals them
 * into field. OpenFile must come before any read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GALVENO.Results
{
  public class Int32BlockReader
  {
    protected const int TYPESIZE = 4;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class field
    {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
      public int[] pole = new int[1000];
    }

    /// <summary>
    /// Byte size of one window: 1000 ints of 4 bytes = 4000.
    /// </summary>
    public int m_Size = Marshal.SizeOf(typeof(field));
    protected field m_Block1;
    protected int m_Block1Pos;
    protected int m_Block1Size;
    protected FileStream m_Fs;
    /// <summary>
    /// A new reader with no file open yet (064's RFEM result files make theirs this way).
    /// </summary>
    public static Int32BlockReader New()
    {
      return new Int32BlockReader();
    }
    public void OpenFile(string fileName)
    {
      m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    }
    /// <summary>
    /// Reads the integers into the buffer (<see cref="Read"/>), under the name 064's RFEM result files use.
    /// </summary>
    public int functionInt32ReadBlock(int[] buffer, int offset, int bufferSize)
    {
      return Read(buffer, offset, bufferSize);
    }
    /// <summary>
    /// bufferSize counts ints, but the return value counts bytes: 5 ints read in full return 20.
    /// </summary>
    public int Read(int[] buffer, int offset, int bufferSize)
    {
      bufferSize *= TYPESIZE;
      if (buffer == null) return 0;
      if (m_Block1 == null)
      {
        ReadBlock(m_Block1, offset, m_Size);
      }
      return ReadRecordFromBlock(buffer, offset, bufferSize);
    }
    protected int ReadRecordFromBlock(int[] buffer, int offset, int bufferSize)
    {
      int result = 0;
      if (m_Block1Pos > offset || offset >= m_Block1Size + m_Block1Pos)
      {
        ReadBlock(m_Block1, offset, m_Size);
      }

      // Example: window at 0 holding 4000 bytes, offset 3992, 5 ints (20 bytes). Only 8 bytes
      // remain, so 2 ints come from index 998, and the window reloads at 4000. The other 3 ints
      // then come from index 0 into buffer[2].
      do
      {
        if (m_Block1Size == 0) { return result; }
        int BytesToRead = (m_Block1Pos + m_Block1Size) - offset - result;
        int count = 0;
        if (BytesToRead + result > bufferSize) { count = bufferSize - result; }
        else { count = BytesToRead; }
        // Indices divide byte distances by 4 with truncation, so an offset that is not a whole
        // number of ints past the window start lands on the preceding int.
        Array.Copy(m_Block1.pole, (offset + result - m_Block1Pos) / TYPESIZE, buffer, result / TYPESIZE, count / TYPESIZE);
        result += count;
        if (result < bufferSize) {
          ReadBlock(m_Block1, offset + result, m_Size);
        }
      } while (result != bufferSize && m_Block1Size != 0);
      return result;
    }
    protected int ReadBlock(field block, int offset, int bufferSize)
    {
      if (block == null) block = new field();
      byte[] pole = new byte[m_Size];
      // Past the end of the file the window is left empty, which ends the copy loop with a partial
      // result.
      if (offset > m_Fs.Length)
      {
        m_Block1Pos = offset;
        m_Block1Size = 0;
        return m_Block1Size;
      }
      m_Fs.Seek(offset, SeekOrigin.Begin);
      m_Block1Size = m_Fs.Read(pole, 0, m_Size);
      m_Block1Pos = offset;

      //convert bytes to field
      var pinBuf = GCHandle.Alloc(pole, GCHandleType.Pinned); // pin the managed buffer in-place
      m_Block1 = (field)Marshal.PtrToStructure(pinBuf.AddrOfPinnedObject(), typeof(field));
      pinBuf.Free();
      return m_Block1Size;
    }
    public void CloseFile()
    {
      m_Fs.Close();
    }
  }
}

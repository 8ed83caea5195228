/*
 * Reads arrays of doubles from a binary file at byte offsets, through a cached window of 3000
 * doubles (24000 bytes). Read turns the requested double count into bytes. ReadRecordFromBlock
 * copies from the window and keeps loading the next window until the request is filled or the file
 * ends. ReadBlock seeks, reads raw bytes and marshals them into field. OpenFile must return true
 * before any read.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GALVENO.Results
{
  public class DoubleBlockReader
  {
    /// <summary>
    /// Byte size of one window: 8 * 375 doubles of 8 bytes each = 24000.
    /// </summary>
    public int m_Size = Marshal.SizeOf(typeof(field));
    protected const int TYPESIZE = 8;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class field
    {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 * 375)]
      public double[] pole = new double[8 * 375];
    }
    protected field m_Block1;
    protected int m_Block1Pos;
    protected int m_Block1Size;
    protected FileStream m_Fs;
    public bool OpenFile(string fileName)
    {
      if (File.Exists(fileName))
      {
        m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Reads the doubles into the buffer (<see cref="Read"/>), under the name 064's RFEM result files use.
    /// </summary>
    public int functionDoubleReadBlock(double[] buffer, int offset, int bufferSize)
    {
      return Read(buffer, offset, bufferSize);
    }
    /// <summary>
    /// bufferSize counts doubles, but the return value counts bytes: asking for 10 doubles returns
    /// 80 when all are available.
    /// </summary>
    public int Read(double[] buffer, int offset, int bufferSize)
    {
      bufferSize *= TYPESIZE;
      if (buffer == null) return 0;
      if (m_Block1 == null)
      {
        ReadBlock(m_Block1, offset, m_Size);
      }
      int bytesRead = ReadRecordFromBlock(buffer, offset, bufferSize);
      return bytesRead;
    }
    protected int ReadRecordFromBlock(double[] buffer, int offset, int bufferSize)
    {
      int result = 0;
      if (m_Block1Pos > offset || offset >= m_Block1Size + m_Block1Pos)
      {
        ReadBlock(m_Block1, offset, m_Size);
      }

      // Example: window at 0 holding 24000 bytes, offset 23960, 10 doubles (80 bytes). The first
      // pass finds 40 bytes left, so 5 doubles go from index 2995 to buffer[0], and the window
      // reloads at 24000. The second pass copies the other 5 from index 0 to buffer[5], and result
      // reaches 80.
      do
      {
        // An empty window means the offset is at or past the end of the file, so only what was
        // copied so far is returned.
        if (m_Block1Size == 0) { return result; }
        int BytesToRead = (m_Block1Pos + m_Block1Size) - offset - result;
        int count = 0;
        if (BytesToRead + result > bufferSize) { count = bufferSize - result; }
        else { count = BytesToRead; }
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
      if (offset > m_Fs.Length)
      {
        m_Block1Pos = offset;
        m_Block1Size = 0;
        return m_Block1Size;
      }
      m_Fs.Seek(offset, SeekOrigin.Begin);
      // A short read at the end of the file leaves the rest of pole zero. m_Block1Size records
      // only the bytes actually read, which bounds the copies.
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

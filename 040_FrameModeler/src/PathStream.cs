/*
 * Loads a byte table from an embedded resource once, then serves strings from it by offset:
 * InsertBitmap reads a length prefix and decodes the bytes after it as interned UTF-16.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace FrameModeler
{
  internal class PathStream
  {
    internal static readonly byte[] outputLength;
    static PathStream()
    {
      if (PathStream.outputLength == null)
      {
        // The resource name is kept Base64-encoded and is decoded as UTF-8 before the manifest
        // lookup.
        String insertionOffset = "RnJhbWVNb2RlbGVyJA==";
        Byte[] insertBitmap = System.Convert.FromBase64String(insertionOffset);
        insertionOffset = System.Text.Encoding.UTF8.GetString(insertBitmap, 0, insertBitmap.Length);
        Stream writeName = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(insertionOffset);
        PathStream.outputLength = ContextInvoker.SaveProject((long)0x00000061, writeName);
      }
    }
    internal static String InsertBitmap(int outputLength)
    {
      int @bytes = 0;
      // A clear high bit means a one-byte length; top bits 10 mean two bytes and 11 mean four,
      // with the flag bits masked off, so 0x81 0x04 gives 260.
      if ((PathStream.outputLength[outputLength] & 0x80) == 0)
      {
        @bytes = PathStream.outputLength[outputLength];
        outputLength++;
      }
      else
      {
        if ((PathStream.outputLength[outputLength] & 0x40) == 0)
        {
          @bytes = (PathStream.outputLength[outputLength] & ~0x80) << 8;
          @bytes |= (PathStream.outputLength[outputLength + 1]);
          outputLength += 2;
        }
        else
        {
          @bytes = (PathStream.outputLength[outputLength] & ~0xC0) << 24;
          @bytes |= (PathStream.outputLength[outputLength + 1]) << 16;
          @bytes |= (PathStream.outputLength[outputLength + 2]) << 8;
          @bytes |= (PathStream.outputLength[outputLength + 3]);
          outputLength += 4;
        }
      }
      // A zero length returns an empty string without reading further.
      if (@bytes < 1)
      {
        return String.Empty;
      }
      // The length counts bytes, so 260 yields 130 characters starting right after the prefix.
      String xmin = System.Text.Encoding.Unicode.GetString(PathStream.outputLength, outputLength, @bytes);
      return String.Intern(xmin);
    }
  }
}

/*
 * Wraps a string in a MemoryStream, encoded with StreamWriter's default UTF-8 and rewound to
 * position 0; the writer is left open so the stream stays usable.
 */
using System.IO;

namespace GALVENO.ArchiveTools
{
    public static class StringExtension
    {
        public static Stream ToStream(this string str)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}

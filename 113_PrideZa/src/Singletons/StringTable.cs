/*
 * Loads one decoded byte blob from a manifest resource of the executing assembly, then reads
 * length-prefixed UTF-16 strings out of it by byte offset. The static constructor fills StringBlob
 * once before any ReadString call.
 */
namespace Singletons
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class StringTable
    {
        internal static readonly byte[] StringBlob;

        static StringTable()
        {
            if (StringBlob == null)
            {
                // The resource name is stored as a Base64 literal and turned back into text as
                // UTF-8 before the lookup.
                string resourceName = "SWRlYVN0YXRpQ2EuQW5hbHlzaXNNb2RlbENyZWF0b3JTdHJ1Y3R1cmUk";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringBlob = StreamDecoder.DecodeOrFallback(97L, stream);
            }
        }

        public StringTable()
        {
        }

        internal static string ReadString(int offset)
        {
            int length = 0;
            // A clear top bit gives a one-byte length of 0 to 127. Top bits 10 give 14 bits over
            // two bytes, so 0x81 0x2C yields 300. Top bits 11 give 30 bits over four bytes, and
            // -129 and -193 clear those marker bits.
            if ((StringBlob[offset] & 128) == 0)
            {
                length = StringBlob[offset];
                offset++;
            }
            else if ((StringBlob[offset] & 64) == 0)
            {
                length = (StringBlob[offset] & -129) << 8;
                length |= StringBlob[offset + 1];
                offset += 2;
            }
            else
            {
                length = (StringBlob[offset] & -193) << 24;
                length |= StringBlob[offset + 1] << 16;
                length |= StringBlob[offset + 2] << 8;
                length |= StringBlob[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                return string.Empty;
            }
            // The length counts bytes, so 10 bytes decode to five UTF-16 chars; interning makes
            // repeated reads of equal text share one instance.
            string text = Encoding.Unicode.GetString(StringBlob, offset, length);
            return string.Intern(text);
        }
    }
}

/*
 * Holds one byte buffer, decoded once in the static constructor from an embedded assembly
 * resource, and reads length-prefixed UTF-16 strings from it. GetString takes a byte offset into
 * that buffer, not an entry ordinal.
 */
using System;
using System.Reflection;

namespace Holders
{
    internal class StringTable
    {
        internal static readonly byte[] resourceData;

        static StringTable()
        {
            if (resourceData == null)
            {
                // decodes resource name
                var resourceName = "SWRlYVNsYWIk";
                var nameBytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                
                // using resource name, load it into stream
                var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // An exception thrown here fails the type initializer, and every later use of
                // StringTable then throws TypeInitializationException.
                resourceData = ResourceDecoder.Decode(97L, resourceStream);
            }
        }

        internal static string GetString(int index)
        {
            int length = 0;
            // The prefix gives a byte count: top bit clear means one byte (0–127); bits 10 mean 14
            // bits over two bytes, e.g. 0x81 0x02 gives 258 bytes, which is 129 chars; bits 11
            // mean 30 bits over four bytes.
            if ((resourceData[index] & 128) == 0)
            {
                length = resourceData[index];
                index += 1;
            }
            else if ((resourceData[index] & 64) == 0)
            {
                length = ((resourceData[index] & (~128)) << 8);
                length |= (resourceData[index + 1]);
                index += 2;
            }
            else
            {
                length = ((resourceData[index] & (~192)) << 24);
                length |= (resourceData[index + 1] << 16);
                length |= (resourceData[index + 2] << 8);
                length |= (resourceData[index + 3]);
                index += 4;
            }
            if (length < 1)
            {
                return String.Empty;
            }
            var result = System.Text.Encoding.Unicode.GetString(resourceData, index, length);
            // Interning makes repeated lookups of one offset return the same string instance.
            return String.Intern(result);
        }
    }
}

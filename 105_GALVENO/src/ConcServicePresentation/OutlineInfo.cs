using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Holds the decoded string table, loaded once from a manifest resource when the class is first
    /// used.
    /// </summary>
    internal class OutlineInfo
    {
        internal static readonly byte[] cancelCollection;

        static OutlineInfo() {
            if (cancelCollection == null) {
                // The resource name is stored in Base64 and converted to UTF-8 text before the
                // lookup.
                String resourceName = "Q0kuQ29uY1NlcnZpY2VQcmVzZW50YXRpb24k";
                var buffer = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                cancelCollection = BuilderResolver.ConnectQueue(97L, manifestResourceStream);
            }
        }


        /// <summary>
        /// Each entry has a big-endian length prefix followed by UTF-16LE text. The prefix is 1
        /// byte if the top bit is clear (up to 127), 2 bytes if the top bits are 10 (up to 0x3FFF),
        /// otherwise 4 bytes with the top two bits masked. The length is in bytes, not characters.
        /// </summary>
        internal static string DisconnectReference(int offset) {
            int length = 0;
            if ((cancelCollection[offset] & 0x80) == 0) {
                length = cancelCollection[offset];
                offset++;
            } else if ((cancelCollection[offset] & 0x40) == 0) {
                // Example: prefix bytes 0x81 0x04 give length (0x01 << 8) | 0x04 = 260.
                length = (cancelCollection[offset] & ~0x80) << 8;
                length |= cancelCollection[offset + 1];
                offset += 2;
            } else {
                length = (cancelCollection[offset] & ~0xC0) << 0x18;
                length |= cancelCollection[offset + 1] << 0x10;
                length |= cancelCollection[offset + 2] << 8;
                length |= cancelCollection[offset + 3];
                offset += 4;
            }
            // A zero length gives an empty string without touching the text.
            if (length < 1) {
                return String.Empty;
            }
            string str = Encoding.Unicode.GetString(cancelCollection, offset, length);
            // Interned so that repeated lookups of the same offset share one instance.
            return String.Intern(str);
        }
    }
    internal static class OptionsScope
    {
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static string ShowFile() {
            return String.Empty;
        }
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal static int cpu() {
            return -1;
        }
    }
    internal static class IconAttribute
    {
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal static string ShowFile() {
            return String.Empty;
        }
    }
}

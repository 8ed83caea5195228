/*
 * Loads an embedded resource into a shared byte table once, then reads length-prefixed UTF-16
 * strings from it by offset. The static constructor runs ShowDisk over the resource stream, and
 * TestPlugin decodes a one-, two- or four-byte length prefix before returning an interned string.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.IO;

namespace CssModeler {
    internal class GroupToken {
        internal static readonly byte[] stringData;

        static GroupToken() {
            if (stringData == null) {
                // The Base64 text decodes to the manifest resource name opened below.
                string s = "Q3NzTW9kZWxlciQ=";
                byte[] b = Convert.FromBase64String(s);
                s = Encoding.UTF8.GetString(b, 0, b.Length);
                Stream gcs = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                stringData = LineList.ShowDisk(97L, gcs);
            }
        }

        public GroupToken() {
        }

        internal static string TestPlugin(int offset) {
            int length = 0;
            // The top bits of the first byte pick the prefix size: high bit clear means a one-byte
            // length, bits 10 mean a 14-bit length over two bytes (0x81 0x00 gives 256), bits 11
            // mean a 30-bit length over four bytes.
            if ((GroupToken.stringData[offset] & 128) == 0) {
                length = GroupToken.stringData[offset];
                offset++;
            }
            else if ((GroupToken.stringData[offset] & 64) == 0) {
                length = (GroupToken.stringData[offset] & -129) << 8;
                length |= GroupToken.stringData[offset + 1];
                offset += 2;
            }
            else {
                length = (GroupToken.stringData[offset] & -193) << 24;
                length |= GroupToken.stringData[offset + 1] << 16;
                length |= GroupToken.stringData[offset + 2] << 8;
                length |= GroupToken.stringData[offset + 3];
                offset += 4;
            }
            if (length < 1) {
                return string.Empty;
            }
            // Length counts bytes, so 256 bytes yield 128 characters, and interning lets repeat
            // lookups share one instance.
            string text = Encoding.Unicode.GetString(GroupToken.stringData, offset, length);
            return string.Intern(text);
        }
    }
}

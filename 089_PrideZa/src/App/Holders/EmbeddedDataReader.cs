/*
 * Loads a byte blob from a manifest resource once, in the static constructor, and decodes it
 * through ResourceBlobReader. It then serves length-prefixed UTF-16 strings from that blob by byte
 * offset, interning each string it returns.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
namespace App.Holders {
	internal class EmbeddedDataReader {
		internal static readonly byte[] EmbeddedData;
		static EmbeddedDataReader() {
			if (EmbeddedData == null) {
				// The resource name is stored as Base64 and decoded to UTF-8 text before the
				// lookup.
				string resourceName = "SURFQVN0YXRpQ2Ek";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				EmbeddedData = ResourceBlobReader.ReadBytesSafe(97L, stream);
			}
		}
		internal static string ReadString(int offset) {
			int length = 0;
			// Prefix: if the top bit is clear, one byte gives the length (0x25 gives 37). Top bits
			// 10 mean two big-endian bytes with the top bit masked (0x81 0x02 gives 258). Top bits
			// 11 mean four bytes with the top two bits masked. The length counts bytes, not
			// characters.
			if ((EmbeddedData[offset] & 0x80) == 0) {
				length = EmbeddedData[offset];
				offset++;
			} else if ((EmbeddedData[offset] & 0x40) == 0) {
				length = (EmbeddedData[offset] & ~0x80) << 8;
				length = length | EmbeddedData[offset + 1];
				offset += 2;
			} else {
				length = (EmbeddedData[offset] & ~0xC0) << 24;
				length = length | EmbeddedData[offset + 1] << 16;
				length = length | EmbeddedData[offset + 2] << 8;
				length = length | EmbeddedData[offset + 3];
				offset += 4;
			}
			// A zero length returns empty without reading the string bytes.
			if (length < 1) {
				return string.Empty;
			}
			string text = System.Text.Encoding.Unicode.GetString(EmbeddedData, offset, length);
			return string.Intern(text);
		}
	}
}

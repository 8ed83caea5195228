using System;
using System.Reflection;
using System.Text;

namespace PrideZa.SMember
{
	/// <summary>
	/// Holds the decoded string table, loaded once from an embedded resource, and reads
	/// length-prefixed entries out of it.
	/// </summary>
	internal class Page
	{
		internal static readonly byte[] rootCategory;

		static Page()
		{
			// Guard against running the load a second time if the table is already set.
			if (Page.rootCategory != null) {
				return;
			}
			string s = "SWRlYVN0YXRpQ2EuU01lbWJlciQ=";
			byte[] array = Convert.FromBase64String(s);
			s = Encoding.UTF8.GetString(array, 0, array.Length);
			// The resource name is kept Base64-encoded and is decoded to UTF-8 before lookup.
			System.IO.Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
			Page.rootCategory = EditorQueue.UpdateDirectory(97L, manifestResourceStream);
		}

		/// <summary>
		/// Reads the entry at the given byte offset in the table; the offset points at its length
		/// prefix.
		/// </summary>
		internal static string UpdateDirectory(int rootCategory)
		{
			int count = 0;
			// The prefix takes 1, 2 or 4 bytes, depending on the top two bits of its first byte.
			if ((Page.rootCategory[rootCategory] & 128) != 0)
			{
				if ((Page.rootCategory[rootCategory] & 64) == 0)
				{
					// A first byte of 10xxxxxx gives a 14-bit length; for example, 0x81 0x02 gives
					// (0x01 << 8) | 0x02 = 258.
					count = ((Page.rootCategory[rootCategory] & -129) << 8);
					count |= Page.rootCategory[rootCategory + 1];
					rootCategory += 2;
				}
				else
				{
					// A first byte of 11xxxxxx gives a 30-bit length from four big-endian bytes.
					count = ((Page.rootCategory[rootCategory] & -193) << 24);
					count |= Page.rootCategory[rootCategory + 1] << 16;
					count |= Page.rootCategory[rootCategory + 2] << 8;
					count |= Page.rootCategory[rootCategory + 3];
					rootCategory += 4;
				}
			}
			else
			{
				// When the top bit is clear, the byte itself is the length, from 0 to 127.
				count = Page.rootCategory[rootCategory];
				rootCategory++;
			}
			// A zero length yields the empty string without reading any further.
			if (count < 1)
			{
				return string.Empty;
			}
			// The count is a byte count of UTF-16 text, so 258 bytes give 129 characters.
			string @string = Encoding.Unicode.GetString(Page.rootCategory, rootCategory, count);
			return string.Intern(@string);
		}
	}
}

using System;
using System.IO;

namespace DRDModeler.DataProviderService
{
	/// <summary>
	/// Holds a byte block read once from an embedded resource in the static constructor.
	/// Length-prefixed UTF-16 strings are read from it by offset.
	/// </summary>
	internal class PartitionContext
	{
		internal static readonly byte[] lineDisposed;

		static PartitionContext()
		{
			if (lineDisposed == null)
			{
				string name = "RFJETW9kZWxlci5EYXRhUHJvdmlkZXJTZXJ2aWNlJA==";
				byte[] bytes = Convert.FromBase64String(name);
				name = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
				lineDisposed = DeploymentStack.DetachMenu(97L, manifestResourceStream);
			}
		}

		public PartitionContext()
		{
		}

		/// <summary>
		/// offset is a byte position. The prefix has three forms. With the high bit clear it is one
		/// byte, 0-127. With bits 10 it is two bytes holding a 14-bit length. With bits 11 it is
		/// four bytes holding a 30-bit length. The length counts bytes, not characters, so 0x81
		/// 0x02 means 258 bytes, or 129 characters. Results are interned.
		/// </summary>
		internal static string GenerateStream(int offset)
		{
			int length = 0;
			if ((lineDisposed[offset] & 0x80) == 0)
			{
				length = lineDisposed[offset];
				offset++;
			}
			else if ((lineDisposed[offset] & 0x40) == 0)
			{
				length = (lineDisposed[offset] & ~0x80) << 8;
				length |= lineDisposed[offset + 1];
				offset += 2;
			}
			else
			{
				length = (lineDisposed[offset] & ~0xC0) << 24;
				length |= lineDisposed[offset + 1] << 16;
				length |= lineDisposed[offset + 2] << 8;
				length |= lineDisposed[offset + 3];
				offset += 4;
			}
			// A zero length returns an empty string without reading further.
			if (length < 1)
			{
				return string.Empty;
			}
			return string.Intern(System.Text.Encoding.Unicode.GetString(lineDisposed, offset, length));
		}
	}
}

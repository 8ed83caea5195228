/*
 * Hashes a string's UTF-8 bytes with SHA-1 and returns either the raw 20-byte digest or that
 * digest as lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
	internal class Sha1Hasher
	{
		private static string ByteArrayToString(byte[] ba)
		{
			StringBuilder hex = new StringBuilder(ba.Length * 2);
			// Each byte becomes two lowercase hex digits, so a 20-byte digest gives 40 characters.
			foreach (byte b in ba)
				hex.AppendFormat("{0:x2}", b);
			return hex.ToString();
		}

		internal static byte[] ComputeSha1(string ba)
		{
			using (SHA1Managed sha1 = new SHA1Managed())
			{
				return sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(ba));
			}

		}

		internal static string ComputeSha1Hex(string ba)
		{
			return ByteArrayToString(ComputeSha1(ba));
		}
    }
}

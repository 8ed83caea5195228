using System;
using System.Security.Cryptography;
using System.Text;

namespace GALVENO.PrestressUI
{
	class DatabaseInfo
	{
		private static byte[] entropy;

		public DatabaseInfo()
		{
		}

		internal static string Protect(string text)
		{
			if (text != null)
			{
				{
					// Decryption works only for the same Windows user and the same entropy.
					return Convert.ToBase64String(ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(text), entropy, DataProtectionScope.CurrentUser));
				}
			}
			return null;
		}

		internal static string Unprotect(string protectedText)
		{
			// Null, empty, malformed Base64 and data protected for another user all yield an empty
			// string.
			if (string.IsNullOrEmpty(protectedText))
			{
				return string.Empty;
			}

			try
			{
				var p = ProtectedData.Unprotect(Convert.FromBase64String(protectedText), entropy, DataProtectionScope.CurrentUser);
				return System.Text.Encoding.UTF8.GetString(p);
			}
			catch
			{
				return string.Empty;
			}


		}
	}
}

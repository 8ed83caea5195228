/*
 * Encrypts and decrypts strings with Windows DPAPI for the current user. Text is turned into
 * UTF-16 bytes for ProtectedData, and the ciphertext is carried as Base64 text; Unprotect reverses
 * Protect.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
namespace App.Holders {
	internal class DataProtector {
		private static byte[] entropy;
		public DataProtector() {
		}
		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		static internal string Protect(string plainText) {
			if (plainText != null) {
				// Only the same Windows user account can unprotect the result, and the same
				// entropy field value must be used in both directions.
				return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(plainText), entropy, DataProtectionScope.CurrentUser));
			}
			return null;
		}
		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		static internal string Unprotect(string protectedText) {
			// Null or empty input, and any failure in Base64 decoding or in DPAPI, all return an
			// empty string, so callers cannot tell a bad value from an empty one.
			if (string.IsNullOrEmpty(protectedText)) {
				return string.Empty;
			}
			try {
				byte[] plainBytes = ProtectedData.Unprotect(Convert.FromBase64String(protectedText), entropy, DataProtectionScope.CurrentUser);
				return Encoding.Unicode.GetString(plainBytes);
			} catch {
				return string.Empty;
			}
		}
	}
}

/*
 * Checks a file's signature by building the trust structures and calling WinVerifyTrust from
 * wintrust.dll with no UI window, returning its status directly. The action GUID is read from the
 * embedded string table. Both structures are disposed in finally, whether or not the call throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
namespace App.Holders {
	internal sealed class WinTrustVerifier {
		private const string GenericVerifyActionId = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
		[DllImport("wintrust.dll", CharSet=CharSet.Unicode, ExactSpelling=true, EntryPoint="WinVerifyTrust")]
		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		private static extern TrustStatus WinVerifyTrust([System.Runtime.InteropServices.In()] IntPtr windowHandle, [System.Runtime.InteropServices.In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid actionId, [System.Runtime.InteropServices.In()] WinTrustData trustData);
		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		private WinTrustVerifier() {
		}
		/// <summary>
		/// A window handle of -1 tells WinVerifyTrust that no interactive user is present, so it
		/// shows no UI.
		/// </summary>
		private static readonly IntPtr InvalidWindowHandle = new System.IntPtr(-1);
		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		static internal TrustStatus VerifyFile(string filePath) {
			WinTrustFileInfo fileInfo = null;
			WinTrustData trustData = null;
			Guid actionId;
			try {
				fileInfo = new WinTrustFileInfo(filePath);
				trustData = new WinTrustData(fileInfo);
				// The GUID text comes from the string blob at offset 46. A malformed string makes
				// the Guid constructor throw, and the cleanup below still runs.
				actionId = new Guid(EmbeddedDataReader.ReadString(46));
				return WinVerifyTrust(InvalidWindowHandle, actionId, trustData);
			} finally {
				if (fileInfo != null) {
					fileInfo.Dispose();
					fileInfo = null;
				}
				// trustData holds the unmanaged copy of fileInfo, which its Dispose frees.
				if (trustData != null) {
					trustData.Dispose();
					trustData = null;
				}
			}
		}
	}
}

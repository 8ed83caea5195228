using System;
using System.Runtime.InteropServices;

namespace SyneLin.LTools
{
	/// <summary>
	/// The file whose embedded signature WinVerifyTrust checks (WINTRUST_FILE_INFO).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal sealed class DigitalSignatureVerificationFileInfo : IDisposable
	{
		private uint cbStruct = (uint)Marshal.SizeOf(typeof(DigitalSignatureVerificationFileInfo));

		[MarshalAs(UnmanagedType.LPTStr)]
		private string pcwszFilePath;

		private IntPtr hFile = IntPtr.Zero;

		private IntPtr pgKnownSubject = IntPtr.Zero;

		internal DigitalSignatureVerificationFileInfo(string filePath)
		{
			pcwszFilePath = filePath;
		}

		/// <summary>
		/// Holds nothing unmanaged: the path is copied when the structure is marshalled.
		/// </summary>
		public void Dispose()
		{
		}
	}
}

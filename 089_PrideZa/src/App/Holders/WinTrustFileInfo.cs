using System;
using System.Runtime.InteropServices;

namespace App.Holders
{
	/// <summary>
	/// WinVerifyTrust's WINTRUST_FILE_INFO: the file whose signature is verified. The field order is the
	/// native structure's.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal class WinTrustFileInfo
	{
		private uint structSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
		private IntPtr filePath;
		private IntPtr fileHandle = IntPtr.Zero;
		private IntPtr knownSubject = IntPtr.Zero;

		public WinTrustFileInfo(string path)
		{
			this.filePath = Marshal.StringToCoTaskMemAuto(path);
		}

		/// <summary>
		/// Frees the copy of the path; safe to call twice.
		/// </summary>
		public void Dispose()
		{
			if (this.filePath != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(this.filePath);
				this.filePath = IntPtr.Zero;
			}
		}
	}
}

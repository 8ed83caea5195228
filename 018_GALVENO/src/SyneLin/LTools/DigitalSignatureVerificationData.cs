using System;
using System.Runtime.InteropServices;

namespace SyneLin.LTools
{
	/// <summary>
	/// What WinVerifyTrust checks (WINTRUST_DATA): one file's embedded signature, with no UI and
	/// no revocation check. Dispose frees the copy of the file information handed to it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal sealed class DigitalSignatureVerificationData : IDisposable
	{
		private uint cbStruct = (uint)Marshal.SizeOf(typeof(DigitalSignatureVerificationData));
		private IntPtr pPolicyCallbackData = IntPtr.Zero;
		private IntPtr pSIPClientData = IntPtr.Zero;
		private DigitalSignatureVerificationUIChoice dwUIChoice = DigitalSignatureVerificationUIChoice.None;
		private DigitalSignatureVerificationRevocationChecks fdwRevocationChecks = DigitalSignatureVerificationRevocationChecks.None;
		private DigitalSignatureVerificationChoice dwUnionChoice = DigitalSignatureVerificationChoice.File;
		private IntPtr pFile;
		private DigitalSignatureVerificationStateAction dwStateAction = DigitalSignatureVerificationStateAction.Ignore;
		private IntPtr hWVTStateData = IntPtr.Zero;
		private IntPtr pwszURLReference = IntPtr.Zero;
		private DigitalSignatureVerificationProvFlags dwProvFlags = DigitalSignatureVerificationProvFlags.DisableMD2andMD4;
		private DigitalSignatureVerificationUIContext dwUIContext = DigitalSignatureVerificationUIContext.Execute;

		internal DigitalSignatureVerificationData(DigitalSignatureVerificationFileInfo fileInfo)
		{
			pFile = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(DigitalSignatureVerificationFileInfo)));
			Marshal.StructureToPtr(fileInfo, pFile, false);
		}

		public void Dispose()
		{
			if (pFile != IntPtr.Zero)
			{
				Marshal.DestroyStructure(pFile, typeof(DigitalSignatureVerificationFileInfo));
				Marshal.FreeCoTaskMem(pFile);
				pFile = IntPtr.Zero;
			}
		}
	}
}

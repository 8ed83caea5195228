/*
 * Managed mirror of the WINTRUST_DATA structure passed to WinVerifyTrust, laid out sequentially
 * with Unicode strings, so field order must match the native layout. The constructor copies a
 * WinTrustFileInfo into unmanaged memory and keeps the pointer. Dispose frees that memory and must
 * run after the verification call returns.
 */
using System;
using System.Runtime.InteropServices;
using CacheAction = PlugIn.ConcreteService.TrustStateAction;
using ChainMode = PlugIn.ConcreteService.TrustRevocationChecks;
using TrustProviderFlags = PlugIn.ConcreteService.TrustProviderFlags;
using TrustUiChoice = PlugIn.ConcreteService.TrustUiChoice;
namespace App.Holders {
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal class WinTrustData {
		/// <summary>
		/// Holds the marshaled size of this class, which the native API reads as the structure
		/// size.
		/// </summary>
		private uint structSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(WinTrustData));
		private System.IntPtr policyCallbackData = System.IntPtr.Zero;
		private System.IntPtr sipClientData = System.IntPtr.Zero;
		private TrustUiChoice uiChoice = TrustUiChoice.None;
		private ChainMode revocationChecks;
		private TrustSubjectKind unionChoice = TrustSubjectKind.File;
		private System.IntPtr fileInfoPtr;
		private CacheAction stateAction;
		private IntPtr stateData = System.IntPtr.Zero;
		private string urlReference;
		private TrustProviderFlags providerFlags = TrustProviderFlags.RevocationCheckChainExcludeRoot;
		private TrustActionKind uiContext;
		public WinTrustData(WinTrustFileInfo _fileInfo) {
			// MD2 and MD4 hashes are refused on Windows versions above 6.1, and on 6.1 when any
			// service pack is installed.
			if (Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1) || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 && !string.IsNullOrEmpty(Environment.OSVersion.ServicePack))) {
				providerFlags |= TrustProviderFlags.DisableMD2andMD4;
			}
			WinTrustFileInfo fileInfo = _fileInfo;
			// This object owns the unmanaged block until Dispose. StructureToPtr copies the
			// structure, so later changes to fileInfo do not reach native code.
			fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
			System.Runtime.InteropServices.Marshal.StructureToPtr<WinTrustFileInfo>(fileInfo, fileInfoPtr, false);
		}
		public void Dispose() {
			// Zeroing the pointer makes a second Dispose call do nothing.
			if (fileInfoPtr != System.IntPtr.Zero) {
				Marshal.FreeHGlobal(fileInfoPtr);
				fileInfoPtr = System.IntPtr.Zero;
			}
		}
	}
}

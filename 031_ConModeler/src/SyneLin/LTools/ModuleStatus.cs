using System.Runtime.InteropServices;

namespace SyneLin.LTools
{
	/// <summary>
	/// The sign-in state of the licence module in this process, as IdeaVerifyRunning.TryToSignOut
	/// reads it: whether the user signed in through the licence library and asked to stay signed
	/// in, and the licence code that signing out hands back to the library.
	/// </summary>
	internal class ModuleStatus
	{
		private readonly string licenseCode;
		private readonly bool keepMeSigned;
		private bool signedIn;

		internal ModuleStatus(string licenseCode, bool signedIn, bool keepMeSigned)
		{
			this.licenseCode = licenseCode;
			this.signedIn = signedIn;
			this.keepMeSigned = keepMeSigned;
		}

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern int NSLReturnLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, ref int licenseStatus);

		internal bool IsAuthenticationSignIn()
		{
			return signedIn;
		}

		internal bool IsKeepMeSignedEnabled()
		{
			return keepMeSigned;
		}

		/// <summary>
		/// Hands the licence back to the licence library.
		/// </summary>
		internal void ReturnLicense()
		{
			int licenseStatus = 0;
			NSLReturnLicense(licenseCode, ref licenseStatus);
		}

		internal void SetAuthenticationSignOut()
		{
			signedIn = false;
		}
	}
}

namespace SyneLin.LTools
{
	/// <summary>
	/// The sign-in state of the licence module in this process, as IdeaVerifyRunning.TryToSignOut
	/// reads it: whether the user signed in through the licence library and asked to stay signed
	/// in, and the licence code that signing out hands back to the library.
	/// </summary>
	internal class ModuleStatus
	{
		private readonly Shafer library;
		private readonly string licenseCode;
		private readonly bool keepMeSigned;
		private bool signedIn;

		internal ModuleStatus(Shafer library, string licenseCode, bool signedIn, bool keepMeSigned)
		{
			this.library = library;
			this.licenseCode = licenseCode;
			this.signedIn = signedIn;
			this.keepMeSigned = keepMeSigned;
		}

		internal bool IsAuthenticationSignIn()
		{
			return signedIn;
		}

		internal bool IsKeepMeSignedEnabled()
		{
			return keepMeSigned;
		}

		internal void ReturnLicense()
		{
			library.ReturnLicense(licenseCode);
		}

		internal void SetAuthenticationSignOut()
		{
			signedIn = false;
		}
	}
}

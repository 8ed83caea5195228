namespace App.Holders
{
	/// <summary>
	/// WinVerifyTrust's dwUIChoice: which dialogs the verification may show.
	/// </summary>
	internal enum TrustUiChoice : uint
	{
		All = 1,
		None = 2,
		NoBad = 3,
		NoGood = 4
	}
}

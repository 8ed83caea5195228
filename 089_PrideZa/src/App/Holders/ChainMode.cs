namespace App.Holders
{
	/// <summary>
	/// WinVerifyTrust's fdwRevocationChecks: which certificates of the chain are checked for revocation.
	/// </summary>
	internal enum ChainMode : uint
	{
		None = 0,
		WholeChain = 1
	}
}

namespace App.Holders
{
	/// <summary>
	/// WinVerifyTrust's dwStateAction: what the call does with the verification state it keeps.
	/// </summary>
	internal enum CacheAction : uint
	{
		Ignore = 0,
		Verify = 1,
		Close = 2,
		AutoCache = 3,
		AutoCacheFlush = 4
	}
}

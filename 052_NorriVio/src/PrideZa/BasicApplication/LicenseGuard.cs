namespace PrideZa.BasicApplication
{
	/// <summary>
	/// Whether the program's licence may be used (the licence server's answer). The licence library
	/// is not in the tree: the licence is never valid here.
	/// </summary>
	public static class LicenseGuard
	{
		public static bool IsValid()
		{
			return false;
		}
	}
}

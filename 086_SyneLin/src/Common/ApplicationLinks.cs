namespace SyneLin.Common
{
	/// <summary>
	/// The program's web links; a brand may set its own home page.
	/// </summary>
	public static class ApplicationLinks
	{
		public static string HomePage { get; private set; }

		public static void SetHomePage(string homePage)
		{
			HomePage = homePage;
		}
	}
}

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The part of a program's end that the suite's programs share.
	/// </summary>
	public static class ApplicationBase
	{
		/// <summary>
		/// Keeps the shared settings that the program's start took over from an earlier version.
		/// </summary>
		public static void Shutdown()
		{
			CommonSettings.Default.Save();
			PresentationSettings.Default.Save();
			LibrarySettings.Default.Save();
			LanguageSettings.Default.Save();
		}
	}
}

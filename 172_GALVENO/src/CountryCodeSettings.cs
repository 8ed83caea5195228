using System;
using System.IO;

namespace GALVENO
{
	/// <summary>
	/// The user's default design code, chosen at the first run and kept for the later ones.
	/// </summary>
	public static class CountryCodeSettings
	{
		private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CI", "DefaultCountryCode.txt");

		public static void SetDefault(CountryCode countryCode)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, countryCode.ToString());
		}
	}
}

using System;

namespace CI.Common
{
	/// <summary>
	/// Texts the programs show of their data.
	/// </summary>
	public static class TextTools
	{
		/// <summary>The version as the programs show and send it ("major.minor.build.revision").</summary>
		public static string FormatData(Version version)
		{
			return version.ToString();
		}
	}
}

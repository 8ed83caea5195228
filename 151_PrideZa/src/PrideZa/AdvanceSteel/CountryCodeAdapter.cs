/*
 * Maps a design code to a country-code name: AS4100 becomes Australia, and every other code keeps
 * its enum name.
 */
using SyneLin.WsLibCssService;

namespace PrideZa.AdvanceSteel
{
	internal static class CountryCodeAdapter
	{
		public static string CountryCodeAdapt(CodeType code)
		{
			if (code == CodeType.AS4100)
			{
				return "Australia";
			}

			return code.ToString();
		}
	}
}

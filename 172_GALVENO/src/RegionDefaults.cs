using System.Collections.Generic;
using CI.Units;
using SyneLin.WsBase.Settings;

namespace GALVENO
{
	/// <summary>
	/// The first run's proposal: the design code and the unit system of the user's culture, as
	/// DesignCodeFilterFactory.ResolveDefaultCodeAndUnit gives them (the member app's first run takes
	/// the same). A code that is not offered gives way to the Eurocode (ECEN) where it is offered,
	/// else to the first offered code.
	/// </summary>
	public static class RegionDefaults
	{
		public static void Get(IList<CountryCode> countries, ref CountryCode countryCode, ref EUnitSystem unitSystem)
		{
			DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(countries, out countryCode, out unitSystem);
			if (!countries.Contains(countryCode))
			{
				countryCode = countries.Contains(CountryCode.ECEN) ? CountryCode.ECEN : countries[0];
			}
		}
	}
}

using System.Collections.Generic;
using System.Globalization;
using CI.Units;

namespace GALVENO
{
	/// <summary>
	/// The first run's proposal: the design code and the unit system of the user's region. A region
	/// with no code of its own, or whose code is not offered, gets the first offered code.
	/// </summary>
	public static class RegionDefaults
	{
		private static readonly Dictionary<string, CountryCode> regionCodes = new Dictionary<string, CountryCode>
		{
			{ "US", CountryCode.AISC },
			{ "CA", CountryCode.CISC },
			{ "AU", CountryCode.AUS },
			{ "CN", CountryCode.CHN },
			{ "HK", CountryCode.HKG },
			{ "IN", CountryCode.IND },
			{ "RU", CountryCode.RUS },
		};

		public static void Get(IList<CountryCode> countries, ref CountryCode countryCode, ref EUnitSystem unitSystem)
		{
			RegionInfo region = RegionInfo.CurrentRegion;
			unitSystem = region.IsMetric ? EUnitSystem.Metric : EUnitSystem.Imperial;
			if (!regionCodes.TryGetValue(region.TwoLetterISORegionName, out countryCode) || !countries.Contains(countryCode))
			{
				countryCode = countries.Contains(CountryCode.ECEN) ? CountryCode.ECEN : countries[0];
			}
		}
	}
}

namespace SyneLin.WsBase.Settings
{
    using System;
    using System.Collections.Generic;
    using GALVENO;
    using CI.Units;
    using SyneLin.WsCommon;

    /// <summary>
    /// The design codes the member app's first-run setup offers, the default it proposes and the
    /// one the user chose (kept in the program's configuration).
    /// </summary>
    public static class CountryCodeHelper
    {
        private const string DefaultCountryName = "DefaultCountry";

        /// <summary>
        /// The codes that the member app has code settings for (EN, AISC, CISC, AS, CHN, HKG, IND,
        /// SP), in that order.
        /// </summary>
        public static IList<CountryCode> GetSupportedCountries()
        {
            return new List<CountryCode>
            {
                CountryCode.DesignCodeCzechRepublic,
                CountryCode.DesignCodeUnitedStatesAISC,
                CountryCode.DesignCodeCanadaCSA,
                CountryCode.Australia,
                CountryCode.DesignCodeChinaGB,
                CountryCode.DesignCodeHongKongBS,
                CountryCode.DesignCodeIndiaIS,
                CountryCode.DesignCodeRussianFederation,
            };
        }

        /// <summary>
        /// The code chosen before, when the list offers it, else the code and units of the user's
        /// culture; the units follow the culture either way.
        /// </summary>
        public static void GetDefaults(IList<CountryCode> countries, ref CountryCode countryCode, ref EUnitSystem unitSystem)
        {
            DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(countries, out countryCode, out unitSystem);
            if (Enum.TryParse(ConfigurationService.GetValue(DefaultCountryName), out CountryCode saved) && countries.Contains(saved))
            {
                countryCode = saved;
            }
        }

        public static void SetDefaultCountry(CountryCode countryCode)
        {
            ConfigurationService.SetValue(DefaultCountryName, countryCode.ToString());
        }
    }
}

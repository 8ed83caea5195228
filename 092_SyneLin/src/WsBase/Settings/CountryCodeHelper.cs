namespace SyneLin.WsBase.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO;
    using CI.Units;
    using SyneLin.WsCommon;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// The design codes a program's first-run setup offers, the default it proposes and the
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

        /// <summary>
        /// The codes the connection app offers at its first run: the country codes that are also
        /// library codes (the wizard's choice is saved as the library code of the same name), under
        /// each of their names, as a code prints any of them.
        /// </summary>
        public static IList<CountryCode> GetAvailableCountries()
        {
            string[] names = Enum.GetNames(typeof(CountryCode));
            return Enum.GetValues(typeof(CountryCode)).Cast<CountryCode>()
                .Distinct()
                .Where(code => names.Where(name => (CountryCode)Enum.Parse(typeof(CountryCode), name) == code)
                    .All(name => Enum.IsDefined(typeof(CodeType), name)))
                .ToList();
        }
    }
}

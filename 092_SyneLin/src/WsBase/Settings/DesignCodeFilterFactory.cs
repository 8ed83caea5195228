/*
 * Supplies design-code choices: two factory methods return fresh lists of country codes allowed
 * for frame and connection work, and a resolver maps the current culture's name to a default
 * design code and unit system.
 */
namespace SyneLin.WsBase.Settings
{
    using GALVENO;
    using CI.Units;
    using System.Collections.Generic;
    using System.Globalization;


    public class DesignCodeFilterFactory
    {
        /// <summary>
        /// Returns a new two-entry list on each call, so callers may modify it without affecting
        /// other callers.
        /// </summary>
        public static IList<CountryCode> CreateFilterForFrame()
        {
            List<CountryCode> keyValuePairs = new();
            keyValuePairs.Add(CountryCode.DesignCodeCzechRepublic);
            keyValuePairs.Add(CountryCode.DesignCodeUnitedKingdom);
            return keyValuePairs;
        }

        /// <summary>
        /// Eight codes in this fixed order; the list is rebuilt on every call.
        /// </summary>
        public static IList<CountryCode> CreateFilterForConnection()
        {
            List<CountryCode> keyValuePairs = new();
            keyValuePairs.Add(CountryCode.DesignCodeUnitedStatesAISC);
            keyValuePairs.Add(CountryCode.DesignCodeCzechRepublic);
            keyValuePairs.Add(CountryCode.DesignCodeCanadaCSA);
            keyValuePairs.Add(CountryCode.DesignCodeCanadaCSA78);
            keyValuePairs.Add(CountryCode.DesignCodeRussianFederation);
            keyValuePairs.Add(CountryCode.DesignCodeChinaGB);
            keyValuePairs.Add(CountryCode.DesignCodeIndiaIS);
            keyValuePairs.Add(CountryCode.DesignCodeHongKongBS);

            return keyValuePairs;
        }

        /// <summary>
        /// Both outputs are set on every path through the switch, so callers always receive a
        /// value.
        /// </summary>
        public static void ResolveDefaultCodeAndUnit(IList<CountryCode> codes, out CountryCode code, out EUnitSystem unit)
        {
            // Matches the current thread's exact culture name, so a neutral culture such as "en"
            // or an unlisted one such as "en-GB" falls to the default branch.
            switch (CultureInfo.CurrentCulture.Name)
            {
                // The only Imperial branch: for instance, a culture of es-MX yields the US AISC
                // code with Imperial units.
                case "en-US":
                case "pt-BR":
                case "es-AR":
                case "es-BO":
                case "es-CL":
                case "es-CO":
                case "es-CR":
                case "es-DO":
                case "es-EC":
                case "es-SV":
                case "es-GT":
                case "es-HN":
                case "es-MX":
                case "es-NI":
                case "es-PA":
                case "es-PY":
                case "es-PE":
                case "es-PR":
                case "es-ES":
                case "es-UY":
                case "es-VE":
                    code = CountryCode.DesignCodeUnitedStatesAISC;
                    unit = EUnitSystem.Imperial;
                    return;
                // Both Canadian cultures share the CSA code, with Metric units.
                case "en-CA":
                case "fr-CA":
                    code = CountryCode.DesignCodeCanadaCSA;
                    unit = EUnitSystem.Metric;
                    return;
                case "ru-RU":
                    code = CountryCode.DesignCodeRussianFederation;
                    unit = EUnitSystem.Metric;
                    return;
                case "en-IN":
                case "hi-IN":
                case "in-IN":
                    code = CountryCode.DesignCodeIndiaIS;
                    unit = EUnitSystem.Metric;
                    return;
                case "zh-HK":
                    code = CountryCode.DesignCodeHongKongBS;
                    unit = EUnitSystem.Metric;
                    return;
                case "zh-CN":
                    code = CountryCode.DesignCodeChinaGB;
                    unit = EUnitSystem.Metric;
                    return;
                // Every other culture name gets the Czech code with Metric units.
                default:
                    code = CountryCode.DesignCodeCzechRepublic;
                    unit = EUnitSystem.Metric;
                    return;
            }
        }

    }
}

namespace PrideZa.Translation {

    public partial class Resources {

        // The concrete results' table DictionaryConcreteResultsEc2 under its own name, as 105's fatigue tables read it
        // (their `using static` of Resources): each entry looks up the same key as the table's flat
        // entries (DictionaryConcreteResultsEc2_...), so an entry the table lacks gives back its key.
        public static class DictionaryConcreteResultsEc2 {

            public static string ExplanationDeltaSigmaRsk {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationDeltaSigmaRsk", resourceCulture);
                }
            }

            public static string ExplanationDeltaSigmaSequ {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationDeltaSigmaSequ", resourceCulture);
                }
            }

            public static string ExplanationDeltaSigmaSmax {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationDeltaSigmaSmax", resourceCulture);
                }
            }

            public static string ExplanationFatigueValueCalc {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueValueCalc", resourceCulture);
                }
            }

            public static string ExplanationFatigueValueLim {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueValueLim", resourceCulture);
                }
            }

            public static string ExplanationNDash {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationNDash", resourceCulture);
                }
            }
        }
    }
}

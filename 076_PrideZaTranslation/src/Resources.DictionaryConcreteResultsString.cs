namespace PrideZa.Translation {

    public partial class Resources {

        // The concrete results' table DictionaryConcreteResultsString under its own name, as 105's fatigue tables read it
        // (their `using static` of Resources): each entry looks up the same key as the table's flat
        // entries (DictionaryConcreteResultsString_...), so an entry the table lacks gives back its key.
        public static class DictionaryConcreteResultsString {

            public static string ConcreteCheck {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteCheck", resourceCulture);
                }
            }

            public static string ConcreteExploitation {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteExploitation", resourceCulture);
                }
            }

            public static string ConcreteLimit {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteLimit", resourceCulture);
                }
            }

            public static string ExplanationConcreteCheck {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteCheck", resourceCulture);
                }
            }

            public static string ExplanationConcreteExploitation {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteExploitation", resourceCulture);
                }
            }

            public static string ExplanationConcreteLimit {
                get {
                    return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteLimit", resourceCulture);
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace PrideZa.Controls
{
    /// <summary>
    /// Record of language
    /// </summary>
    public class LangRec
    {
        /// <summary>
        /// New instance of the LangRec
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lang"></param>
        public LangRec(string name, string lang)
        {
            // Both values are stored as given; a null is not rejected.
            Name = name;
            Lang = lang;
        }

        /// <summary>
        /// Native name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Language string as used by .NET
        /// </summary>
        public string Lang { get; }
    }


    /// <summary>
    /// View-model of the WsAppPreferences
    /// </summary>
    public class WsAppPreferencesVM
    {
        /// <summary>
        /// Copies each entry from Localization.GetLanguages(null) into a LangRec and materialises
        /// the result as an array, so it is enumerated only once.
        /// </summary>
        internal static IEnumerable<LangRec> GetLanguages()
        {
            var all = Localization.GetLanguages(null);
            return all.Select(i => new LangRec(i.Name, i.Lang)).ToArray();
        }

        /// <summary>
        /// List of languages
        /// </summary>
        public IEnumerable<LangRec> LangList { get; set; }

        /// <summary>
        /// Selected language
        /// </summary>
        public LangRec SelectedLang { get; set; }
        /// <summary>
        /// Currently set customer logo
        /// </summary>
        public string CustLogo { get; set; }
        /// <summary>
        /// Not-yet accepted custyomer logo
        /// </summary>
        public string NewCustLogo { get; set; }
    }
}

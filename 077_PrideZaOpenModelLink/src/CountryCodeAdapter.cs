/*
 * Turns a CountryCode into a string: EN_AU becomes "AUS", any other value keeps its enum name.
 */
namespace PrideZa.OpenModelLink
{
    using SyneLin.OpenModel;

    public static class CountryCodeAdapter
    {
        #region Public Methods and Operators
        public static string CountryCodeAdapt(CountryCode code)
        {
            // Only EN_AU is remapped; for example, another value like X yields "X" through
            // ToString.
            return code == CountryCode.EN_AU ? "AUS" : code.ToString();
        }
        #endregion
    }
}

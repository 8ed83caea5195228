using System.Globalization;
using System.Text.RegularExpressions;

namespace SyneLin.Common
{
    /// <summary>
    /// Numbers as the Ws editors show them and read them back from what the user typed.
    /// </summary>
    public static class Utilities
    {
        private static readonly Regex standardFormat = new Regex(@"^[CcDdEeFfGgNnPpRr]\d{0,2}$");

        /// <summary>
        /// The value as text in the user's culture, in the given numeric format. A format that is
        /// no .NET numeric format (the callers pass a hidden string's key, which is not read here)
        /// writes the value in the general format with 15 digits.
        /// </summary>
        public static string GetDisplayString(ref double value, string format)
        {
            string used = format != null && standardFormat.IsMatch(format) ? format : "G15";
            return value.ToString(used, CultureInfo.CurrentCulture);
        }

        /// <summary>Reads a number as <see cref="TryParseD"/> does.</summary>
        /// <exception cref="System.FormatException">The text is no number.</exception>
        public static double ParseD(string text)
        {
            if (!TryParseD(text, out double value))
                throw new System.FormatException("'" + text + "' is not a number");
            return value;
        }

        /// <summary>Reads a number written in the user's culture, or else with a decimal point.</summary>
        public static bool TryParseD(string text, out double value)
        {
            const NumberStyles styles = NumberStyles.Float;
            if (text != null && double.TryParse(text.Trim(), styles, CultureInfo.CurrentCulture, out value))
                return true;
            return double.TryParse(text?.Trim(), styles, CultureInfo.InvariantCulture, out value);
        }
    }
}

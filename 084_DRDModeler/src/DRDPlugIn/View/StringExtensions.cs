using System.Globalization;

namespace DRDModeler.DRDPlugIn.View
{
    /// <summary>
    /// Number parsing of the editor's text converters: the stored texts (invariant) and the texts
    /// of the current culture.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Parses a number written with the culture's decimal separator or with the invariant '.'
        /// (the stored texts are invariant, the converters pass the user's culture); a ',' counts
        /// as a decimal separator too. Throws <see cref="System.FormatException"/> on other text.
        /// </summary>
        public static double ParseToDouble(string text, CultureInfo culture)
        {
            string decimalSeparator = (culture ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator;
            string normalized = text.Trim().Replace(decimalSeparator, ".").Replace(',', '.');
            return double.Parse(normalized, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Parses a number of a stored (invariant) text.</summary>
        public static double ParseInvariantToDouble(this string text, CultureInfo invariantCulture)
        {
            return double.Parse(text, NumberStyles.Float, invariantCulture);
        }

        /// <summary>Parses a whole number of a stored (invariant) text.</summary>
        public static int ParseInvariantToInteger(this string text, CultureInfo invariantCulture)
        {
            return int.Parse(text, NumberStyles.Integer, invariantCulture);
        }
    }
}

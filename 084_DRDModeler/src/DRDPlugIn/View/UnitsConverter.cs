using System.Windows.Data;

namespace DRDModeler.DRDPlugIn.View
{
    /// <summary>
    /// What the editor's text converters (points, offsets, fastener positions, stirrup distances)
    /// ask of the units converter they wrap: the characters that separate values and groups of
    /// values in the text it shows, and the precision of a length in millimetres.
    /// </summary>
    public static class UnitsConverter
    {
        /// <summary>Decimals a converted length is written with.</summary>
        public const int MillisPrecision = 1;

        /// <summary>
        /// The group separators (between groups of values) and the value delimiters (between the
        /// values of a group; one character) of the converter's display text. Imperial units
        /// separate values with ';' (their own text has spaces), so their groups take '|'.
        /// </summary>
        public static void GetSeparators(this IValueConverter converter, out char[] separators, out char[] delims)
        {
            delims = GroupInputStringConverter.GetValuesSeparators(converter);
            separators = delims[0] == GroupInputStringConverter.InvariantGroupsSeparators[0]
                ? new[] { '|' }
                : (char[])GroupInputStringConverter.InvariantGroupsSeparators.Clone();
        }

        /// <summary>The characters between two values of the converter's display text.</summary>
        public static char[] GetValuesSeparators(this IValueConverter converter)
        {
            return GroupInputStringConverter.GetValuesSeparators(converter);
        }

        /// <summary>
        /// The characters written after a value of the converter's display text and split on when
        /// the text is read back: its value separators.
        /// </summary>
        public static char[] TextSuffix(this IValueConverter converter)
        {
            return GroupInputStringConverter.GetValuesSeparators(converter);
        }
    }
}

/*
 * Two WPF value converters turn invariant-culture number lists into display text in the user's
 * units and back, handing each single number to an injected units converter. Convert splits the
 * stored text on the shared invariant separators, converts each number, formats it with
 * UnitsConverter.MillisPrecision decimals and follows it with the first character of the units
 * converter's TextSuffix(). ConvertBack splits the display text on those suffix characters,
 * converts each number back and rebuilds invariant text joined by ", ". PointStringConverter reads
 * at most two values, while StirrupDistancesStringConverter walks a whole list of spacing entries.
 * With no units converter, both directions return the value unchanged.
 */
namespace DRDModeler.DRDPlugIn.Converters
{
    using DRDModeler.DRDPlugIn.View;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Data;

    /// <summary>
    /// Converts a point given as one or two invariant numbers to display units and back; the
    /// display form is the first value, the suffix character, then the second value with no
    /// separator between them.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PointStringConverter : IValueConverter
    {
        /// <summary>
        /// Performs the conversion of each single number; it may be null, in which case both
        /// directions return their input as is.
        /// </summary>
        private readonly IValueConverter unitsConverter;

        #region IValueConverter Members

        public PointStringConverter(IValueConverter unitsConverter)
        {
            this.unitsConverter = unitsConverter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (unitsConverter == null)
            {
                return value;
            }
            // The value must be a string. Splitting into at most three parts leaves any extra text
            // in the third part, which is never read; only the first two parts are converted.
            string[] stringPair = ((value as string).
              Split(GroupInputStringConverter.InvariantValuesSeparators, 3, StringSplitOptions.RemoveEmptyEntries));

            CultureInfo inv = CultureInfo.InvariantCulture;
            double xpt;
            object xptConv;
            char[] unitsConvSuffix = unitsConverter.TextSuffix();
            StringBuilder builder = new StringBuilder();
            xpt = stringPair[0].ParseInvariantToDouble(inv);
            xptConv = unitsConverter.Convert(xpt, targetType, parameter, culture);
            // Fixed-point format with MillisPrecision decimals: a precision of 2 builds
            // "{0:f2}{1}". The trailing suffix character is what ConvertBack later splits on.
            builder.AppendFormat("{0:f" + UnitsConverter.MillisPrecision + "}{1}", xptConv, unitsConvSuffix[0]);
            if (stringPair.Length > 1)
            {
                xpt = stringPair[1].ParseInvariantToDouble(inv);
                xptConv = unitsConverter.Convert(xpt, targetType, parameter, culture);
                // The second value is appended with its default ToString and no trailing suffix,
                // so after ConvertBack's split it is the last piece.
                builder.Append(xptConv);
            }
            return builder.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (unitsConverter == null)
            {
                return value;
            }
            string stringPair = value as string;
            char[] unitsConvSuffix = unitsConverter.TextSuffix();
            // Splitting on the suffix characters recovers the numbers written by Convert: with
            // suffix s, the text "Xs" + "Y" yields ["X", "Y"]. At most five pieces are produced,
            // and only the first two are used.
            string[] values = stringPair.Split(unitsConvSuffix, 5,StringSplitOptions.RemoveEmptyEntries);

            CultureInfo inv = CultureInfo.InvariantCulture;
            double xpt;
            StringBuilder builder = new StringBuilder();

            // The units converter's ConvertBack must return a boxed double here, otherwise the
            // cast throws.
            xpt = (double)unitsConverter.ConvertBack(values[0], targetType, parameter, culture);
            // The result is invariant text "x, y"; with only one value it ends in a trailing ", ".
            builder.AppendFormat("{0}, ", xpt.ToString(inv));

            if (values.Length > 1)
            {
                xpt = (double)unitsConverter.ConvertBack(values[1], targetType, parameter, culture);
                builder.AppendFormat("{0}", xpt.ToString(inv));
            }
            return builder.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Converts a stirrup spacing list between invariant text and display units. Each entry takes
    /// one of three forms: a single value with an optional 'a' marker, a "spacing/count" pair, or a
    /// "count/spacing" pair. distanceSeparator holds the characters that split an entry into parts.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class StirrupDistancesStringConverter : IValueConverter
    {
        private readonly IValueConverter unitsConverter;
        /// <summary>
        /// Characters that divide one entry into its parts; 'x' and '*' are handled alike, and both
        /// come out as '*' in Convert's output.
        /// </summary>
        private readonly char[] distanceSeparator = new[] { '/', '*', 'x' };

        #region IValueConverter Members

        public StirrupDistancesStringConverter(IValueConverter unitsConverter)
        {
            this.unitsConverter = unitsConverter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (unitsConverter == null)
            {
                return value;
            }
            // Unlike the point converter, there is no limit on parts, so every separated entry is
            // processed in order.
            string[] stringPairs = ((value as string).
              Split(GroupInputStringConverter.InvariantValuesSeparators, StringSplitOptions.RemoveEmptyEntries));

            CultureInfo inv = CultureInfo.InvariantCulture;
            double xpt;
            object xptConv;
            char[] unitsConvSuffix = unitsConverter.TextSuffix();
            StringBuilder builder = new StringBuilder();
            try
            {
                foreach (string pair in stringPairs)
                {
                    // Entry forms traced: "0.1a" gives one part carrying the 'a' marker; "0.15/10"
                    // gives spacing 0.15 and count 10; "3*0.2" or "3x0.2" gives count 3 and
                    // spacing 0.2. Only spacings are converted to display units, and counts are
                    // written as integers.
                    string[] valPair = (pair.Split(distanceSeparator, StringSplitOptions.RemoveEmptyEntries));
                    if (valPair.Length == 1)
                    {
                        // The 'a' is blanked out before parsing and written back after the
                        // converted number.
                        xpt = valPair[0].Contains('a') ? valPair[0].Replace('a', ' ').ParseInvariantToDouble(inv) : valPair[0].ParseInvariantToDouble(inv);
                        xptConv = unitsConverter.Convert(xpt, targetType, parameter, culture);
                        if (valPair[0].Contains('a'))
                        {
                            builder.AppendFormat("{0:f" + UnitsConverter.MillisPrecision + "}a{1}", xptConv, unitsConvSuffix[0]);
                        }
                        else
                        {
                            builder.AppendFormat("{0:f" + UnitsConverter.MillisPrecision + "}{1}", xptConv, unitsConvSuffix[0]);
                        }
                    }
                    else if (valPair.Length == 2)
                    {
                        // The separator decides which two-part form applies: '/' means spacing
                        // before count, and '*' or 'x' means count before spacing.
                        if (pair.Contains('/'))
                        {
                            xpt = valPair[0].ParseInvariantToDouble(inv);
                            xptConv = unitsConverter.Convert(xpt, targetType, parameter, culture);
                            int numberOfStirrups = valPair[1].ParseInvariantToInteger(inv);
                            builder.AppendFormat("{0:f" + UnitsConverter.MillisPrecision + "}/{1}{2}", xptConv, numberOfStirrups, unitsConvSuffix[0]);
                        }
                        else
                        {
                            int totalLenght = 0;
                            // If the leading part is not an integer, nothing is written for this
                            // entry, so it drops out of the result.
                            if (int.TryParse(valPair[0], System.Globalization.NumberStyles.Any, inv, out totalLenght))
                            {
                                xpt = valPair[1].ParseInvariantToDouble(inv);
                                xptConv = unitsConverter.Convert(xpt, targetType, parameter, culture);
                                builder.AppendFormat("{0}*{1:f" + UnitsConverter.MillisPrecision + "}{2}", totalLenght, xptConv, unitsConvSuffix[0]);
                            }
                        }
                    }
                    else
                    {
                        // Entries that split into zero or more than two parts, such as "1/2/3",
                        // are copied unconverted with the suffix appended.
                        builder.AppendFormat("{0}{1}", pair, unitsConvSuffix[0]);
                    }
                }
            }
            catch (Exception)
            {
                // Any parse or conversion failure discards the whole list and returns null rather
                // than partial text.
                return null;
            }
            return builder.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (unitsConverter == null)
            {
                return value;
            }
            string stringPairs = value as string;
            char[] unitsConvSuffix = unitsConverter.TextSuffix();
            // Each entry that Convert produces ends with the suffix character, so splitting on it
            // yields one piece per entry.
            string[] pairs = stringPairs.Split(unitsConvSuffix, StringSplitOptions.RemoveEmptyEntries);

            CultureInfo inv = CultureInfo.InvariantCulture;
            double xpt;
            StringBuilder builder = new StringBuilder();
            // Each branch below writes its entry followed by ", ", so non-empty output ends with
            // that separator.
            foreach (string pair in pairs)
            {
                string[] valPair = (pair.Split(distanceSeparator, StringSplitOptions.RemoveEmptyEntries));
                if (valPair.Length == 1)
                {
                    string value_conv = valPair[0].Contains('a') ? valPair[0].Replace('a', ' ') : valPair[0];
                    xpt = (double)unitsConverter.ConvertBack(value_conv, targetType, parameter, culture);
                    if (builder.Length == 0)
                    {
                        // Every entry writes "a" after the number, wherever it falls in the list.
                        if (valPair[0].Contains('a'))
                        {
                            builder.AppendFormat("{0}a, ", xpt.ToString(inv));
                        }
                        else
                        {
                            builder.AppendFormat("{0}, ", xpt.ToString(inv));
                        }
                    }
                    else
                    {
                        builder.Append(xpt.ToString(inv));
                        if (valPair[0].Contains('a'))
                        {
                            builder.Append("a");
                        }
                        builder.Append(", ");
                    }
                }
                else if (pair.Contains('/'))
                {
                    // Spacing/count form: the spacing is converted back to invariant units and the
                    // count is copied exactly as written.
                    xpt = (double)unitsConverter.ConvertBack(valPair[0], targetType, parameter, culture);
                    if (builder.Length == 0)
                    {
                        builder.AppendFormat("{0}/{1}, ", xpt.ToString(inv), valPair[1]);
                    }
                    else
                    {
                        builder.Append(xpt.ToString(inv));
                        builder.Append("/");
                        builder.Append(valPair[1]);
                        builder.Append(", ");
                    }
                }
                else if (pair.Contains('*') || pair.Contains('x'))
                {
                    // Count*spacing form, reached for both '*' and 'x'. The count stays as text,
                    // and the output separator is always '*'.
                    xpt = (double)unitsConverter.ConvertBack(valPair[1], targetType, parameter, culture);
                    if (builder.Length == 0)
                    {
                        builder.AppendFormat("{0}*{1}, ", valPair[0], xpt.ToString(inv));
                    }
                    else
                    {
                        builder.Append(valPair[0]);
                        builder.Append("*");
                        builder.Append(xpt.ToString(inv));
                        builder.Append(", ");
                    }
                }
                else
                {
                    // Pieces matching no known form are passed through unchanged.
                    builder.AppendFormat("{0}, ", pair);
                }
            }
            return builder.ToString();
        }

        #endregion
    }
}

/*
 * Converts offset strings between a stored invariant form and the display form of a wrapped units
 * converter, in two variants: one passes values straight through, the other scales by 1000.
 * Convert splits the stored string on InvariantValuesSeparators, parses each piece invariantly,
 * converts it and joins with the units converter's first separator. ConvertBack splits on the
 * display separators, converts each piece back to a double and rejoins with the first invariant
 * separator. Only one, two or four values are accepted; other counts throw FormatException.
 * Without a units converter both directions return the input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static DRDModeler.DRDPlugIn.View.GroupInputStringConverter;

namespace DRDModeler.DRDPlugIn.View
{
  [ValueConversion(typeof(string), typeof(string))]
  public class OffsetStringConverter : IValueConverter
  {
    /// <summary>
    /// Supplies both the per-value unit conversion and, through GetValuesSeparators, the separators
    /// of the display string; null disables all conversion.
    /// </summary>
    IValueConverter unitsConverter;
    public OffsetStringConverter(IValueConverter unitsConverter)
    {
      this.unitsConverter = unitsConverter;
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (unitsConverter == null)
        return value;

      string str = value as string;
      // The limit of 5 means any input with five or more values yields five pieces, the last
      // holding the rest, and falls to the default case; empty pieces from doubled separators are
      // dropped before counting.
      string[] strs = str.Split(InvariantValuesSeparators, 5, StringSplitOptions.RemoveEmptyEntries);
      var invCulture = CultureInfo.InvariantCulture;
      // Display separators come from the units converter, so the joined output matches what
      // ConvertBack splits on.
      var separator = GetValuesSeparators(unitsConverter);

      var str2 = new System.Text.StringBuilder();

      switch (strs.Length)
      {
        case 1:
          // Each piece must be an invariant-culture number, so a period is the decimal mark
          // regardless of the UI culture.
          double val = (double)double.Parse(strs[0], invCulture);
          object converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        case 2:
          val = (double)double.Parse(strs[0], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          // Only the first display separator is used to join, however many alternatives
          // GetValuesSeparators returns.
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[1], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        case 4:
          val = (double)double.Parse(strs[0], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[1], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[2], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[3], invCulture);
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        // Three values, or five or more, are rejected; a single value, a pair or a group of four
        // is required.
        default:
          throw new FormatException();
      }

      return str2.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (unitsConverter == null)
        return value;

      string str = value as string;
      var separator = GetValuesSeparators(unitsConverter);
      // Splits the user's text on any of the display separators, with the same five-piece limit
      // and empty-piece removal as Convert.
      string[] strs = str.Split(separator, 5, StringSplitOptions.RemoveEmptyEntries);
      var invCulture = CultureInfo.InvariantCulture;
      var str2 = new System.Text.StringBuilder();

      switch (strs.Length)
      {
        case 1:
          // The units converter's ConvertBack must return a boxed double here, since the result is
          // cast directly.
          double val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture);
          // Written with the invariant culture so the stored text parses again in Convert
          // regardless of culture.
          str2.Append(val.ToString(invCulture));
          break;
        case 2:
          val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture);
          // Stored values are rejoined with the first invariant separator, the form Convert splits
          // on.
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[1], targetType, parameter, culture);
          str2.Append(val.ToString(invCulture));
          break;
        case 4:
          val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture);
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[1], targetType, parameter, culture);
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[2], targetType, parameter, culture);
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[3], targetType, parameter, culture);
          str2.Append(val.ToString(invCulture));
          break;
        default:
          throw new FormatException();
      }

      return str2.ToString();
    }
  }

  [ValueConversion(typeof(string), typeof(string))]
  public class OffsetStringConverter1000 : IValueConverter
  {
    /// <summary>
    /// Convert divides each stored value by this before unit conversion and ConvertBack multiplies
    /// by it: stored 2500 reaches the units converter as 2.5, and a converted-back 2.5 is stored as
    /// 2500.
    /// </summary>
    private const double Scale = 1000.0;
    IValueConverter unitsConverter;
    public OffsetStringConverter1000(IValueConverter unitsConverter)
    {
      this.unitsConverter = unitsConverter;
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (unitsConverter == null)
        return value;

      string str = value as string;
      string[] strs = str.Split(InvariantValuesSeparators, 5, StringSplitOptions.RemoveEmptyEntries);
      var invCulture = CultureInfo.InvariantCulture;
      var separator = GetValuesSeparators(unitsConverter);

      var str2 = new System.Text.StringBuilder();

      switch (strs.Length)
      {
        case 1:
          // The division happens before the units converter sees the value, so any scaling it
          // applies acts on the already divided number.
          double val = (double)double.Parse(strs[0], invCulture)/Scale;
          object converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        case 2:
          val = (double)double.Parse(strs[0], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[1], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        case 4:
          val = (double)double.Parse(strs[0], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[1], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[2], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted).Append(separator[0]);

          val = (double)double.Parse(strs[3], invCulture)/Scale;
          converted = unitsConverter.Convert(val, targetType, parameter, culture);
          str2.Append(converted);
          break;
        default:
          throw new FormatException();
      }

      return str2.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (unitsConverter == null)
        return value;

      string str = value as string;
      var separator = GetValuesSeparators(unitsConverter);
      string[] strs = str.Split(separator, 5, StringSplitOptions.RemoveEmptyEntries);
      var invCulture = CultureInfo.InvariantCulture;
      var str2 = new System.Text.StringBuilder();

      switch (strs.Length)
      {
        case 1:
          // Multiplying after ConvertBack undoes the division made in Convert, keeping stored
          // values in the larger scale.
          double val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture));
          break;
        case 2:
          val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[1], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture));
          break;
        case 4:
          val = (double)unitsConverter.ConvertBack(strs[0], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[1], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[2], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture)).Append(InvariantValuesSeparators[0]);
          val = (double)unitsConverter.ConvertBack(strs[3], targetType, parameter, culture) * Scale;
          str2.Append(val.ToString(invCulture));
          break;
        default:
          // Same accepted counts as Convert: one, two or four values.
          throw new FormatException();
      }

      return str2.ToString();
    }
  }
}

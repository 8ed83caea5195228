/*
 * Translates between stored text of numbers and the text shown for editing, which a wrapped units
 * converter formats and parses. In stored text, values are split by a space and groups by ';'.
 * Each converter splits its input, parses every piece with the installed UI culture and passes the
 * number to the units converter. It then joins the results with the separators that converter
 * reports through GetSeparators or GetValuesSeparators. The classes with a 1000 scale divide
 * stored numbers by 1000 before display and multiply by 1000 when reading back, and every
 * converter hands its input back unchanged when built without a units converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn.View
{
	/// <summary>
	/// Shows ';'-separated groups of space-separated positions, stored 1000 times larger, as
	/// display text in the units converter's format, and turns edited text back into stored form.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class FastenerPosStringConverter : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor
		/// <summary>
		/// Stored positions are 1000 times the number the units converter works with: stored "2500"
		/// reaches it as 2.5, and 2.5 read back is stored as "2500".
		/// </summary>
		private const double Scale = 1000.0;

		public FastenerPosStringConverter (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		/// <summary>
		/// Builds display text by converting each value of each group and appending delims[0] after
		/// it, so every value, the last of a group included, is followed by the delimiter; with a '
		/// ' delimiter, a units converter writing plain numbers and ';' among the display
		/// separators, "1000 2000*3;500" becomes "1 2*3 ; 0.5 ".
		/// </summary>
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			char[] separators;
			char[] delims;

			if (this.unitsConverter == null)
				return value;

			string newStr = (value as string).Trim ();

			// Stored numbers are parsed with the installed UI culture, not with the culture
			// argument, which only goes on to the units converter.
			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			string coordsStr;
			double coords;
			object convertedVal;

			// separators are the display group separators and delims the display value delimiters.
			unitsConverter.GetSeparators (out separators, out delims); // Output delims will contain a single character.

			StringBuilder res = new StringBuilder ();

			IList<string> groups = newStr.Split (GroupInputStringConverter.InvariantGroupsSeparators);

			int groupStartIndex = -1;

			foreach (var group in groups) {
				string[] values = group.Split (GroupInputStringConverter.InvariantValuesSeparators, StringSplitOptions.RemoveEmptyEntries);

				// An empty group, such as one left by a trailing ';', has no values and is skipped.
				string value2Convert = values.Length > 0 ? values [0] : null;

				foreach (var valueInStr in values) {
					value2Convert = valueInStr;

					// A '*' splits a value into a number to convert and a suffix copied as
					// written: in "2000*3" only 2000 is scaled to 2 and converted, then "*3"
					// follows it.
					int index = value2Convert.IndexOf ('*');

					if (index > -1) {
						coordsStr = value2Convert.Substring (0, index);
						coords = StringExtensions.ParseToDouble (coordsStr, currCulture) / Scale;
						convertedVal = this.unitsConverter.Convert (coords, targetType, parameter, culture);
						res.Append (convertedVal);

						string strWithUnity = value2Convert.Substring (index);

						res.AppendFormat ("{0}{1}", strWithUnity, delims [0]);
					} else {
						coords = StringExtensions.ParseToDouble (value2Convert, currCulture) / Scale;
						convertedVal = this.unitsConverter.Convert (coords, targetType, parameter, culture);
						res.AppendFormat ("{0}{1}", convertedVal, delims [0]);
					}
				}

				// Searches on from the previous ';', so the n-th group is followed by the n-th
				// separator; once no ';' is left the search returns -1 and nothing is written
				// after the last group.
				groupStartIndex = newStr.IndexOfAny (GroupInputStringConverter.InvariantGroupsSeparators, groupStartIndex + 1);

				if (groupStartIndex > -1) {
					string sep = newStr.Substring (groupStartIndex, 1);

					// A stored ';' is kept when the display also accepts ';'; otherwise the first
					// display separator is written in its place, and either way a space follows.
					if (separators.Contains ((sep [0]))) {
						res.AppendFormat ("{0} ", sep);
					} else {
						res.AppendFormat ("{0} ", separators [0]);
					}
				}
			}

			return res.ToString ();
		}

		/// <summary>
		/// Parses display text back into stored form: groups are split on every display separator,
		/// values on the display delimiters, and each trimmed non-empty value goes through the
		/// units converter's ConvertBack, whose result must be a boxed double for the cast to
		/// succeed, then is multiplied by 1000 and written with the installed UI culture followed
		/// by a space.
		/// </summary>
		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			var str = value as string;

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;

			double coords;
			char[] separators, delims;

			unitsConverter.GetSeparators (out separators, out delims);

			StringBuilder stb = new StringBuilder ();
			// Groups are split on the display separators, and the invariant ';' is written back
			// between groups.
			var groups = str.Split (separators);

			int groupStartIndex = -1;

			foreach (var group in groups) {
				var values = group.Split (delims, StringSplitOptions.RemoveEmptyEntries);

				string value2Convert = values.Length > 0 ? values [0] : null;

				foreach (var valueInStr in values) {
					value2Convert = valueInStr.Trim ();

					if (!String.IsNullOrEmpty (value2Convert)) {
						int index = value2Convert.IndexOf ('*');

						if (index > -1) {
							// Only the number before '*' is converted back, so "2.5*3" is stored
							// as "2500*3 " when the units converter returns 2.5.
							coords = (double)this.unitsConverter.ConvertBack (value2Convert.Substring (0, index), targetType, parameter, culture) * Scale;
							stb.Append (coords.ToString (currCulture));

							string strWithUnity = value2Convert.Substring (index);

							stb.AppendFormat ("{0} ", strWithUnity);
						} else {
							coords = (double)this.unitsConverter.ConvertBack (value2Convert, targetType, parameter, culture) * Scale;
							stb.AppendFormat ("{0} ", coords.ToString (currCulture));
						}
					}
				}

				// One invariant ';' plus a space is written for each display separator found, so
				// the stored text has as many groups as the shown text.
				groupStartIndex = str.IndexOfAny (separators, groupStartIndex + 1);

				if (groupStartIndex > -1) {
					string sep = str.Substring (groupStartIndex, 1);
					stb.AppendFormat ("{0} ", GroupInputStringConverter.InvariantGroupsSeparators [0]);
				}
			}
			return stb.ToString ();
		}
	}

	/// <summary>
	/// Shows a stored point of up to two space-separated numbers, without scaling, in the units
	/// converter's format and reads it back.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class PointStringConverter : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor

		public PointStringConverter (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			// At most three pieces are split off and only the first two are read; x comes from the
			// first piece.
			string[] values = (value as string).Split (GroupInputStringConverter.InvariantValuesSeparators, 3, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x = StringExtensions.ParseToDouble (values [0], currCulture);
			object convertedVal = this.unitsConverter.Convert (x, targetType, parameter, culture);

			StringBuilder res = new StringBuilder ();
			char[] delims = unitsConverter.GetValuesSeparators ();

			// The delimiter is written after x even when no y follows, so a single stored value
			// shows as the converted value plus the delimiter.
			res.AppendFormat ("{0}{1}", convertedVal, delims [0]);

			if (values.Length > 1) {
				double y = StringExtensions.ParseToDouble (values [1], currCulture);
				convertedVal = this.unitsConverter.Convert (y, targetType, parameter, culture);

				res.AppendFormat ("{0}", convertedVal);
			}

			return res.ToString ();
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string str = value as string;

			char[] delims = unitsConverter.GetValuesSeparators ();
			// At most five pieces are split off and only the first two are read; when both exist
			// they are stored joined by a single space, the invariant value separator.
			string[] values = str.Split (delims, 5, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			StringBuilder res = new StringBuilder ();
			double x = (double)this.unitsConverter.ConvertBack (values [0], targetType, parameter, culture);
			res.AppendFormat ("{0} ", x.ToString (currCulture));

			if (values.Length > 1) {
				double y = (double)this.unitsConverter.ConvertBack (values [1], targetType, parameter, culture);
				res.AppendFormat ("{0}", y.ToString (currCulture));
			}

			return res.ToString ();
		}
	}

	/// <summary>
	/// Works like PointStringConverter, but stored coordinates are 1000 times the displayed ones
	/// and the display always has both x and y.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class PointStringConverter1000 : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor
		private const double Scale = 1000.0;

		public PointStringConverter1000 (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string valueStr = value as string;

			// Null or empty text shows as empty instead of reaching the split and parse.
			if (String.IsNullOrEmpty (valueStr))
				return string.Empty;

			string[] values = valueStr.Split (GroupInputStringConverter.InvariantValuesSeparators, 5, StringSplitOptions.RemoveEmptyEntries);

			// Missing coordinates are filled with "0": "1500" becomes ["1500", "0"],
			// whitespace-only text becomes ["0", "0"], and "1500 250" reaches the units converter
			// as 1.5 and 0.25.
			if (values.Length < 2)
				values = new string[] { values.Length == 1 ? values [0] : "0", "0" };

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x = StringExtensions.ParseToDouble (values [0], currCulture) / Scale;
			object convertedVal = this.unitsConverter.Convert (x, targetType, parameter, culture);

			StringBuilder res = new StringBuilder ();
			char[] delims = unitsConverter.GetValuesSeparators ();

			res.AppendFormat ("{0}{1}", convertedVal, delims [0]);

			double y = StringExtensions.ParseToDouble (values [1], currCulture) / Scale;
			convertedVal = this.unitsConverter.Convert (y, targetType, parameter, culture);

			res.AppendFormat ("{0}", convertedVal);

			return res.ToString ();
		}

		/// <summary>
		/// Reads x and y from the first two pieces and multiplies each by 1000; unlike Convert it
		/// does not pad, so the text must hold both coordinates.
		/// </summary>
		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string str = value as string;

			char[] delims = unitsConverter.GetValuesSeparators ();
			string[] values = str.Split (delims, 5, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			StringBuilder res = new StringBuilder ();
			double x = (double)this.unitsConverter.ConvertBack (values [0], targetType, parameter, culture) * Scale;

			res.AppendFormat ("{0} ", x.ToString (currCulture));

			double y = (double)this.unitsConverter.ConvertBack (values [1], targetType, parameter, culture) * Scale;
			res.AppendFormat ("{0}", y.ToString (currCulture));

			return res.ToString ();
		}
	}

	/// <summary>
	/// Shows ';'-separated groups of space-separated numbers in the units converter's format
	/// without scaling, and holds the invariant separators the other converters use for stored
	/// text.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class GroupInputStringConverter : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor
		/// <summary>
		/// Stored text separates groups with ';' and values within a group with ' ', whatever
		/// separators the units converter uses for display.
		/// </summary>
		internal static readonly char[] InvariantGroupsSeparators = new char[] { ';' };
		internal static readonly char[] InvariantValuesSeparators = new char[] { ' ' };

		public GroupInputStringConverter (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		/// <summary>
		/// Follows the same steps as FastenerPosStringConverter.Convert without the division by
		/// 1000: with a ' ' delimiter, a units converter writing plain numbers and ';' among the
		/// display separators, "2 3;4" becomes "2 3 ; 4 ".
		/// </summary>
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string newStr = (value as string).Trim ();

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			string coordsStr;
			double coords;
			object convertedVal;
			char[] delims, separators;

			unitsConverter.GetSeparators (out separators, out delims); // Output delims will contain a single character.

			StringBuilder res = new StringBuilder ();

			IList<string> groups = newStr.Split (InvariantGroupsSeparators);

			int groupStartIndex = -1;

			foreach (var group in groups)
			{
				string[] values = group.Split (InvariantValuesSeparators, StringSplitOptions.RemoveEmptyEntries);

				string value2Convert = values.Length > 0 ? values[0] : null;

				foreach (var valueInStr in values)
				{
					value2Convert = valueInStr;
					int index = value2Convert.IndexOf ('*');

					if (index >= 0)
					{
						coordsStr = value2Convert.Substring (0, index);
						coords = StringExtensions.ParseToDouble (coordsStr, currCulture);

						convertedVal = this.unitsConverter.Convert (coords, targetType, parameter, culture);
						res.Append (convertedVal);

						string strWithUnity = value2Convert.Substring (index);

						res.AppendFormat ("{0}{1}", strWithUnity, delims[0]);
					}
					else
					{
						coords = StringExtensions.ParseToDouble (value2Convert, currCulture);
						convertedVal = this.unitsConverter.Convert (coords, targetType, parameter, culture);

						res.AppendFormat ("{0}{1}", convertedVal, delims[0]);
					}
				}

				groupStartIndex = newStr.IndexOfAny (InvariantGroupsSeparators, groupStartIndex + 1);

				if (groupStartIndex > -1)
				{
					string sep = newStr.Substring (groupStartIndex, 1);

					if (separators.Contains((sep[0])))
					{
						res.AppendFormat("{0} ", sep);
					}
					else
					{
						res.AppendFormat("{0} ", separators[0]);
					}
				}
			}

			return res.ToString ();

		}

		/// <summary>
		/// Reverses Convert without scaling; each value is passed to the units converter as split,
		/// without trimming, and its result must be a boxed double.
		/// </summary>
		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string str = value as string;

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;

			double coords;
			char[] separators, delims;
			this.unitsConverter.GetSeparators (out separators, out delims);

			StringBuilder res = new StringBuilder ();
			var groups = str.Split (separators);

			int groupStartIndex = -1;

			foreach (var group in groups)
			{
				var values = group.Split (delims, StringSplitOptions.RemoveEmptyEntries);

				string value2Convert = values.Length > 0 ? values[0] : null;

				foreach (var valueInStr in values)
				{
					value2Convert = valueInStr;

					int index = value2Convert.IndexOf ('*');

					if (index > -1)
					{
						coords = (double)this.unitsConverter.ConvertBack (value2Convert.Substring (0, index), targetType, parameter, culture);
						res.Append (coords.ToString (currCulture));

						string strWithUnity = value2Convert.Substring (index);

						res.AppendFormat ("{0} ", strWithUnity);
					}
					else
					{
						coords = (double)this.unitsConverter.ConvertBack (value2Convert, targetType, parameter, culture);
						res.AppendFormat ("{0} ", coords.ToString (currCulture));
					}
				}
				// Each found separator is written as the invariant ';' with a trailing space, so
				// stored text can be read back by Convert.
				groupStartIndex = str.IndexOfAny (separators, groupStartIndex + 1);

				if (groupStartIndex > -1)
				{
					string sep = str.Substring (groupStartIndex, 1);
					res.AppendFormat ("{0} ", InvariantGroupsSeparators[0]);
				}
			}

			return res.ToString ();
		}

		/// <summary>
		/// Decides the units from how the converter formats 0.01 with the "%" parameter, treating
		/// output that contains '/' as imperial.
		/// </summary>
		private static bool IsImperialUnit (IValueConverter converter)
		{
			return (converter.Convert (0.01, typeof (string), "%", null) as string).Contains ('/');
		}

		/// <summary>
		/// Imperial units get ';' as the value separator, all others a space.
		/// </summary>
		internal static char[] GetValuesSeparators (IValueConverter converter)
		{
			if (IsImperialUnit (converter))
			{
				return new char[] { ';' };
			}

			return new char[] { ' '};
		}
	}

	/// <summary>
	/// Shows a stored space-separated list of numbers, without scaling, joined by the units
	/// converter's first value delimiter, and reads such text back.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class ListOfDoubleStringConverter : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor

		public ListOfDoubleStringConverter (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value is returned as is, before the split would need a string.
			if (this.unitsConverter == null || value == null)
				return value;

			string[] values = (value as string).Split (GroupInputStringConverter.InvariantValuesSeparators, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x;
			object convertedVal;
			char[] delims = unitsConverter.GetValuesSeparators ();

			// The capacity is only a starting size; the builder grows as values are appended.
			StringBuilder res = new StringBuilder (values.Length * 3);

			foreach (string val in values)
			{
				x = StringExtensions.ParseToDouble (val, currCulture);
				convertedVal = this.unitsConverter.Convert (x, targetType, parameter, culture);
				// Each converted value is followed by the delimiter, so the text ends with one;
				// the split in ConvertBack drops the empty piece it leaves.
				res.AppendFormat ("{0}{1}", convertedVal, delims[0]);
			}

			return res.ToString ();
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string str = value as string;

			char[] delims = unitsConverter.GetValuesSeparators ();
			string[] values = str.Split (delims, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x;

			StringBuilder res = new StringBuilder (values.Length * 3);

			foreach (string val in values)
			{
				x = (double)this.unitsConverter.ConvertBack (val, targetType, parameter, culture);
				// Every stored number, the last included, is followed by a space, which the split
				// in Convert ignores.
				res.AppendFormat ("{0} ", x.ToString (currCulture));
			}

			return res.ToString ();
		}
	}

	/// <summary>
	/// Works like ListOfDoubleStringConverter with stored numbers 1000 times the shown ones: stored
	/// "2000 500" reaches the units converter as 2 and 0.5.
	/// </summary>
	[ValueConversion (typeof(string), typeof(string))]
	public class ListOfDoubleStringConverter1000 : IValueConverter
	{
		private IValueConverter unitsConverter; // Value converters get it in a constructor
		private const double Scale = 1000.0;

		public ListOfDoubleStringConverter1000 (IValueConverter unitsConverter)
		{
			this.unitsConverter = unitsConverter;
		}

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string[] values = (value as string).Split (GroupInputStringConverter.InvariantValuesSeparators, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x;
			object convertedVal;
			char[] delims = unitsConverter.GetValuesSeparators ();

			StringBuilder res = new StringBuilder (values.Length * 3);

			foreach (string val in values)
			{
				x = StringExtensions.ParseToDouble (val, currCulture) / Scale;
				convertedVal = this.unitsConverter.Convert (x, targetType, parameter, culture);
				res.AppendFormat ("{0}{1}", convertedVal, delims[0]);
			}

			return res.ToString ();
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (this.unitsConverter == null)
				return value;

			string str = value as string;

			char[] delims = unitsConverter.GetValuesSeparators ();
			string[] values = str.Split (delims, StringSplitOptions.RemoveEmptyEntries);

			var currCulture = System.Globalization.CultureInfo.InstalledUICulture;
			double x;

			StringBuilder res = new StringBuilder (values.Length * 3);

			foreach (string val in values)
			{
				// Reading back multiplies by 1000, so 0.5 from the units converter is stored as
				// "500 ".
				x = (double)this.unitsConverter.ConvertBack (val, targetType, parameter, culture) * Scale;
				res.AppendFormat ("{0} ", x.ToString (currCulture));
			}

			return res.ToString ();
		}
	}
}

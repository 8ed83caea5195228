using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace PrideZa.Views
{
	/// <summary>
	/// Belongs to design and check data view, replace text of empty 
	/// item/cross-section/etc. name by "Not assigned" text
	/// </summary>
	public class NotAssignedConverter : System.Windows.Data.IValueConverter
	{
		public NotAssignedConverter()
		{
		}

		#region IValueConverter
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Both null and any value whose text is empty count as not assigned.
			if ((value == null) || string.IsNullOrEmpty(value.ToString()))
			{
				return "(not assigned)";
			}
			// Non-empty values are returned unchanged, not as their string form.
			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Editing back always yields an empty string, so typed text never reaches the source.
			return "";
		}
		#endregion
	}
}

/*
 * One-way converter that shows a path as its file name without extension, so "C:\Data\Beam.xml"
 * becomes "Beam"; a value that cannot be converted is returned unchanged.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace ConModeler.PlugIn.View
{
	public class ProjectNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				return Path.GetFileNameWithoutExtension((string)value);
			}
			catch
			{
				return value;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

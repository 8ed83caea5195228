/*
 * One-way binding converter that turns marked strings into localized wizard resource text and
 * passes other values through as text.
 */
using ConModeler.Properties;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.PlugIn.NewConItemWizard
{
	internal class ResourceKeyToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			string text = value.ToString();
			// Any text containing the marker loses only its first character before lookup, so
			// "#LNGTitle" looks up "LNGTitle".
			if (text.Contains("#LNG"))
			{
				string resourceKey = text.Substring(1, text.Length - 1);
				return Wizard.ResourceManager.GetString(resourceKey);
			}
			return text;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

/*
 * WPF converter that collapses an element when the bound value's text equals AnalysisCheckType.All
 * and shows it for anything else, null included. ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

using ConModeler.ConnectionPlugIn;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class AnalysisTypeToVisibilityConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Comparing ToString results lets either the enum value or its name as a string match.
			if (value?.ToString() == ConnectionHeaderData.AnalysisCheckType.All.ToString())
				return Visibility.Collapsed;
			return Visibility.Visible;

		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

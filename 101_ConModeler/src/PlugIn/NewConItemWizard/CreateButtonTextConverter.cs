/*
 * Picks the create button caption from a bound boolean: true gives Resource.CreateProject and
 * false gives Resource.CreateConnection. ConvertBack is unsupported.
 */
using System;
using System.Windows.Data;
using ConModeler.Properties;

namespace ConModeler.PlugIn.NewConItemWizard
{
	class CreateButtonTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The unboxing cast throws when the bound value is null or is not a bool.
			if ((bool)value)
				return Resource.CreateProject;
			else
				return Resource.CreateConnection;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

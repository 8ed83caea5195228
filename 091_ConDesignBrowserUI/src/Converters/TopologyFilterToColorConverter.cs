/*
 * Picks MatchParameterColor when the bound TopologyFilter equals the one given as converter
 * parameter, else DefaultColor. Since Any equals None, each matches the other. Both brushes start
 * null on the shared Instance until assigned.
 */
using System;
using System.Windows.Data;

namespace ConDesignBrowserUI.Converters
{
	using ConDesignBrowserUI.ViewModel;
	using System.Globalization;
	using System.Windows.Media;

	public sealed class TopologyFilterToColorConverter : IValueConverter
	{
		private static IValueConverter instance;

		public static IValueConverter Instance => instance ?? (instance = new TopologyFilterToColorConverter());

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((TopologyFilter)value == (TopologyFilter)parameter)
			{
				return this.MatchParameterColor;
			}

			return this.DefaultColor;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
			throw new NotImplementedException();

		public SolidColorBrush MatchParameterColor { get; set; }

		public SolidColorBrush DefaultColor { get; set; }
	}
}

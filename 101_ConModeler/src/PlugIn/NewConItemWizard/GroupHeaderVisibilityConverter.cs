/*
 * Shows a group header only for a GroupItem whose Parent is null and collapses it otherwise. A
 * value of another type fails the cast, and null fails on Parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;

namespace ConModeler.PlugIn.NewConItemWizard
{
	class GroupHeaderVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (((GroupItem)value).Parent == null)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

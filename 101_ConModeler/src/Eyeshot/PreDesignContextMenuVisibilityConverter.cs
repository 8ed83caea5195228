/*
 * Turns a list of pre-design categories into a Visibility, choosing between a single button and a
 * submenu. With "button", the button is visible only for exactly one category; with "submenu", the
 * submenu is visible only for more than one, so an empty list collapses both. A null value, a
 * target other than Visibility, a non-Category list, or a missing or unknown parameter yields
 * null.
 */
using SyneLin.Connections.PDesign;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace ConModeler.Eyeshot
{
    internal class PreDesignContextMenuVisibilityConverter : IValueConverter
    {
        public const string ButtonOption = "button";
        public const string SubmenuOption = "submenu";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || targetType != typeof(System.Windows.Visibility))
            {
                return null;
            }   

            var list = value as IList<Category>;
            if (list == null)
            {
                return null;
            }

            var convertParameter = parameter as string;
            if (convertParameter == null)
            {
                return null;
            }

            switch (convertParameter)
            {
                case ButtonOption:
                    // For example, three categories give Collapsed here and Visible for the
                    // submenu case.
                    return list.Count == 1 ? Visibility.Visible : Visibility.Collapsed;
                case SubmenuOption:
                    return list.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Maps a StrutAngleMethod value to a label for WPF bindings. Min and Max each return a text from
 * Resources, and any other member returns an empty string. Only this direction is supported:
 * ConvertBack throws NotSupportedException.
 */
using GALVENO.Services.Concrete;
using PrideZa.Translation;
using System;
using System.Windows;
using System.Windows.Data;


namespace GALVENO.ConcServicePresentation.Presenters
{
    [ValueConversion(typeof(StrutAngleMethod), typeof(string))]
    public class StrutAngleMethodConverter : IValueConverter
    {
        #region Constructor

        public StrutAngleMethodConverter()
        {
        }
        #endregion

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            ResourceDictionary res = new ResourceDictionary();
            res.Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml");
            // This is an unboxing cast, so a null value throws NullReferenceException here instead
            // of reaching the default case.
            switch ((StrutAngleMethod)value)
            {
                case StrutAngleMethod.Min:
                    return Resources.CodeValuesDictionary_MinStrutAngle;
                case StrutAngleMethod.Max:
                    return Resources.CodeValuesDictionary_MaxStrutAngle;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Implemented explicitly, so ConvertBack is reachable only through IValueConverter. A
        /// two-way binding that pushes a value back throws.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

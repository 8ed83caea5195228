namespace PrideZa.SMember.Views;

using System;
using System.Globalization;
using System.Windows.Data;

/// <summary>
/// Converter for local strain values.
/// </summary>
public sealed class LocalStrainConverter : IValueConverter
{
    public LocalStrainConverter()
    {
    }

    private static IValueConverter? instance;

    /// <summary>
    /// Gets an instance of the local strain converter.
    /// </summary>
    public static IValueConverter Instance
    {
        // The instance is created lazily without locking, which relies on bindings being resolved
        // on the UI thread.
        get { return instance ??= new LocalStrainConverter(); }
    }

    /// <inheritdoc/>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a boxed double, otherwise the cast throws. Scaling by 100 turns a
        // strain of 0.0015 into 0.15.
        var val = (double)value * 100;

        return val.ToString(Page.UpdateDirectory(10447));
    }

    /// <inheritdoc/>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

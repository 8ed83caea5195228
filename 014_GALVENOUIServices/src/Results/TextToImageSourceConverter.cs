/*
 * Value converter that renders the text in its converter parameter into a small bitmap; the bound
 * value itself is ignored.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Services.Results
{
  public class TextToImageSourceConverter : IValueConverter
  {
    private static IValueConverter instance;

    public static IValueConverter Instance
    {
      get { return instance ?? (instance = new TextToImageSourceConverter()); }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (parameter is string text)
      {
        TextBlock tb = new TextBlock
        {
          Text = text
        };
        // The TextBlock is not in a visual tree, so it is measured and arranged by hand to get a
        // layout before it is rendered.
        tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        tb.Arrange(new Rect(tb.DesiredSize));
        tb.UpdateLayout();
        
        // The bitmap is fixed at 16 by 16 pixels at 96 DPI, whatever the text's measured size.
        RenderTargetBitmap bmp = new RenderTargetBitmap(16, 16, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
        bmp.Render(tb);
        return bmp;
      }

      return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

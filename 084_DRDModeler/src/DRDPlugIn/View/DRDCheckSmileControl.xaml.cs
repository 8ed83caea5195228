/*
 * Shows one of four images for a check result: a query image while no result exists, an ok or
 * warning image when the value is within the limit, and a failing image when it exceeds it. A
 * change to any of the four dependency properties, or to the DataContext, calls SetPicture, which
 * recomputes every image from the current values.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View
{
  public partial class DRDCheckSmileControl : UserControl
  {
    public static DependencyProperty CheckValueProperty;
    public static DependencyProperty CheckLimitValueProperty;
    public static DependencyProperty IsCalculatedProperty;
    public static DependencyProperty IsWarningProperty;

    /// <summary>
    /// IsCalculated and IsWarning reuse the CheckValue callback, since every callback only redraws.
    /// Defaults are 0 for the value, 1 for the limit and false for both flags.
    /// </summary>
    static DRDCheckSmileControl()
    {
      CheckValueProperty = DependencyProperty.Register("CheckValue", typeof(double), typeof(DRDCheckSmileControl),
    new PropertyMetadata(0.0, new PropertyChangedCallback(OnCheckValueChange)));

      CheckLimitValueProperty = DependencyProperty.Register("CheckLimitValue", typeof(double), typeof(DRDCheckSmileControl),
        new PropertyMetadata(1.0, new PropertyChangedCallback(OnCheckLimitValueChange)));

      IsCalculatedProperty = DependencyProperty.Register("IsCalculated", typeof(bool), typeof(DRDCheckSmileControl),
        new PropertyMetadata(false, new PropertyChangedCallback(OnCheckValueChange)));

      IsWarningProperty = DependencyProperty.Register("IsWarning", typeof(bool), typeof(DRDCheckSmileControl),
        new PropertyMetadata(false, new PropertyChangedCallback(OnCheckValueChange)));
    }

    public DRDCheckSmileControl()
    {
      this.InitializeComponent();

      this.DataContextChanged += OnDataContextChanged;
    }

    public double CheckValue
    {
      get { return (double)this.GetValue(CheckValueProperty); }
      set { this.SetValue(CheckValueProperty, value); }
    }

    public double CheckLimitValue
    {
      get { return (double)this.GetValue(CheckLimitValueProperty); }
      set { this.SetValue(CheckLimitValueProperty, value); }
    }

    public bool IsCalculated
    {
      get { return (bool)this.GetValue(IsCalculatedProperty); }
      set { this.SetValue(IsCalculatedProperty, value); }
    }

    public bool IsWarning
    {
      get { return (bool)this.GetValue(IsWarningProperty); }
      set { this.SetValue(IsWarningProperty, value); }
    }

    static void OnCheckValueChange(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as DRDCheckSmileControl).SetPicture();
    }

    static void OnCheckLimitValueChange(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as DRDCheckSmileControl).SetPicture();
    }

    static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as DRDCheckSmileControl).SetPicture();
    }

    /// <summary>
    /// Sets all four visibilities each time, so exactly one image stays visible, whichever property
    /// triggered the redraw.
    /// </summary>
    void SetPicture()
    {
      double val = CheckValue;
      double limVal = CheckLimitValue;

      if (!IsCalculated || double.IsNaN(val))
      {
        imgQuery.Visibility = Visibility.Visible;
        imgOk.Visibility = Visibility.Collapsed;
        imgNo.Visibility = Visibility.Collapsed;
        imgWarning.Visibility = Visibility.Collapsed;
      }
      else
      {
        // Passes when the value exceeds the limit by less than 0.00001: value 1.000005 against
        // limit 1.0 gives 0.000005 and passes, while 1.00002 gives 0.00002 and fails. A NaN limit
        // makes the comparison false, so the failing image shows.
        if (val - limVal < 0.00001)
        {
          imgQuery.Visibility = Visibility.Collapsed;
          // IsWarning swaps the ok image for the warning image on a passing check and has no
          // effect on a failing one.
          imgOk.Visibility = IsWarning ? Visibility.Collapsed : Visibility.Visible;
          imgNo.Visibility = Visibility.Collapsed;
          imgWarning.Visibility = IsWarning? Visibility.Visible : Visibility.Collapsed;
        }
        else
        {
          imgQuery.Visibility = Visibility.Collapsed;
          imgOk.Visibility = Visibility.Collapsed;
          imgNo.Visibility = Visibility.Visible;
          imgWarning.Visibility = Visibility.Collapsed;
        }
      }
    }
  }
}

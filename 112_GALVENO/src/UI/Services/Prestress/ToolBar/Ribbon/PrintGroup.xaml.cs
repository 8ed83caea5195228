/*
 * Ribbon group that loads its XAML and exposes a bindable PrintVisibility dependency property that
 * defaults to Collapsed until a binding, style or caller sets it.
 */
using System.Windows;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  public partial class PrintGroup
  {
    /// <summary>
    /// The CLR property below only forwards to GetValue and SetValue.
    /// </summary>
    public static readonly DependencyProperty PrintVisibilityProperty = DependencyProperty.Register(
        "PrintVisibility", typeof(Visibility), typeof(PrintGroup), new FrameworkPropertyMetadata(Visibility.Collapsed));

    public Visibility PrintVisibility
    {
      get => (Visibility)GetValue(PrintVisibilityProperty);
      set => SetValue(PrintVisibilityProperty, value);
    }

    public PrintGroup()
    {
      this.InitializeComponent();
    }
  }
}

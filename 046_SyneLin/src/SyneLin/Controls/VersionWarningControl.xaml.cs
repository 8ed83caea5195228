/*
 * Displays a host-supplied list of objects through Contents and turns its two buttons into the
 * ContinueClicked and CancelClicked events, leaving the decision to the host.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for VersionWarningControl.xaml
  /// </summary>
  public partial class VersionWarningControl : UserControl
  {
    /// <summary>
    /// No default value is given, so Contents stays null until the host sets it.
    /// </summary>
    public static readonly DependencyProperty ContentsProperty =
      DependencyProperty.Register("Contents", typeof(IEnumerable<object>), typeof(VersionWarningControl));

    public VersionWarningControl()
    {
      this.InitializeComponent();
    }

    public IEnumerable<object> Contents
    {
      get { return (IEnumerable<object>)this.GetValue(ContentsProperty); }
      set { this.SetValue(ContentsProperty, value); }
    }

    public event EventHandler ContinueClicked;

    public event EventHandler CancelClicked;

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Raised only when a handler is attached, so with no handlers the click does nothing.
      if (ContinueClicked != null)
        ContinueClicked(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raises CancelClicked the same way, with EventArgs.Empty.
    /// </summary>
    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      if (CancelClicked != null)
        CancelClicked(this, EventArgs.Empty);
    }
  }
}

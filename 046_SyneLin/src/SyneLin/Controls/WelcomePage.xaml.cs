/*
 * Start page that shows host-supplied content, carries a ShowAtStartup flag that defaults to true,
 * and reports its button click through CloseClicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for WelcomePage.xaml
  /// </summary>
  public partial class WelcomePage : UserControl
  {
    /// <summary>
    /// This property is owned by WelcomePage under the same name as the inherited content property,
    /// so it is a distinct property from ContentControl.ContentProperty.
    /// </summary>
    public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(WelcomePage));

    /// <summary>
    /// Defaults to true, so the flag reads as set until something turns it off.
    /// </summary>
    public static readonly DependencyProperty ShowAtStartupProperty =
      DependencyProperty.Register("ShowAtStartup", typeof(bool), typeof(WelcomePage), new PropertyMetadata(true));
    public WelcomePage()
    {
      this.InitializeComponent();
    }

    public event EventHandler CloseClicked;

    public object Content
    {
      get { return GetValue(ContentProperty); }
      set { SetValue(ContentProperty, value); }
    }

    public bool ShowAtStartup
    {
      get { return (bool)GetValue(ShowAtStartupProperty); }
      set { SetValue(ShowAtStartupProperty, value); }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (CloseClicked != null)
      {
        CloseClicked(this, EventArgs.Empty);
      }
    }
  }
}

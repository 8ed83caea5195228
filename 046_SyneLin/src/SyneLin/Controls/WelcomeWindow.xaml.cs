using System.Windows;

using GALVENO.UI.Common.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for WelcomeWindow.xaml
  /// </summary>
  public sealed partial class WelcomeWindow : Window
  {
    private bool canClose;

    public WelcomeWindow()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The system menu can only be changed once the window handle exists.
    /// </summary>
    protected override void OnSourceInitialized(System.EventArgs e)
    {
      base.OnSourceInitialized(e);
      // Hide the SysMenu -- This call invalidates the whole window.
      this.HideSysMenu();
    }

    /// <summary>
    /// Hides Window.Close, so only calls through this type can close the window; other close
    /// requests are cancelled.
    /// </summary>
    public new void Close()
    {
      this.canClose = true;
      base.Close();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing(e);
      // Set after the base call, so the cancel decision made here is final.
      e.Cancel = (this.canClose == false);
    }
  }
}

/*
 * Title-bar button that toggles its host window between maximized and restored through
 * SystemCommands after the base click handling. Its default style is keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;


namespace SyneLin.WsBase
{
  public sealed class WsMaximizeButton : WsSystemButton
  {
    static WsMaximizeButton()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(WsMaximizeButton), new FrameworkPropertyMetadata(typeof(WsMaximizeButton)));
    }

    public WsMaximizeButton()
      : base()
    {
    }

    protected override void OnClick()
    {
      base.OnClick();
      Window win = Window.GetWindow(this);
      if (win.WindowState == WindowState.Maximized)
        SystemCommands.RestoreWindow(win);
      else
        SystemCommands.MaximizeWindow(win);
    }
  }
}

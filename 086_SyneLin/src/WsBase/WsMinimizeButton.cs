/*
 * Title-bar button that minimizes its containing window through SystemCommands after the base
 * click handling; its default style is keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase
{
  public sealed class WsMinimizeButton : WsSystemButton
  {
    static WsMinimizeButton()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(WsMinimizeButton), new FrameworkPropertyMetadata(typeof(WsMinimizeButton)));
    }

    public WsMinimizeButton()
      : base()
    {
    }

    protected override void OnClick()
    {
      base.OnClick();
      SystemCommands.MinimizeWindow(Window.GetWindow(this));
    }
  }
}

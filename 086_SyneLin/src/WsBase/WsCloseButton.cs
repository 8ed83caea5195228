/*
 * A title-bar close button for undecorated windows: after the normal click handling it closes the
 * window that contains it.
 */
using System.Windows;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Close button for windows without decoration
    /// </summary>
    public class WsCloseButton : WsSystemButton
    {
        static WsCloseButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WsCloseButton), new FrameworkPropertyMetadata(typeof(WsCloseButton)));
        }
        public WsCloseButton()
        {
        }

        protected override void OnClick()
        {
            base.OnClick();
            // Window.GetWindow finds the window hosting the button.
            SystemCommands.CloseWindow(Window.GetWindow(this));
        }

    }
}

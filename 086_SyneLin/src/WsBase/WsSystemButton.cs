using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase
{
  /// <summary>
  /// Helper class: min/max/close controls
  /// </summary>
  public class WsSystemButton : Button
  {
    /// <summary>
    /// Adds no behaviour. Subclasses set their own default style and click action.
    /// </summary>
    public WsSystemButton()
      : base()
    {
    }
  }
}

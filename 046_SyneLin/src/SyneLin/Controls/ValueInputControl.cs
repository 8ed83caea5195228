using System.Windows.Controls;
using System.Windows.Input;
namespace SyneLin.Controls
{
  /// <summary>
  /// TextBox whose key handling is unchanged from the base class.
  /// </summary>
  public class ValueInputControl : TextBox
  {
    /// <summary>
    /// Initializes a new instance of the ValueInputControl class.
    /// </summary>
    public ValueInputControl()
    {
    }

    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
      base.OnPreviewKeyUp(e);
    }
  }
}

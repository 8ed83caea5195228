using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// The control is used to show a group of buttons with toggled on/off state.
  /// Selected button is depressed, other buttons are released.
  /// The content of buttons is specified by the <see cref="ItemsSource"/> property as <see cref="string"/> type.
  /// </summary>
  public partial class ButtonSwitchControl : ListBox
  {
    /// <summary>
    /// All the behaviour of this control is defined in its XAML; the code-behind only loads it.
    /// </summary>
    public ButtonSwitchControl() : base()
    {
      InitializeComponent();

    }

  }
}

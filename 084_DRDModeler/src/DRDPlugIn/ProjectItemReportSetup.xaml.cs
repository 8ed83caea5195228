/*
 * Code-behind for a WPF user control that loads its XAML layout and, in a key handler, makes the
 * Return key act like Tab inside a Telerik numeric up-down by moving keyboard focus to the next
 * element.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;


namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic for ProjectItemReportSetup.xaml
  /// </summary>
  public partial class ProjectItemReportSetup : UserControl
  {
    public ProjectItemReportSetup()
    {
      InitializeComponent();
    }
        private void TelerikNumUpDownKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (e.Source is Telerik.Windows.Controls.RadNumericUpDown)
                {
                    TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                    // Wrapped lets focus cycle back to the first element instead of stopping at
                    // the last focusable one.
                    request.Wrapped = true;
                    // Focus moves from whatever element currently holds keyboard focus, which can
                    // be an inner part of the up-down rather than the sender, and nothing happens
                    // when that is not a UIElement.
                    UIElement focusedElement = Keyboard.FocusedElement as UIElement;
                    if (focusedElement != null)
                    {
                        focusedElement.MoveFocus(request);
                    }
                }
            }
        }
    }
}

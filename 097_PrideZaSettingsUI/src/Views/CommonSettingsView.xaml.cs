/*
 * Code-behind for the common settings view that lets Enter take focus away from a text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views
{
    /// <summary>
    /// Interaction logic for CommonSettingsView.xaml
    /// </summary>
    public partial class CommonSettingsView : UserControl
    {
        public CommonSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Enter, keyboard focus is cleared and logical focus moves off the text box. A
        /// TextBox.Text binding with the default LostFocus trigger updates its source at that
        /// moment.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var textBox = sender as TextBox;
                
                Keyboard.ClearFocus();
                var parent = (FrameworkElement)textBox.Parent;
                // Walks up the logical tree and stops at the first focusable input ancestor, or at
                // the first ancestor that is not an IInputElement. It yields null when the tree
                // runs out.
                while (parent != null && parent is IInputElement && !((IInputElement)parent).Focusable)
                {
                    parent = (FrameworkElement)parent.Parent;
                }

                DependencyObject scope = FocusManager.GetFocusScope(textBox);
                // Logical focus is set inside the text box's own focus scope. A null parent clears
                // the focused element of that scope.
                FocusManager.SetFocusedElement(scope, parent);
            }
        }
    }

}

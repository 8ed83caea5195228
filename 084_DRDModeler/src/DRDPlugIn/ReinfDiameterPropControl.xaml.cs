/*
 * Serves as a property-grid editor for a reinforcement diameter, with a numeric text box, a string
 * text box and up and down buttons. SetFocus picks which box to focus from the view model's code
 * type. While either box has keyboard focus, the mouse wheel over it runs the up or down button's
 * command. Enter in the numeric box moves focus onward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CI.ControlLibraryWpf.EditCtrls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for ReinfDiameterPropControl.xaml
    /// </summary>
    public partial class ReinfDiameterPropControl : UserControl, ICustomPGEditorControl
    {
        public ReinfDiameterPropControl()
        {
            InitializeComponent();

            txtBox.KeyUp  += txtBox_KeyUp;
            txtBox.MouseWheel += new MouseWheelEventHandler(txtBox_MouseWheel);
            txtBoxStr.MouseWheel += new MouseWheelEventHandler(txtBox_MouseWheel);
        }

        public void SetFocus()
        {
            var viewModel = this.DataContext as ReinfDiameterPropertyVM;
            if (viewModel != null)
            {
                // Only the EC code type uses the string box; any other type, or a DataContext that
                // is not a ReinfDiameterPropertyVM, focuses the numeric box.
                if (viewModel.Type == SyneLin.WsLibCssService.CodeType.EC)
                {
                    txtBoxStr.Focus();
                    return;
                }
            }
            txtBox.Focus();
        }

        private void txtBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.FocusedElement == txtBox || Keyboard.FocusedElement == txtBoxStr)
            {
                // mame focus, nyni muzeme neco delat
                if (e.Delta > 0)
                {
                    if (this.upBtn.Command != null)
                    {
                        this.upBtn.Command.Execute(null);
                    }
                }
                else
                {
                    // A wheel delta of zero or below steps down through the down button's command.
                    if (this.downBtn.Command != null)
                    {
                        this.downBtn.Command.Execute(null);
                    }
                }
                // Marking the event handled stops it from reaching parent controls, so the
                // surrounding view does not scroll while the value steps.
                e.Handled = true;
            }
        }

        private void txtBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter moves focus to the next element to the right; this handler is attached
                // only to the numeric box, not to the string box.
                this.txtBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
            }
        }
    }
}

/*
 * Turns button clicks and checkbox changes from the control's XAML into plain events for hosting
 * code to subscribe to. Each handler raises its event only when a subscriber exists, and always
 * passes EventArgs.Empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
    public partial class CheckWeldsWarningControl : UserControl
    {
        public CheckWeldsWarningControl()
        {
            this.InitializeComponent();
        }

        public event EventHandler WeldSelectedPlates;

        public event EventHandler Cancel_Clicked;

        public event EventHandler CheckBoxOperation_Checked_Clicked;

        public event EventHandler CheckBoxOperation_UnChecked_Clicked;

        public event EventHandler SelectAll_Clicked;

        public event EventHandler UnselectAll_Clicked;

        private void WeldSelectedPlatesButton_Click(object sender, RoutedEventArgs e)
        {
            WeldSelectedPlates?.Invoke(this, EventArgs.Empty);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Cancel_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void CheckBoxOperation_Checked(object sender, RoutedEventArgs e)
        {
            // Unlike the button events, both checkbox events pass the originating checkbox as
            // sender instead of this control, so subscribers can tell which checkbox changed.
            CheckBoxOperation_Checked_Clicked?.Invoke(sender, EventArgs.Empty);
        }

        private void CheckBoxOperation_UnChecked(object sender, RoutedEventArgs e)
        {
            CheckBoxOperation_UnChecked_Clicked?.Invoke(sender, EventArgs.Empty);
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            SelectAll_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void UnselectAllButton_Click(object sender, RoutedEventArgs e)
        {
            UnselectAll_Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}

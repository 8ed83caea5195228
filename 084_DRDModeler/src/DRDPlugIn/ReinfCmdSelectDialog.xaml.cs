/*
 * Offers reinforcement commands as buttons in a modal dialog. The chosen command string goes to
 * the callback given to the constructor, and then DialogResult is set to true; Cancel sets it to
 * false.
 */
using SyneLin.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for ReinfCmdSelectDialog.xaml
    /// </summary>
    public partial class ReinfCmdSelectDialog : ModalDialogWindow
    {
        /// <summary>
        /// This flag is set on the first command click, so later clicks, such as the second half of
        /// a double click, neither call the callback again nor set the result twice.
        /// </summary>
        bool bClick = false;
        System.Action<string> myCallback;
        public ReinfCmdSelectDialog(Action<string> callback)
        {
            this.InitializeComponent();

            this.myCallback = callback;

            System.Windows.ResourceDictionary dict = GALVENO.CommonUI.Controls.TelerikStyles.GetTelerikStyles(new System.Windows.Size(90, 90), 10);
            if (dict != null)
                this.Resources.MergedDictionaries.Add(dict);
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ActionCommandClick(object sender, RoutedEventArgs e)
        {
            if (!bClick)
            {
                bClick = true;
                if (this.myCallback != null)
                {
                    // Each command button's DataContext must be a string, because that string is
                    // what the callback receives.
                    this.myCallback((string)((Telerik.Windows.Controls.RadButton)sender).DataContext);
                }
                this.DialogResult = true;
            }
        }
    }
}

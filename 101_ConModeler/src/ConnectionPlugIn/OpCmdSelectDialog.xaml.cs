/*
 * Modal dialog with one image button per operation. The first click on any enabled button passes
 * that button's CommandParameter string to the callback and closes the dialog with DialogResult
 * true. Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SyneLin.Controls;
using System.Diagnostics.Contracts;
namespace ConModeler.ConnectionPlugIn
{
    public partial class OpCmdSelectDialog : ModalDialogWindow
    {
        /// <summary>
        /// Set by the first click, so clicks that arrive before the dialog closes neither call the
        /// callback again nor set DialogResult again.
        /// </summary>
        private bool bClick = false;

        public OpCmdSelectDialog(Action<string> callback)
        {
            InitializeComponent();

            //styles

            ResourceDictionary rdTemp = ImageSelectionButtonStyle.GetRadButtonStyle(new Size(90, 90), 10);
            if (rdTemp != null)
            {
                this.Resources.MergedDictionaries.Add(rdTemp);
            }
            foreach (var item in this.myBox.Children)
            {
                Telerik.Windows.Controls.RadButton btn = item as Telerik.Windows.Controls.RadButton;
                // Buttons that are disabled at construction never get the handler; a
                // CommandParameter that is not a string reaches the callback as null.
                if (btn != null && btn.IsEnabled)
                {
                    btn.Click += (s, e) =>
                           {
                               if (!bClick)
                               {
                                   bClick = true;
                                   if (callback != null)
                                   {
                                       callback(((Telerik.Windows.Controls.RadButton)s).CommandParameter as string);
                                   }
                                   DialogResult = true;
                               }
                           };
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}

/*
 * Window that, in OnSourceInitialized after WPF has created its native window, calls
 * HideMinimizeAndMaximizeButtons.
 */
using GALVENO.UI.Common.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
    public partial class CheckWeldsWindow : Window
    {
        public CheckWeldsWindow()
        {
            this.InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            this.HideMinimizeAndMaximizeButtons();
        }

    }
}

/*
 * Code-behind for a presenter that loads its XAML layout and sends a clicked button's Tag to the
 * line type selector.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GALVENO.UI.Services.Prestress.Util;
using Prism.Commands;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Controls.ElementPresenters;
using CI.Geometry2D;
using GALVENO.PrestressCalculations.Loads;
using CI.Geometry3D;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.ViewModels;

namespace GALVENO.UI.Services.Prestress.Presenters {
    /// <summary>
    /// Interaction logic for TendonPresentationView.xaml
    /// </summary>
    public partial class TendonPresentationView {
        public TendonPresentationView() {
            InitializeComponent();
        }

        /// <summary>
        /// Reads Tag from the sender after an as cast to FrameworkElement. The handler therefore
        /// expects only FrameworkElement senders, and whatever object the XAML places in Tag is
        /// what the selector receives.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            var senderAsFrameworkElement = sender as FrameworkElement;
            ShowLineTypeSelector(senderAsFrameworkElement.Tag);
        }
    }
}

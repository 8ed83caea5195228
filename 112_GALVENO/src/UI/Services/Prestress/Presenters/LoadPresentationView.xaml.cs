/*
 * Code-behind for a settings page presenter that loads its XAML layout and routes button clicks to
 * the line type selector.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common.Controls.ElementPresenters;
using GALVENO.UI.Services.Prestress.ViewModels;
using Prism.Commands;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Commands.PropertyGrid;
using CI.Geometry2D;
using GALVENO.PrestressCalculations.Loads;
using CI.Geometry3D;
using GALVENO.UI.Services.Prestress.Properties;
using Point = System.Windows.Point;

namespace GALVENO.UI.Services.Prestress.Presenters {
    public partial class LoadPresentationView : SettingsPagePresenter {
        public LoadPresentationView() {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the clicked element's Tag to ShowLineTypeSelector. The sender must be a
        /// FrameworkElement, because the as cast yields null for any other type before Tag is read.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            var senderAsFrameworkElement = sender as FrameworkElement;
            ShowLineTypeSelector(senderAsFrameworkElement.Tag);
        }
    }
}

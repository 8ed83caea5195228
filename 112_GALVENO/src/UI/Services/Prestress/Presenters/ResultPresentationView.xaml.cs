/*
 * Code-behind for a settings page presenter that loads its XAML layout and opens the line type
 * selector for clicked buttons.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common.Controls.ElementPresenters;
using GALVENO.UI.Services.Prestress.Views;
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
    public partial class ResultPresentationView : SettingsPagePresenter {
        public ResultPresentationView() {
            InitializeComponent();
        }

        /// <summary>
        /// Forwards the Tag of the clicked element to ShowLineTypeSelector. This requires the
        /// sender to be a FrameworkElement, since the as cast gives null otherwise and Tag is then
        /// read from it.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            var senderAsFrameworkElement = sender as FrameworkElement;
            ShowLineTypeSelector(senderAsFrameworkElement.Tag);
        }
    }
}

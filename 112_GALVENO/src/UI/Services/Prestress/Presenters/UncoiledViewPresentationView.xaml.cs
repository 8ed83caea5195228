/*
 * Code-behind for a settings page presenter that only loads its XAML layout and adds no handlers
 * of its own.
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
    /// Interaction logic for UncoiledViewPresentationView.xaml
    /// </summary>
    public partial class UncoiledViewPresentationView : SettingsPagePresenter {
        public UncoiledViewPresentationView() {
            InitializeComponent();
        }
    }
}

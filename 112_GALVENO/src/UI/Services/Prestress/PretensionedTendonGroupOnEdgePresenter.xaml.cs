/*
 * Code-behind for the pretensioned tendon group on edge view. It configures a 2D scene at
 * construction. On load it runs the view model's post-load check and calls ZoomAll on the scene.
 * Each DataContext change re-applies the text formats of nine unit elements.
 */
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    public partial class PretensionedTendonGroupOnEdgePresenter : UserControl
    {
        public PretensionedTendonGroupOnEdgePresenter()
        {
            this.InitializeComponent();
            // Sets the coordinate shape flag to NONE before any content is shown.
            this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NONE;
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // If the DataContext is null or of another type, the check is skipped, but the zoom
            // still runs.
            var sourceGeometry = DataContext as TendonSourceGeometryPretensionedGroupOnEdgeViewModel;
            sourceGeometry?.CheckAfterLoaded();
            sceneControl2D.PresenterScene.ZoomAll(3);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Refresh content - meric, thickness etc.
            var format = UnitA.TextFormat;
            // Setting an empty format before restoring the old one turns each re-assignment into a
            // real change, so whatever reacts to TextFormat updates runs again for the new
            // context. The same is repeated for UnitA through UnitI.
            UnitA.TextFormat = string.Empty;
            UnitA.TextFormat = format;
            format = UnitB.TextFormat;
            UnitB.TextFormat = string.Empty;
            UnitB.TextFormat = format;
            format = UnitC.TextFormat;
            UnitC.TextFormat = string.Empty;
            UnitC.TextFormat = format;
            format = UnitD.TextFormat;
            UnitD.TextFormat = string.Empty;
            UnitD.TextFormat = format;
            format = UnitE.TextFormat;
            UnitE.TextFormat = string.Empty;
            UnitE.TextFormat = format;
            format = UnitF.TextFormat;
            UnitF.TextFormat = string.Empty;
            UnitF.TextFormat = format;
            format = UnitG.TextFormat;
            UnitG.TextFormat = string.Empty;
            UnitG.TextFormat = format;
            format = UnitH.TextFormat;
            UnitH.TextFormat = string.Empty;
            UnitH.TextFormat = format;
            format = UnitI.TextFormat;
            UnitI.TextFormat = string.Empty;
            UnitI.TextFormat = format;
        }
    }
}

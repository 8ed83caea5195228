/*
 * Edits one beam span's data and draws a 2D sketch of it. Both the Loaded handler and
 * ModelItemChanged events go through RefreshScene, which clears the shared scene, has
 * BeamDataPresenter fill it from the IBeamDataEc2 DataContext, then repaints and zooms to fit.
 * Choosing Cantilever in either support-condition selector hides two RowDefinitions and the grid
 * rows named in that handler; any other choice shows them again. When RcsModeler is set, the
 * control is enabled only if the modeler offers CrackCalculation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    ///     Interaction logic for BeamDataEc2Control.xaml
    /// </summary>
    public partial class BeamDataEc2Control
    {
        /// <summary>
        /// One scene object is reused for every redraw, so RefreshScene clears it first to keep old
        /// shapes from piling up.
        /// </summary>
        private readonly CI.SceneDrw2D.Scene2D _scene = new CI.SceneDrw2D.Scene2D();

        public BeamDataEc2Control()
        {
            InitializeComponent();
            SceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.CoordShape;
            // Handling the routed event on this control lets changes raised from its child inputs
            // reach OnModelItemChanged.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }
        /// <summary>
        /// When this is null, Loaded leaves IsEnabled as it is.
        /// </summary>
        public IRcsModeler RcsModeler { get; set; }

        private void SupportConditionLeft_Changed(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems, as when the selection is cleared, changes no rows.
            if (e.AddedItems.Count > 0)
            {
                bool visibility = true;
                // The cast expects ValueDescriptionPair items; any other item type throws
                // InvalidCastException.
                if (((ValueDescriptionPair)e.AddedItems[0]).Key.Equals(TypeOfSupportConditions.Cantilever))
                {
                    visibility = false;
                }

                // For Cantilever, supportR and widthR get zero height and grid rows 4 and 5
                // collapse; any other key restores them.
                RowVisibility(supportR, visibility);
                RowVisibility(widthR, visibility);

                IList<int> indexes = new List<int> { 4, 5 };
                VisibilityControlOnRows(indexes, visibility);
            }
        }

        private void SupportConditionRight_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                bool visibility = true;
                if (((ValueDescriptionPair)e.AddedItems[0]).Key.Equals(TypeOfSupportConditions.Cantilever))
                {
                    visibility = false;
                }

                RowVisibility(supportL, visibility);
                RowVisibility(widthL, visibility);

                // Same as the left handler, but for supportL, widthL and grid rows 2 and 3.
                IList<int> indexes = new List<int> { 2, 3 };
                VisibilityControlOnRows(indexes, visibility);
            }
        }

        /// <summary>
        /// Shown rows always get a star height, so a different height set elsewhere is lost on
        /// restore.
        /// </summary>
        private void RowVisibility(RowDefinition row, bool visible)
        {
            if (visible)
            {
                GridLengthConverter converter = new GridLengthConverter();
                GridLength grid = (GridLength)converter.ConvertFromString("*");
                row.Height = grid;
            }
            else
            {
                row.Height = new GridLength(0);
            }
        }

        private void VisibilityControlOnRows(IList<int> rows, bool visibility)
        {
            foreach (UIElement child in MainGrid.Children)
            {
                // Only direct children of MainGrid are checked, and a child with no Grid.Row set
                // counts as row 0.
                int row = Grid.GetRow(child);
                if (rows.Contains(row))
                {
                    child.Visibility = visibility ? Visibility.Visible : Visibility.Collapsed;

                    // Only Control has IsTabStop; hidden controls drop out of keyboard tabbing.
                    if (child is Control)
                    {
                        (child as Control).IsTabStop = visibility;
                    }
                }
            }
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // With no DataContext, the modeler check and the redraw are both skipped.
            if (DataContext == null)
            {
                return;
            }

            if (RcsModeler != null)
            {
                IsEnabled = RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.CrackCalculation);
            }

            RefreshScene();
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // Changes bound to any other kind of object do not redraw the sketch.
            if (e.BindingExpression.DataItem is IBeamDataEc2)
            {
                RefreshScene();
            }
        }

        private void RefreshScene()
        {
            // Any other DataContext keeps the previous drawing.
            if (!(DataContext is IBeamDataEc2 beamData))
            {
                return;
            }
            _scene.ClearItems();
            BeamDataPresenter.Present(beamData, _scene);
            SceneControl2D.PresenterScene.RewriteScene(_scene);
            SceneControl2D.PresenterScene.ZoomAll();
        }
    }
}

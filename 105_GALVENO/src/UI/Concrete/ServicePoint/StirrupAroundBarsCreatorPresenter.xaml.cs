/*
 * Hosts the dialog for building a stirrup around longitudinal bars: bars are either picked by
 * clicking them in a 2D cross-section drawing or chosen in grid rows. All of the stirrup's state
 * lives in the ReinfCreatorStirrupAroundBars set as DataContext, and each handler casts it with
 * "as" and uses it unchecked, so the DataContext must be that type. Handlers update that object,
 * then call RewriteScene to rebuild the shared scene and EnableDlgItems to sync the buttons. The
 * selectBarMode flag switches between picking bars in the drawing and editing the grid, which is
 * disabled while picking.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
	/// StirrupAroundBarsCreatorPresenter.xaml
	/// Presenter for creating a stirrup around selected bars
	/// </summary>
	public partial class StirrupAroundBarsCreatorPresenter : UI.Common.ObjectPresentationControl
    {
        /// <summary>
        /// Single scene reused for every redraw; RewriteScene clears it before rebuilding.
        /// </summary>
        CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
        /// <summary>
        /// True while clicks in the drawing add bars to the stirrup; it also decides whether bar
        /// IDs are drawn and whether the grid is enabled.
        /// </summary>
        bool selectBarMode = false;
        /// <summary>
        /// Last bar picked in the drawing, highlighted in red until the stirrup is closed,
        /// selection ends or a step back finds no bar.
        /// </summary>
        IReinfBarBase selReinfBar = null;
        /// <summary>
        /// Button width captured on the first call of SetNewBarButtonString and reused whenever
        /// selection mode is on.
        /// </summary>
        double? buttonFinishWidth = null;

        /// <summary>
        /// Both setups are created once in the constructor, and RewriteScene refreshes their
        /// rotation before each drawing.
        /// </summary>
        CrossSectionPresenterSetup cssPresenterSetup = null;
        ReinfSectDrawingSetup setup = null;

        public StirrupAroundBarsCreatorPresenter()
        {
            InitializeComponent();
            // Coordinate shape display is switched off, and scene hits are routed to
            // OnHitMouseInScene for bar picking.
            sceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.None;
            sceneControl2D.PresenterScene.OnHitMouse += new CI.ControlLibraryWpf.WpfPresenterScene2D.HitMouseDelegate(OnHitMouseInScene);
            this.setup = new ReinfSectDrawingSetup();
            this.cssPresenterSetup = new CrossSectionPresenterSetup();
            // Model item changes raised from bound children bubble here; OnModelItemChanged
            // redraws only when the changed binding belongs to the stirrup creator.
            AddHandler(UI.Common.WpfModelItemHelper.ModelItemChangedEvent, new UI.Common.ModelItemChangedEventHandler(this.OnModelItemChanged));
        }

        private void OnModelItemChanged(object sender, UI.Common.ModelItemChangedEventArgs e)
        {
            if (e.BindingExpression.DataItem is GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorStirrupAroundBars)
            {
                RewriteScene();
            }
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // The bar ID list is filled and the bar collection cleared before the first drawing,
            // so RewriteScene starts from this state.
            stirrupDraw.FillBarsIdList();
            stirrupDraw.ClearBarColection(true);
            SetNewBarButtonString();
            EnableDlgItems();
            // The three mandrel diameter controls of the input grid are hidden in this dialog.
            this.StirrupInputDataGrid.DiameterMandrelText.Visibility = Visibility.Collapsed;
            this.StirrupInputDataGrid.DiameterMandrel.Visibility = Visibility.Collapsed;
            this.StirrupInputDataGrid.DiameterMandrelUnit.Visibility = Visibility.Collapsed;
            RewriteScene();
            this.sceneControl2D.PresenterScene.ZoomAll(3);
        }

        private void SetNewBarButtonString()
        {
            NewStirrupButton.Content = selectBarMode ? UI.Concrete.ServicePoint.Properties.Resources.EndBarSelection
                : UI.Concrete.ServicePoint.Properties.Resources.StartBarSelection;
            if (!buttonFinishWidth.HasValue)
            {
                buttonFinishWidth = NewStirrupButton.ActualWidth;
            }
            // Outside selection mode the button is fixed at 320, while in selection mode it takes
            // the width captured on the first call.
            NewStirrupButton.Width = selectBarMode ? buttonFinishWidth.Value : 320;
            NewStirrupButton.ToolTip = selectBarMode ? UI.Concrete.ServicePoint.Properties.Resources.EndBarSelectionTT
                : UI.Concrete.ServicePoint.Properties.Resources.StartBarSelectionTT;
        }

        private void RewriteScene()
        {
            scene.ClearItems();
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // Input bar IDs are prepared before drawing, so the preview stirrup and the enabled
            // buttons reflect the current collection.
            stirrupDraw.PrepareInputReinfBarsID();
            // Bar ID labels are drawn only while bars are being picked.
            bool includeBarID = selectBarMode;
            System.Windows.Media.Matrix myMatrix1 = new System.Windows.Media.Matrix();
            // LcsRotation is in radians, but Matrix.Rotate takes degrees; for example, π/2 gives
            // 90. The matrix positions the highlight circle in the drawing's rotation.
            myMatrix1.Rotate(stirrupDraw.LcsRotation * 180 / Math.PI);

            // Without a section the scene stays empty but is still pushed to the control, which
            // clears the display.
            if (stirrupDraw.ReinfSection != null)
            {
                cssPresenterSetup.LcsRotation = stirrupDraw.LcsRotation;
                setup.LcsRotation = stirrupDraw.LcsRotation;
                // The cross-section outline is rotated by the negative of the LCS rotation.
                cssPresenterSetup.CrossSectionRotationAngle = -stirrupDraw.LcsRotation;
                ReinfSectionPresenter.PresentReinfSectionInDlg(stirrupDraw.ReinfSection, cssPresenterSetup, scene);
                System.Windows.Media.Color longReinfColor = System.Windows.Media.Colors.Brown;
                string barsAsGroupType = string.Empty;
                setup.BarsAsGroup = false;
                // Each longitudinal group is drawn as its own block, and the string returned by
                // reference is passed with that block insert. The bar ID labels are added as a
                // separate block.
                foreach (IReinfBarsGroupBase grp in stirrupDraw.ReinfSection.LongReinf.Groups)
                {
                    CI.SceneDrw2D.Scene2D sc = ReinfSectionPresenter.PresentLongReinfLayer(stirrupDraw.ReinfSection, grp, setup, longReinfColor, 
                        includeBarID, ref barsAsGroupType, false, includeIDLabel: true );
                    if (sc != null)
                    {
                        scene.AddBlockInsert(sc, 1, 0, new System.Windows.Point(), barsAsGroupType);
                    }
                    CI.SceneDrw2D.Scene2D scID = ReinfSectionPresenter.LabelReinfBarsId(grp, setup, longReinfColor, includeBarID);
                    if (scID != null)
                    {
                        scene.AddBlockInsert(scID, 1, 0);
                    }
                }
                // The picked bar is drawn as a filled red circle of half its diameter at its
                // rotated centre.
                if (selReinfBar != null)
                {
                    CI.SceneDrw2D.Scene2D scb = new CI.SceneDrw2D.Scene2D();
                    scb.AddCircle(new System.Windows.Point[] { myMatrix1.Transform(selReinfBar.CentrePoint) }, selReinfBar.Diameter / 2
                        , new System.Windows.Media.PointCollection(), new CI.SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Red, 0)
                        , new CI.SceneDrw2D.Scene2D.Brush(System.Windows.Media.Colors.Red));
                    scene.AddBlockInsert(scb, 1, 0);
                }
                // The preview stirrup is built from the current input and inserted rotated by the
                // same angle in degrees.
                ReinfCreatorStirrupAroundBars.OneStirrup stirrup = stirrupDraw.CreateOneStirrup();
                if (stirrup != null)
                {
                    CI.SceneDrw2D.Scene2D scStirrup = ReinfSectionPresenter.PresentOneStirrup(stirrupDraw.ReinfSection.ShearReinf, stirrup, System.Windows.Media.Colors.Red);
                    if (scStirrup != null)
                    {
                        scene.AddBlockInsert(scStirrup, 1, stirrupDraw.LcsRotation * 180 / Math.PI);
                    }
                }
            }
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
        }

        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            RewriteScene();
        }

        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            if (!selectBarMode)
            {
                foreach (object obj in stirrupDraw.BarsCollection)
                {
                    // Rows whose bar ID list is still empty are filled with all bar IDs, and their
                    // index is set to the first selected bar before the drawing is refreshed.
                    if (obj is ReinfBarsList && (obj as ReinfBarsList).BarIdCollection.Count < 1)
                    {
                        (obj as ReinfBarsList).FillBarCollection(stirrupDraw.AllReinfBarsID);
                        (obj as ReinfBarsList).IndexBar = stirrupDraw.FirstSelBarIndex();
                        this.RewriteScene();
                    }
                }
            }
        }

        private void BarsCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((sender is DataModelComboBox) && !this.selectBarMode)
            {
                int index = (sender as DataModelComboBox).SelectedIndex;
                // The row's index is written, and the scene redrawn, only when the combo selection
                // actually changed it, which avoids redundant redraws.
                if (grid.CurrentCell.Item is ReinfBarsList && (grid.CurrentCell.Item as ReinfBarsList).IndexBar != index)
                {
                    (grid.CurrentCell.Item as ReinfBarsList).IndexBar = index;
                    this.RewriteScene();
                }
            }
        }

        private void NewStirrupClick(object sender, RoutedEventArgs e)
        {
            // The button toggles the mode. Entering selection clears the collection with false,
            // and leaving it with no input bars clears it with true.
            selectBarMode = !selectBarMode;
            SetNewBarButtonString();
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            if (selectBarMode)
            {
                stirrupDraw.ClearBarColection(false);
            }
            else
            {
                selReinfBar = null;
                if (stirrupDraw.InputReinfBarsID.Count == 0)
                {
                    stirrupDraw.ClearBarColection(true);
                }
            }
            RewriteScene();
            EnableDlgItems();
        }

        private void CloseStirrupClick(object sender, RoutedEventArgs e)
        {
            // Selection mode ends only if CloseStirrup reports success. The scene and buttons are
            // refreshed either way.
            if ((this.DataContext as ReinfCreatorStirrupAroundBars).CloseStirrup())
            {
                selectBarMode = false;
                SetNewBarButtonString();
                selReinfBar = null;
            }
            RewriteScene();
            EnableDlgItems();
        }

        private void StepBackClick(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // StepBackBar returns a bar ID; a positive ID is looked up to become the highlight,
            // otherwise nothing is highlighted.
            int barId = stirrupDraw.StepBackBar();
            selReinfBar = null;
            selReinfBar = barId > 0 ? stirrupDraw.ReinfSection.LongReinf.FindBarByID(barId) : null;
            RewriteScene();
            this.EnableDlgItems();
        }

        private void EnableDlgItems()
        {
            grid.IsEnabled = !selectBarMode;
            CloseStirrupButton.Visibility = selectBarMode ? Visibility.Visible : Visibility.Collapsed;
            StepBackButton.Visibility = selectBarMode ? Visibility.Visible : Visibility.Collapsed;
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // Closing needs more than two input bars, at least three, while stepping back needs at
            // least one.
            CloseStirrupButton.IsEnabled = stirrupDraw.InputReinfBarsID.Count > 2;
            StepBackButton.IsEnabled = stirrupDraw.InputReinfBarsID.Count > 0;
        }

        private void OnHitMouseInScene(ControlLibraryWpf.IFrameworkDepend caller, IList<object> scenedata, System.Windows.Point pt)
        {
            // Only the first scene item under the cursor counts, and only if it is tagged with a
            // bar.
            CI.SceneDrw2D.ISceneItem obj = scenedata.OfType<CI.SceneDrw2D.ISceneItem>().FirstOrDefault();
            if (obj != null && obj.Tag != null && obj.Tag is IReinfBarBase)
            {
                ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
                // The bar is added only if AddBarToColection accepts it. If the stirrup is then
                // closed, picking stops, otherwise the clicked bar becomes the highlight.
                if (stirrupDraw.AddBarToColection((obj.Tag as IReinfBarBase).Id, true))
                {
                    stirrupDraw.PrepareInputReinfBarsID();
                    if (stirrupDraw.IsStirrupClosed())
                    {
                        selReinfBar = null;
                        selectBarMode = false;
                        SetNewBarButtonString();
                    }
                    else
                    {
                        selReinfBar = obj.Tag as IReinfBarBase;
                    }
                    EnableDlgItems();
                    this.RewriteScene();
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // FirstOrDefault yields 0 when no input bars exist, so 0 is passed in that case.
            int barId = stirrupDraw.InputReinfBarsID.FirstOrDefault();
            stirrupDraw.AddBarToColection(barId , false);
        }

        private void NewRow(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // The new row is inserted after the selected one, and SelectedIndex is -1 with no
            // selection, giving index 0. The new row then becomes both selected and current.
            grid.SelectedItem = stirrupDraw.InsertBarToCollection(grid.SelectedIndex + 1);
            grid.CurrentItem = grid.SelectedItem;
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupAroundBars stirrupDraw = this.DataContext as ReinfCreatorStirrupAroundBars;
            // The "as" cast passes null when the selected item is not a ReinfBarsList.
            stirrupDraw.DeleteBarFromCollection(grid.SelectedItem as ReinfBarsList);
        }
    }
}

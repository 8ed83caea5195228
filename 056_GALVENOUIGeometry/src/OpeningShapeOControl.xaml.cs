/*
 * Previews and edits an "O"-shaped opening in a cross-section through an OpeningShapeOVM.
 * OnModelChanged gives each new model its own Scene2D and subscribes UpdateScene to its
 * DataChanged event; ControlLoaded fills the start-vertex list from the cross-section outline and
 * resets the coordinate choice to its first entry. The coordinate-type and vertex selections are
 * written into the view model, and each selection change, grid row edit or view-model change ends
 * in UpdateScene. UpdateScene shows or hides the centre-of-gravity warning, has the view model
 * draw into the scene and re-renders the preview zoomed to fit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for OpeningShapeOControl.xaml
    /// </summary>
    public partial class OpeningShapeOControl : ObjectViewModelControlBase
    {
        /// <summary>
        /// The scene the view model draws into and the presenter displays; it is recreated for each
        /// new model and again on load.
        /// </summary>
        Scene2D scene;
        /// <summary>
        /// constructor
        /// </summary>
        public OpeningShapeOControl()
        {
            InitializeComponent();
            // Coordinate annotations are suppressed in the preview.
            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoCoordinates;

            // register the item changed callback for comboboxes
            comboCoordType.SelectionChanged += ItemChange;
            // Each selection handler ends by redrawing the preview.
            listOfVertexes.SelectionChanged += VertexChange;
        }

        /// <summary>
        /// Returns false when the DataContext is not an OpeningShapeOVM; otherwise it returns the
        /// view model's commit result.
        /// </summary>
        public override bool Commit()
        {
            OpeningShapeOVM vm = (this.DataContext as OpeningShapeOVM);
            if (vm == null) return false;
            return vm.Commit();
        }
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // Null or repeated models are ignored, so the existing subscription stays as it is.
            if (newValue == null)
                return;

            if (oldValue == newValue)
                return;

            // The handler is detached from the previous model so that its later changes no longer
            // redraw this control.
            OpeningShapeOVM oldVm = oldValue as OpeningShapeOVM;
            if (oldVm != null)
                oldVm.DataChanged -= UpdateScene;

            // The new model must be an OpeningShapeOVM; the remove-then-add pair keeps a single
            // handler if this view model was already subscribed.
            OpeningShapeOVM vm = newValue as OpeningShapeOVM;
            scene = new Scene2D();
            vm.DataChanged -= UpdateScene;
            vm.DataChanged += UpdateScene;
            DataContext = vm;


        }

        private void ItemChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // A cleared selection restores index 0, which raises SelectionChanged again with
                // that item as added.
                if (e.AddedItems.Count > 0)
                {
                    ValueDescriptionPair cbi = e.AddedItems[0] as ValueDescriptionPair;
                    if ((cbi != null))
                    {
                        // Centre of gravity disables the vertex combo, while any other key is
                        // taken as CssVertex and enables it; both branches expect an
                        // OpeningShapeOVM as DataContext.
                        if (cbi.Key.Equals(CoordType.CenterOfGravity))
                        {
                            (this.DataContext as OpeningShapeOVM).CoordTypeCb = CoordType.CenterOfGravity;
                            listOfVertexes.IsEnabled = false;
                        }
                        else  // css vertex
                        {
                            (this.DataContext as OpeningShapeOVM).CoordTypeCb = CoordType.CssVertex;
                            listOfVertexes.IsEnabled = true;
                        }

                    }

                }
                else
                {
                    // the selection is not present -> set the default value
                    if (comboCoordType.SelectedIndex < 0)
                    {
                        comboCoordType.SelectedIndex = 0;
                    }
                }
            }
            // Reached on every path, so the preview is refreshed even if nothing was written to
            // the view model.
            UpdateScene();

        }

        private void VertexChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // SelectedIndex counts across all components: with outlines of 4 and 3 segments,
                // index 4 is the first vertex of the second component.
                if (e.AddedItems.Count > 0)
                {
                    (this.DataContext as OpeningShapeOVM).CoordBegVertes = (sender as ComboBox).SelectedIndex;
                }
            }
            UpdateScene();
        }
        /// <summary>
        /// Ending a row edit redraws the preview and clears the message in stupidUserInfo.
        /// </summary>
        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            UpdateScene();
            stupidUserInfo.Text = string.Empty;
        }
        /// <summary>
        /// Without a view model this returns early; otherwise the warning is updated before the
        /// view model fills the scene, and the presenter then rewrites and fits it.
        /// </summary>
        private void UpdateScene()
        {
            OpeningShapeOVM vm = this.DataContext as OpeningShapeOVM;
            if(vm == null)
            {
                return;
            }
            CheckCenterOfGravity();
            vm.UpdateScene(scene);
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll(1);
        }
        /// <summary>
        /// Expects the DataContext to be set by the time the control loads; with no OpeningShapeOVM
        /// nothing is initialised.
        /// </summary>
        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
            OpeningShapeOVM vm = this.DataContext as OpeningShapeOVM;
            if (vm == null) return;
            if (scene == null)
            {
                scene = new Scene2D();
            }
            scene = new Scene2D();
            // The combo ends on index 0; changing the index raises ItemChange, which stores the
            // coordinate type in the view model.
            comboCoordType.SelectedItem = CoordType.CenterOfGravity;
            comboCoordType.SelectedIndex = 0;
            // set listOfVertex
            if (vm.CrossSectionClone != null)
            {
                IList<string> listofVertice = new List<string>() ;
                // Labels are numbered from 1 within each component, so the list holds one entry
                // per segment of each outline and the numbering restarts per component.
                foreach (ICssComponent component in vm.CrossSectionClone.Components.Items)
                {
                    for (int i = 1;i <= component.Geometry.Outline.Segments.Count;i++)
                    {
                        string v = Properties.Resources.CssVertex + " " + i.ToString();
                        listofVertice.Add(v);
                    }
                }
                // An empty list leaves the combo's items and selection as they were.
                if(listofVertice.Count > 0)
                {
                    listOfVertexes.ItemsSource = listofVertice;
                    listOfVertexes.SelectedIndex = 0;
                }
            }
            // this control does not allow the insertion of text
            listOfVertexes.IsEditable = false;
            // The vertex combo is disabled and the start vertex reset to 0 to fit the
            // centre-of-gravity default.
            listOfVertexes.IsEnabled = false;
            vm.CoordBegVertes = 0; // to init the value
            // Any earlier subscription is removed first, so one change redraws the preview once.
            vm.DataChanged -= UpdateScene;
            vm.DataChanged += UpdateScene;
            // For this shape the grid is disabled and the import element hidden.
            Grid.IsEnabled = false;
            import.Visibility = Visibility.Hidden;
            // Stops the Loaded event from routing further.
            e.Handled = true;
        }
        /// <summary>
        /// method to check the position of the opening
        /// </summary>
        private void CheckCenterOfGravity()
        {
            // cog stays false without an OpeningShapeOVM, so the warning is shown then as well as
            // when the check fails.
            bool cog = false;
            if (this.DataContext != null && this.DataContext is OpeningShapeOVM)
            {
                cog = ((this.DataContext as OpeningShapeOVM).CheckCenterOfGravity());
            }
            centerOfGravityWarning.Visibility = cog ? Visibility.Hidden : Visibility.Visible;
        }
        
    }
}

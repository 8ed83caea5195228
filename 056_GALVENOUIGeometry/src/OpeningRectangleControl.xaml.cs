/*
 * Hosts the preview and editing surface for a rectangular opening in a cross-section, bound to an
 * OpeningRectangleVM. When a model arrives through OnModelChanged, a fresh Scene2D is created and
 * the view model's DataChanged event is wired to UpdateScene; ControlLoaded then fills the vertex
 * list and resets the coordinate choice. Changes from the coordinate-type combo, the vertex combo,
 * a finished grid row edit or the view model itself all end in UpdateScene. UpdateScene refreshes
 * the centre-of-gravity warning, lets the view model draw into the shared scene and re-renders it
 * zoomed to fit.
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
    /// Interaction logic for OpeningRectangleControl.xaml
    /// </summary>
    public partial class OpeningRectangleControl : ObjectViewModelControlBase
    {
        /// <summary>
        /// The view model draws into this scene and the presenter then shows it; a new instance
        /// replaces it whenever a new model is assigned, and one is created on load if it is still
        /// missing.
        /// </summary>
        Scene2D scene  ;
        /// <summary>
        /// constructor
        /// </summary>
        public OpeningRectangleControl()
        {
            InitializeComponent();
            // The preview shows only the shapes, without coordinate annotations.
            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoCoordinates;

            // register the item changed callback for comboboxes
            comboCoordType.SelectionChanged += ItemChange;
            // Both handlers finish with UpdateScene, so any selection change redraws the preview.
            listOfVertexes.SelectionChanged += VertexChange;
        }

        /// <summary>
        /// commit the changes to the model
        /// </summary>
        /// <returns></returns>
        public override bool Commit()
        {
            // Without an OpeningRectangleVM as DataContext there is nothing to commit and false is
            // returned; otherwise the view model's own result is passed on.
            OpeningRectangleVM vm = (this.DataContext as OpeningRectangleVM);
            if (vm == null) return false;
            return vm.Commit();
        }
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // A null model, or the same model again, leaves the current subscription and scene
            // untouched.
            if (newValue == null)
                return;

            if (oldValue == newValue)
                return;

            OpeningRectangleVM oldVm = oldValue as OpeningRectangleVM;
            if (oldVm != null)
            {
                // The previous model's subscription is dropped.
                oldVm.DataChanged -= UpdateScene;
            }

            // The new model is expected to be an OpeningRectangleVM; each model gets its own empty
            // Scene2D, and its DataChanged event drives the redraw.
            OpeningRectangleVM vm = newValue as OpeningRectangleVM;
            scene = new Scene2D();
            vm.DataChanged += UpdateScene;
            DataContext  = vm;
        }

        private void ItemChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // An empty AddedItems means the selection was cleared; index 0 is then restored,
                // which raises SelectionChanged again with an added item.
                if (e.AddedItems.Count > 0)
                {
                    ValueDescriptionPair cbi = e.AddedItems[0] as ValueDescriptionPair;
                    if (( cbi != null) ) 
                    {
                        // With the centre of gravity as origin the vertex combo is disabled; any
                        // other key is treated as CssVertex and enables it. Both branches rely on
                        // the DataContext being an OpeningRectangleVM.
                        if (cbi.Key.Equals(CoordType.CenterOfGravity))
                        {
                            (this.DataContext as OpeningRectangleVM).CoordTypeCb = CoordType.CenterOfGravity;
                            listOfVertexes.IsEnabled = false;
                        }
                        else  // css vertex
                        {
                            (this.DataContext as OpeningRectangleVM).CoordTypeCb = CoordType.CssVertex;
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
            // This runs even when the sender is not a ComboBox or the item is not a
            // ValueDescriptionPair, so the preview and warning follow the view model's current
            // state.
            UpdateScene();

        }

        private void VertexChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // The flat SelectedIndex is stored as the start vertex; because ControlLoaded
                // numbers vertices per component, index 5 with components of 4 and 3 segments is
                // the entry labelled 2 of the second component.
                if (e.AddedItems.Count > 0)
                {
                    (this.DataContext as OpeningRectangleVM).CoordBegVertes = (sender as ComboBox).SelectedIndex;
                }
            }
            UpdateScene();

        }
        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A finished grid row edit redraws the preview and then clears the message in
            // stupidUserInfo.
            UpdateScene();
            stupidUserInfo.Text = string.Empty;

        }
        /// <summary>
        /// The order matters: the warning is refreshed first, then the view model fills the scene,
        /// and only then does the presenter rewrite and zoom to the full extent. Without a view
        /// model nothing is drawn.
        /// </summary>
        private void UpdateScene()
        {
            OpeningRectangleVM vm = this.DataContext as OpeningRectangleVM;
            if (vm == null)
            {
                return;
            }
            CheckCenterOfGravity();
            vm.UpdateScene(scene);
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll(1);
        }


        /// <summary>
        /// Runs on Loaded with the DataContext already set; without an OpeningRectangleVM it does
        /// nothing.
        /// </summary>
        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
            OpeningRectangleVM vm = this.DataContext as OpeningRectangleVM;
            if (vm == null) return;
            if (scene == null)
            {
                scene = new Scene2D();
            }
            // Index 0 is the selection that stays; setting it raises ItemChange when the index
            // actually changes, which pushes the coordinate type into the view model.
            comboCoordType.SelectedItem = CoordType.CenterOfGravity;
            comboCoordType.SelectedIndex = 0;
            // set listOfVertex
            if (vm.CrossSectionClone != null)
            {
                IList<string> listofVertice = new List<string>();
                // One entry per outline segment of every component, numbered from 1 within each
                // component: components with 4 and 3 segments give 7 entries, labelled 1 to 4 and
                // then 1 to 3.
                foreach (ICssComponent component in vm.CrossSectionClone.Components.Items)
                {
                    for (int i = 1; i <= component.Geometry.Outline.Segments.Count; i++)
                    {
                        string v = Properties.Resources.CssVertex + " " + i.ToString();
                        listofVertice.Add(v);
                    }
                }
                // If no segments are found, the combo keeps whatever items and selection it had.
                if (listofVertice.Count > 0)
                {
                    listOfVertexes.ItemsSource = listofVertice;
                    listOfVertexes.SelectedIndex = 0;
                }
            }
            // this control does not allow the insertion of text
            listOfVertexes.IsEditable = false;
            // The vertex combo starts disabled and the start vertex is reset to 0, matching the
            // centre-of-gravity default.
            listOfVertexes.IsEnabled = false;
            vm.CoordBegVertes = 0; // to init the value
            // Removing before adding avoids a second handler when OnModelChanged has already
            // subscribed for this view model.
            vm.DataChanged -= UpdateScene;
            vm.DataChanged += UpdateScene;
            // The grid is disabled and the import element hidden for this shape.
            Grid.IsEnabled = false;
            import.Visibility = Visibility.Hidden;
            // Marking Loaded as handled stops it from being routed further.
            e.Handled = true;
        }

        /// <summary>
        /// method to check the position of the opening
        /// </summary>
        private void CheckCenterOfGravity()
        {
            // The warning is visible whenever the view model's check returns false, and also when
            // there is no OpeningRectangleVM, because cog then stays false.
            bool cog = false;
            if (this.DataContext != null && this.DataContext  is OpeningRectangleVM )
            {
                cog = ((this.DataContext as OpeningRectangleVM).CheckCenterOfGravity());
            }
            centerOfGravityWarning.Visibility = cog ? Visibility.Hidden : Visibility.Visible;
        }
    }
}

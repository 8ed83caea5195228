/*
 * A WPF control that edits an OpeningGeneralShapeVM and previews it in a 2D scene. Every redraw
 * goes through UpdateScene, which refreshes the centre-of-gravity warning, lets the view model
 * fill the control's Scene2D, pushes that scene to the presenter and zooms to fit. Redraws are
 * triggered by the view model's DataChanged event, the coordinate-type and vertex selectors, and
 * grid edits. ControlLoaded builds the vertex list, resets the selections, rewires handlers, and
 * only then lets grid edits redraw through canRewriteScene. That flag is cleared again while a
 * multi-edit is running.
 */
namespace GALVENO.UI.Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using CI.ControlLibraryWpf;
    using CI.SceneDrw2D;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.Controls;

    /// <summary>
    /// A view to edit a definition class OpeningGeneralShape
    /// </summary>
    public partial class OpeningGeneralShapeControl : GALVENO.UI.Common.ObjectViewModelControlBase
    {
        #region Fields
        /// <summary>
        /// The view model refills this scene on each redraw. It is replaced with a new instance
        /// when the model changes and when the control loads.
        /// </summary>
        private Scene2D scene;

        /// <summary>
        /// Only GridEdit reads this flag. It stays false until ControlLoaded finishes and while a
        /// grid multi-edit is in progress.
        /// </summary>
        private bool canRewriteScene;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public OpeningGeneralShapeControl()
        {
            this.InitializeComponent();
            this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoCoordinate;

            this.comboCoordType.SelectionChanged += this.ItemChange;
            this.listOfVertexes.SelectionChanged += this.VertexChange;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Update data
        /// </summary>
        /// <returns>True if commited</returns>
        public override bool Commit()
        {
            // Returns false without committing when the DataContext is not the expected view
            // model.
            OpeningGeneralShapeVM view = this.DataContext as OpeningGeneralShapeVM;    
            if (view == null)
            {
                return false;
            }

            return view.Commit();
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Update data
        /// </summary>
        /// <param name="oldValue">The old data</param>
        /// <param name="newValue">The new data</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // A null new model is ignored, which leaves the current DataContext and its
            // DataChanged subscription as they are.
            if (newValue == null)
            {
                return;
            }

            // Passing the same instance returns early, so UpdateScene is not subscribed a second
            // time.
            if (oldValue == newValue)
            {
                return;
            }

            var oldVm = oldValue as OpeningGeneralShapeVM;
            if (oldVm != null)
            {
                // The old model's subscription is dropped.
                oldVm.DataChanged -= new OpeningGeneralShapeVM.DataChangedHandler(this.UpdateScene);
            }

            var vm = newValue as OpeningGeneralShapeVM;
            // A new scene keeps the previous model's drawing from being reused.
            this.scene = new Scene2D();

            vm.DataChanged += new OpeningGeneralShapeVM.DataChangedHandler(this.UpdateScene);
            this.DataContext = vm;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// If the coord type changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Data to the selection</param>
        private void ItemChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (e.AddedItems.Count > 0)
                {
                    ValueDescriptionPair value = e.AddedItems[0] as ValueDescriptionPair;
                    if (value != null)
                    {
                        // Only the CenterOfGravity key disables the vertex list. Any other key
                        // sets CssVertex and enables the list so a starting vertex can be picked.
                        if (value.Key.Equals(CoordType.CenterOfGravity))
                        {
                            (this.DataContext as OpeningGeneralShapeVM).CoordTypeCb = CoordType.CenterOfGravity;
                            this.listOfVertexes.IsEnabled = false;
                        }
                        else
                        {
                            (this.DataContext as OpeningGeneralShapeVM).CoordTypeCb = CoordType.CssVertex;
                            this.listOfVertexes.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    // When the selection is cleared and nothing is selected, the first item is
                    // selected again, which raises SelectionChanged once more.
                    if (this.comboCoordType.SelectedIndex < 0)
                    {
                        this.comboCoordType.SelectedIndex = 0;
                    }
                }
            }

            // A redraw happens on every call, whatever the sender or the selection.
            this.UpdateScene();
        }

        /// <summary>
        /// Changed selected vertex
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Data to the selection</param>
        private void VertexChange(object sender, SelectionChangedEventArgs e)
        {
            // The stored index is the flat 0-based position in the combined list built in
            // ControlLoaded, not a per-component vertex number.
            if (sender is ComboBox && e.AddedItems.Count > 0)
            {
                (this.DataContext as OpeningGeneralShapeVM).CoordBegVertes = (sender as ComboBox).SelectedIndex;
            }

            this.UpdateScene();        
        }

        /// <summary>
        /// Update the scene
        /// </summary>
        private void UpdateScene()
        {
            OpeningGeneralShapeVM view = this.DataContext as OpeningGeneralShapeVM;
            if (view == null)
            {
                return;
            }

            // The warning is refreshed before the view model redraws the scene.
            this.CheckCenterOfGravity();
            view.UpdateScene(this.scene);
            // The scene is rewritten before ZoomAll, so the zoom fits the new content.
            this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
            this.sceneControl2D.PresenterScene.ZoomAll(1);
        }

        /// <summary>
        /// Initialisation
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event data</param>
        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
            OpeningGeneralShapeVM dataContext = this.DataContext as OpeningGeneralShapeVM;
            if (dataContext == null)
            {
                return;
            }

            if (this.scene == null)
            {
                this.scene = new Scene2D();
            }

            this.scene = new Scene2D();
            this.comboCoordType.SelectedItem = CoordType.CenterOfGravity;
            // Forcing index 0 raises ItemChange whenever the selection changes. ItemChange sets
            // the view model's coordinate type and redraws.
            this.comboCoordType.SelectedIndex = 0;
         
            // combo box list of vertexes
            if (dataContext.CrossSectionClone != null)
            {
                // Each component adds entries numbered 1 to its segment count, matching the
                // numbers LabelCssVertexes draws. For example, components with 4 and 3 segments
                // give 7 entries, and index 5 is the second vertex of the second component.
                IList<string> listVertex = new List<string>();
                foreach (var component in dataContext.CrossSectionClone.Components.Items)
                {
                    for (int iV = 1; iV <= component.Geometry.Outline.Segments.Count; iV++)
                    {
                        string vertex = Properties.Resources.CssVertex + " " + iV.ToString();
                        listVertex.Add(vertex);                
                    }
                }

                // If no entries are found, the existing ItemsSource and selection are left
                // unchanged.
                if (listVertex.Count > 0)
                {
                    this.listOfVertexes.ItemsSource = listVertex;
                    this.listOfVertexes.SelectedIndex = 0;
                }
            }

            // The list stays read-only and disabled until a non-centre-of-gravity type is chosen.
            // CoordBegVertes is reset to 0 to match the selected index 0.
            this.listOfVertexes.IsEditable = false;
            this.listOfVertexes.IsEnabled = false;
            dataContext.CoordBegVertes = 0;          
            // Removing the handler before adding it keeps repeated loads from stacking DataChanged
            // handlers. The grid handlers below follow the same pattern.
            dataContext.DataChanged -= new OpeningGeneralShapeVM.DataChangedHandler(this.UpdateScene);
            dataContext.DataChanged += new OpeningGeneralShapeVM.DataChangedHandler(this.UpdateScene);
            this.grid.Focus();
            this.grid.ValueChanged -= this.GridEdit;
            this.grid.MultiEditing -= this.GridBeginMultiEdit;
            this.grid.MultiEdited -= this.GridEndMultiEdit;
            this.grid.ValueChanged += this.GridEdit;
            this.grid.MultiEditing += this.GridBeginMultiEdit;
            this.grid.MultiEdited += this.GridEndMultiEdit;
            // Grid edits can redraw only after every handler is wired.
            this.canRewriteScene = true;
            e.Handled = true;
        }

        /// <summary>
        /// Change a value in the grid
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void GridEdit(object sender, EventArgs e)
        {
            if (this.canRewriteScene)
            {
                // Each accepted edit clears the information text before redrawing.
                this.stupidUserInfo.Text = string.Empty;
                this.UpdateScene();
            }
        }

        /// <summary>
        /// Begin multicheckbox editing - do not redraw
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The parameter</param>
        private void GridBeginMultiEdit(object sender, EventArgs e)
        {
            // Suspends redraws so a multi-checkbox edit does not redraw once per changed value.
            this.canRewriteScene = false;
        }

        /// <summary>
        /// End multicheckbox editing - do redraw
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The parameter</param>
        private void GridEndMultiEdit(object sender, EventArgs e)
        {
            // Redraws once when the multi-edit ends, after re-enabling the flag.
            this.canRewriteScene = true;
            this.stupidUserInfo.Text = string.Empty;
            this.UpdateScene();
        }

        /// <summary>
        /// Check the center of gravity with a warning
        /// </summary>
        private void CheckCenterOfGravity()
        {
            bool checkCG = false;
            if (this.DataContext != null && this.DataContext is OpeningGeneralShapeVM)
            {
                checkCG = (this.DataContext as OpeningGeneralShapeVM).CheckCenterOfGravity();
            }

            // The warning is shown when the view model's check returns false, or when there is no
            // such view model.
            this.centerOfGravityWarning.Visibility = checkCG ? Visibility.Collapsed : Visibility.Visible;
        }
        #endregion

        private void sceneControl2D_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

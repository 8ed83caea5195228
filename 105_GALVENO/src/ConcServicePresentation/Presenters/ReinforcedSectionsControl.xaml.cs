/*
 * Code-behind that places a 2D scene next to a list of reinforced sections and sizes the scene to
 * the remaining width. The constructor turns off coordinate shapes and toolbar actions. Loaded
 * acts only when the DataContext is a ReinforcedSectionsControlVM: it gives the view model a zoom
 * callback, sizes the scene and sets the loaded flag. Both size-change handlers resize only after
 * that flag is set.
 */
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Data;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using DataModel.Services;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for ReinforcedSectionsControl.xaml
    /// </summary>
    public partial class ReinforcedSectionsControl : ObjectPresentationControl
    {
        /// <summary>
        /// Set only in Loaded, and only when the view model cast succeeds, so without one the
        /// resize handlers never run.
        /// </summary>
        bool loaded = false;    //nothing will be called until control is loaded
        
        public ReinforcedSectionsControl()
        {
            InitializeComponent();

            SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;
            SceneControl2D.ToolbarActions = SceneControl2D.ToolbarAction.NoActions;
        }        

        #region implmentation        
        private void SortClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Passed to the view model as its zoom-all callback, and it reports true after every call.
        /// </summary>
        private bool ZoomAll()
        {
            SceneControl2D.PresenterScene.ZoomAll(3);
            return true;
        }

        #endregion

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as ReinforcedSectionsControlVM;

            if (vm != null)
            {
                vm.SetZoomAllScene(this.ZoomAll);
                this.SceneControl2D.PresenterScene.ZoomAll(3);

                ChangeSceneSize();


                this.loaded = true;
            }
        }

        private void ChangeSceneSize()
        {
            var vm = this.DataContext as ReinforcedSectionsControlVM;

            if (vm != null)
            {
                var vmWidth = vm.GetActualControlWidth();    //this.ActualWidth should be used but problem with binding            
                // The third column gets the view model width minus the first two columns and a 20
                // margin, never less than 50. For 800 − 200 − 150 − 20 the result is 430, and for
                // 300 − 200 − 150 − 20 it is 50.
                this.grid.ColumnDefinitions[2].Width = new GridLength(Math.Max(50, (vmWidth - this.grid.ColumnDefinitions[0].ActualWidth - this.grid.ColumnDefinitions[1].ActualWidth) - 20));
                var height = this.listRS.ActualHeight;
                // Scene height follows the list's actual height plus 10. The scene is refreshed
                // and zoomed again so its content fits the new size.
                vm.SetSceneSize(this.grid.ColumnDefinitions[2].Width.Value, height + 10);
                vm.RefreshScene();
                this.SceneControl2D.PresenterScene.ZoomAll(3);
            }
        }

        /// <summary>
        /// Both size handlers share the loaded guard, so no resizing happens before the first
        /// successful Loaded.
        /// </summary>
        private void grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.loaded)
            {
                ChangeSceneSize();
            }
        }

        private void ObjectPresentationControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.loaded)
            {
                ChangeSceneSize();
            }
        }        
    }
}

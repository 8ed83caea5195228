/*
 * Wraps a general polyline data object so it can be edited and drawn in a WPF view. The
 * constructor builds a polyline view model over the data's polyline and subscribes to its
 * edit-ended event. Each finished edit normalises the first point's segment type, pushes the edit
 * back through UpdateModel and redraws. Drawing goes through a lazily created 2D control whose
 * scene comes from the editor service via SceneProvider. Result and explanation requests are also
 * delegated to that service.
 */
using System;
using System.Linq;
using System.ComponentModel;
using SyneLin.DRDesign;
using SyneLin.GeometricItems;
using SyneLin.Common.PlugIn;
using SyneLin.Common;
using CI.SceneDrw2D;

namespace DRDModeler.DRDPlugIn
{
    // Target of this class is to perform transformation from GeneralPolylineData to Graphic
    public class GeneralPolylineDataVM : INotifyPropertyChanged
    {
        #region Member variables

        GeneralPolylineData myData;
        string relatedExpl = string.Empty;
        IDRDEditorDAL myService;
        GeneralShapeDrwSetup myDrwSetup;
        SyneLin.Common.PlugIn.Drawing2DControl myDrawingControl;
        SyneLin.GeometricItems.PolylineViewModel polyline;

        #endregion  // Member variables

        #region Constructor

        public GeneralPolylineDataVM(GeneralPolylineData data, IDRDEditorDAL service)
        {
            myData = data;
            myService = service;
            // Dimensions are always shown, and the layout is taken once from the data at
            // construction time.
            this.myDrwSetup = new GeneralShapeDrwSetup() { ShowDimensions = true, Layout = data.Layout };
            // Left null so the DrawingControl getter creates the control on first access.
            this.myDrawingControl = null;
            this.InitializeViewModels();
        }

        /// <summary>
        /// Passed as a delegate to RenderScene, which supplies the callback; it forwards the scene
        /// that the service builds from the current data and drawing setup.
        /// </summary>
        private void SceneProvider(Action<Scene2D> callback)
        {
            myService.GetGeneralPolylineScene(myData, myDrwSetup, sc => { callback(sc); });
        }

        #endregion Constructor

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs every time when value of a property has been changed
        /// </summary>
        /// <param name="name">Property name changed</param>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));  // Pass this VM and the name of the property
            }
        }

        #endregion  // INotifyPropertyChanged
        #region Properties

        public SyneLin.Common.PlugIn.Drawing2DControl DrawingControl
        {
            get
            {
                if (myDrawingControl == null)
                {
                    // The field is assigned before RedrawShape runs, so the nested DrawingControl
                    // read inside RedrawShape returns this same instance instead of creating
                    // another one.
                    myDrawingControl = new SyneLin.Common.PlugIn.Drawing2DControl();
                    this.myDrawingControl.Presenter.CoordStatusShape = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.None;
                    this.RedrawShape();
                }
                return myDrawingControl;
            }
        }
        public SyneLin.GeometricItems.PolylineViewModel Polyline
        {
            get { return polyline; }

        }
        public void RedrawShape()
        {
            this.DrawingControl.RenderScene(this.SceneProvider, GALVENO.ControlLibraryWpf.Controls.FlagAlignment.None);
        }
        /// <summary>
        /// Property to return the related Explanation as text to be displayed on TextBox
        /// </summary>
        public string RelatedExplanation
        {
            get
            {
                // A cached text that is null, empty or whitespace is not treated as a result, so
                // the service is asked again on every read until it yields real text.
                if (string.IsNullOrWhiteSpace(relatedExpl))
                {
                    relatedExpl = GetRelatedExplanation();
                }

                return relatedExpl;
            }


        }

        #endregion // Properties

        #region Methods

        public void ResultDataGeneralPolyline(Action<Polyline> callback)
        {
            // UpdateModel is called before the service request, so edits made in the view model
            // are applied before the result is computed.
            this.Polyline.UpdateModel();
            myService.GetGeneralPolylineResult(myData, r =>
            {
                // A null callback is allowed; the service result is then ignored.
                if (callback != null)
                {
                    callback(r);
                }
            });
        }

        /// <summary>
        /// Method to related ViewModels only when a new Data is availbale
        /// </summary>
        private void InitializeViewModels()
        {
            IUnitsProvider up = UnitsProviderService.GetUnitsProvider();  // Get Unit Provider of aktive model

            // Polyline          
            Polyline myPolyline = myData.Polyline;
            // This is null on the first call from the constructor; on any later call the old
            // handler is detached so edits on a replaced view model no longer trigger redraws.
            if (this.polyline != null)
            {
                this.polyline.EditEnded -= new EventHandler(OnRegionEditEnded);
            }
            this.polyline = new PolylineViewModel(myPolyline, up);
            this.polyline.EditEnded += new EventHandler(OnRegionEditEnded);
        }
        private void OnRegionEditEnded(object sender, EventArgs e)
        {
            if (sender is SyneLin.GeometricItems.PolylineViewModel)
            {                
                // An empty polyline skips the segment check but is still updated and redrawn.
                if ((sender as SyneLin.GeometricItems.PolylineViewModel).Points.Count > 0)
                {
                    // A first point whose segment is neither ByLines nor ByRadius is reset to
                    // ByLines; points with either of those two types keep their value.
                    if ((sender as SyneLin.GeometricItems.PolylineViewModel).Points[0].Segment != SegmentType.ByLines)
                        if ((sender as SyneLin.GeometricItems.PolylineViewModel).Points[0].Segment != SegmentType.ByRadius)
                            (sender as SyneLin.GeometricItems.PolylineViewModel).Points[0].Segment = SegmentType.ByLines;                    
                }
                (sender as SyneLin.GeometricItems.PolylineViewModel).UpdateModel();

                this.RedrawShape();
            }
        }
        /// <summary>
        /// Method to retrieve explanation related to visible control
        /// </summary>
        /// <returns></returns>
        private string GetRelatedExplanation()
        {
            string expl = String.Empty;
            // The lambda only assigns the local variable, so expl holds the service text only if
            // the callback runs before this call returns; otherwise the empty string is returned.
            myService.GetGeneralPolylineExplanation(this.myData, sc => { expl = sc; });
            return expl;
        }

        #endregion  // Methods

    } // class GeneralPolylineDataVM
} // namespace DRDModeler.DRDPlugIn

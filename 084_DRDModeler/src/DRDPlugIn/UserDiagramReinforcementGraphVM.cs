/*
 * Drives the reinforcement-diagram editing window. It builds a UserDiagramReinforcementVM from the
 * data's polyline and yield-point indices, and a lazily created Drawing2DControl that redraws
 * through SceneProvider. Each redraw assembles a fresh UserDiagramReinforcementData from the
 * stored polyline and configuration id plus the view model's current yield points, and passes it
 * with the drawing setup to the service to produce a scene. When a region edit ends, the first
 * segment is forced straight, UDToDM runs and the shape is redrawn. The ResultData methods hand
 * the edited polyline and yield points to callbacks.
 */
using CI.SceneDrw2D;
using DRDModeler.PlugIn;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesignPresenter;
using SyneLin.GeometricItems;
using System;
using System.ComponentModel;

namespace DRDModeler.DRDPlugIn
{
	public class UserDiagramReinforcementGraphVM : INotifyPropertyChanged
	{
		UserDiagramReinforcementData myData;
		IMainEditorDAL myService;
        private GraphShapeDrwSetup myDrwSetup;
        Drawing2DControl myDrawingControl;
        /// <summary>
        /// Whether points are labelled; it starts true and is copied into the drawing setup before
        /// each scene is built.
        /// </summary>
        bool labelPoints;

        UserDiagramReinforcementVM myVm;

        public UserDiagramReinforcementGraphVM(UserDiagramReinforcementData data, GraphShapeDrwSetup drwSetup, IMainEditorDAL service)
		{
			myData=data;
			this.myService = service;
            this.myDrwSetup = drwSetup;
            this.myDrawingControl = null;
            this.labelPoints = true;

            this.InitializeViewModels();
		}

        private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = SyneLin.Common.Ex.LoggingEx.Factory.CreateNewIIdeaLogger(nameof(UserDiagramReinforcementGraphVM));

        void SceneProvider(Action<Scene2D> callback)
        {
            // The label flag is pushed into the shared drawing setup on every redraw. The yield
            // points are taken from the view model rather than myData, so edits not yet stored
            // still show.
            myDrwSetup.LabelPoints=LabelPoints;

            UserDiagramReinforcementData g=new UserDiagramReinforcementData();
            g.UserDiagramReinforcement=myData.UserDiagramReinforcement;
            g.ConfigurationProviderId=myData.ConfigurationProviderId;
            g.YieldPointPressure=ViewModel.YieldPointPressure;
            g.YieldPointTension=ViewModel.YieldPointTension;
            myService.SceneProdive(g,myDrwSetup,sc => callback(sc));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public Drawing2DControl DrawingControl
        {
            get
            {
                // myDrawingControl is assigned before RedrawShape runs. The redraw reads this
                // property again, so it reuses the new control instead of creating another.
                if(myDrawingControl==null)
                {
                    myDrawingControl = new Drawing2DControl();
                    myDrawingControl.BackcolorSetActive(CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Ok);
                    RedrawShape();
                }
                return myDrawingControl;
            }
        }

        public UserDiagramReinforcementVM ViewModel
        {
            get { return myVm; }
        }

        public bool LabelPoints
        {
            get { return labelPoints; }
            set
            {
                // Only a real change redraws and notifies; SceneProvider picks up the new value.
                if (value != labelPoints)
                {
                    this.labelPoints = value;
                    RedrawShape();
                    OnPropertyChanged("LabelPoints");
                }
            }
        }

		public void RedrawShape()
		{
			DrawingControl.RedrawDrawing(SceneProvider);
		}

		public void ResultDataGraph(Action<Polyline> callback)
		{
			// UDToDM runs before myData.UserDiagramReinforcement is read. That property holds the
			// same Polyline object that InitializeViewModels passed to the view model's
			// constructor.
			ViewModel.UDToDM();
			var graphData=ResultDataGraphPolyline(myData);
			if(callback!=null)
				callback(graphData);
		}

		public void ResultDataYieldPointTension(Action<int> callback)
		{
            if(callback!=null)
                callback(ViewModel.YieldPointTension);
		}

		public void ResultDataYieldPointPressure(Action<int> callback)
		{
            if(callback!=null)
                callback(ViewModel.YieldPointPressure);
		}
		
        private void InitializeViewModels()
        {
            IUnitsProvider prov=DataContexts.UnitsProvider;
            Polyline polyline=myData.UserDiagramReinforcement;
            // Unsubscribing from a previous view model stops a replaced instance from still
            // triggering redraws through this handler.
            if(myVm!=null)
                myVm.RegionEditEnded-=OnRegionEditEnded;
            myVm=new UserDiagramReinforcementVM(polyline, myData.YieldPointTension, myData.YieldPointPressure, prov);
            myVm.RegionEditEnded+=OnRegionEditEnded;
        }

        void OnRegionEditEnded(object sender,EventArgs e)
        {
            if(sender is UserDiagramReinforcementVM)
            {
                // When there is at least one point, segment 0 is made Straight before UDToDM runs.
                if((sender as UserDiagramReinforcementVM).PointsCount>0)
                    if((sender as UserDiagramReinforcementVM).GetPolylineSegment(0).SegmentType!=SegmentType.Straight)
                        (sender as UserDiagramReinforcementVM).GetPolylineSegment(0).SegmentType=SegmentType.Straight;
                (sender as UserDiagramReinforcementVM).UDToDM();
                RedrawShape();
            }
        }

        Polyline ResultDataGraphPolyline(UserDiagramReinforcementData data)
        {
            Polyline loop=data.UserDiagramReinforcement;
            var poly=GetPolyLine(data);
            // The polyline is converted to a 2D polyline and back. If the conversion back throws,
            // the error is logged and the stored polyline is returned as it was.
            try
            {
                loop=XcolishDrwHelper.ConvertPolyLine2DToPolyline(poly);
            }
            catch(Exception exc)
            {
				ideaLogger.LogError("Exception in ResultDataGraphPolyline", exc);
            }
            return loop;
        }

		CI.Geometry2D.IPolyLine2D GetPolyLine(UserDiagramReinforcementData data)
		{
			return XcolishDrwHelper.ConvertPolylineToPolyLine2D(data.UserDiagramReinforcement);
		}
	}
}

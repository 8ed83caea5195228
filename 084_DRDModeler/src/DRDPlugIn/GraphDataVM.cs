/*
 * Drives the graph editing dialog. It holds the polyline data, a PolylineViewModel for editing it,
 * and a lazily created 2D drawing control. Each edit reported by the view model is normalised and
 * clamped, then the scene is redrawn. When the dialog is confirmed, ResultDataGraph hands the
 * caller a polyline rebuilt from the stored data.
 */
using CI.ControlLibraryWpf.Controls;
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.GeometricItems;
using SyneLin.WsBaseCore;
using SyneLin.WsBasicTypes.Geometry;
using PrideZa.Diagnostics;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CI.ControlLibraryWpf.WpfPresenterScene2D;

namespace DRDModeler.DRDPlugIn
{
	public class GraphDataVM : INotifyPropertyChanged
	{
		private GeneralPolylineData myData;
		private DRDModeler.PlugIn.IMainEditorDAL myService;
		private GraphShapeDrwSetup myDrwSetup;
		private Drawing2DControl myDrawingControl;
		private bool labelPoints;
		private bool revertPolyline;
		private double minValue;
		private double maxValue;

		private static IIdeaLogger ideaLogger = DefaultIdeaLoggerFactory.GetIdeaLogger("", LoggerCreationOptions.No);

		/// <summary>
		/// Copies LabelPoints into the shared drawing setup on every redraw, so toggling labels
		/// takes effect on the next scene build.
		/// </summary>
		private void SceneProvider(Action<Scene2D> callback)
		{
			myDrwSetup.LabelPoints = LabelPoints;
			GeneralPolylineHelper.DrawAdjustedContent(myService, myData, myDrwSetup, revertPolyline, sc => callback(sc));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged event for this.
		/// </summary>
		/// <param name="name">Property name</param>
		protected void OnPropertyChanged(string name)
		{
			PropertyChangedEventHandler args = PropertyChanged;
			if (args != null)
				args(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// myDrawingControl is assigned before RedrawShape is called, so the RedrawShape call
		/// inside the getter finds the control and does not create it a second time. Any earlier
		/// call to RedrawShape creates the control first.
		/// </summary>
		public Drawing2DControl DrawingControl
		{
			get
			{
				if (myDrawingControl == null)
				{
					myDrawingControl = new Drawing2DControl();
					myDrawingControl.Presenter.StatusShape = StatusCoordShape.Bottom;
					RedrawShape();
				}
				return myDrawingControl;
			}
		}

		private PolylineViewModel polyline;

        public PolylineViewModel Polyline => this.polyline;

        /// <summary>
        /// Defaults to true in the constructor; a change redraws before it notifies.
        /// </summary>
        public bool LabelPoints
		{
			get
			{
				return labelPoints;

			}
			set
			{
				if (value != labelPoints)
				{
					labelPoints = value;
					RedrawShape();
					OnPropertyChanged("LabelPoints");
				}
			}
		}

		public GraphDataVM(GeneralPolylineData data, GraphShapeDrwSetup drwSetup, double minValue, double maxValue, bool revertPolyline, DRDModeler.PlugIn.IMainEditorDAL service)
		{
			this.myData = data;
			this.myService = service;
			this.myDrwSetup = drwSetup;
			this.myDrawingControl = null;
			this.labelPoints = true;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.revertPolyline = revertPolyline;
			InitializeViewModels();
		}

		public void RedrawShape()
		{
			DrawingControl.UpdateScene(SceneProvider, FlagAlignment.None);
		}


		/// <summary>
		/// BindControlData runs before myData is read, and the callback is invoked synchronously
		/// with the resulting polyline; a null callback is ignored.
		/// </summary>
		public void ResultDataGraph(Action<Polyline> callback)
		{
			Polyline.BindControlData();
			Polyline resultPolyline = ResultDataGraphPolyline(myData);
			if (callback != null) callback(resultPolyline);
		}

		/// <summary>
		/// Removes the handler from any earlier view model before replacing it, so an old view
		/// model cannot keep triggering redraws. On the constructor call the field is still null
		/// and this step is skipped.
		/// </summary>
		private void InitializeViewModels()
		{
			IUnitsProvider fs = SyneLin.Common.Units.UnitsProvider.GetDefaultUnitsGetter();
			Polyline sourcePolyline = GeneralPolylineHelper.GetPolylineOrDefault(myData);
			if (polyline != null)
				polyline.PolylineChanged -= this.OnRegionEditEnded;
			polyline = new PolylineViewModel(sourcePolyline, fs);
			polyline.PolylineChanged += this.OnRegionEditEnded;
		}

		/// <summary>
		/// After each edit the first segment is forced to linear and every X is clamped to the
		/// limits that are not NaN. For example, with limits 1 and 10, X = 0.5 becomes 1 and X = 12
		/// becomes 10; with NaN limits X is left unchanged.
		/// </summary>
		private void OnRegionEditEnded(object sender, EventArgs e)
		{
			PolylineViewModel polyVM = sender as PolylineViewModel;
			if (sender is PolylineViewModel)
			{
				if (polyVM.SegmCount > 0)
				{
					if (polyVM.Segment(0).SegmentType != SegmentType.Linear)
					{
						polyVM.Segment(0).SegmentType = SegmentType.Linear;
					}
				}
				polyVM.BindControlData();
				if (!Double.IsNaN(minValue))
				{
					for (int i = 0; i < polyVM.SegmCount; i++)
                    {
						polyVM.Segment(i).X = Math.Max(minValue, polyVM.Segment(i).X);
					}
				}
				if (!Double.IsNaN(maxValue))
				{
					for (int i = 0; i < polyVM.SegmCount; i++)
					{
						polyVM.Segment(i).X = Math.Min(maxValue, polyVM.Segment(i).X);
					}
				}
				RedrawShape();
			}
		}

		/// <summary>
		/// If UpdateCharacteristicPoints throws, the exception is shown and logged, and the
		/// polyline read directly from the data is returned instead.
		/// </summary>
		private Polyline ResultDataGraphPolyline(GeneralPolylineData data)
		{
			Polyline mypl = GeneralPolylineHelper.GetPolylineOrDefault(data);
			IPolyLine2D nodesIn = GetPolyLine(data);
			try
			{
				mypl = GeneralPolylineHelper.UpdateCharacteristicPoints(nodesIn);
			}
			catch (Exception ex)
			{
				SyneLin.OpenModel.Message.OMMessage.ShowException(ideaLogger, "ResultDataGraphPolyline", ex, null);
			}
			return mypl;
		}

		private IPolyLine2D GetPolyLine(GeneralPolylineData data)
		{
			return GeneralPolylineHelper.GetPolylineOrDefault(data).GetPolyLine2D();
		}
	}
}

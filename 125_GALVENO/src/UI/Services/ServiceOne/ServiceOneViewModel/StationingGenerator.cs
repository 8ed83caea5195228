using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using GALVENO.GADrawingEntities;
using GALVENO.PresenterSetup.Settings;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.Common;

namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
	/// <summary>
	/// Generates stationing of structural elements of the model.
	/// </summary>
	/// <remarks>
	/// Singleton - exactly one instance of the class is created,
	/// the constructor is private.
	/// </remarks>
	internal class StationingGenerator : System.Windows.IWeakEventListener
	{
		private static StationingGenerator stationingGenerator;

		private StationingGenerator() { }

		public IDataModel DataModel { get; set; }

		/// <summary>
		/// Provides public access to the class through an open method. 
		/// </summary>
		/// <returns>Instance of the class StationingGenerator</returns>
		internal static StationingGenerator GetInstance()
		{
			if (stationingGenerator == null)
				stationingGenerator = new StationingGenerator();
			return stationingGenerator;
		}

		/// <summary>
		/// Visualizes stationing of the structural element by IPolyLine3D.
		/// </summary>
		/// <param name="member1D">-Structural element for visualization stationing.</param>
		/// <param name="structModel">-Active structural model</param>
		internal void ShowStationing(IMember1D member1D, GALVENO.StructModel.StructuralModel structModel)
		{
			if (member1D == null) return;

			IPolyLine3D polyLine = member1D.Geometry;
			if (polyLine == null) return;

			int count = polyLine.Count;
			if (count < 1) return;

			//get actual drawing parameters
			ViewMode viewMode = ViewMode.Workbench;
			IDrawSetup drawsetup = GetDrawSetup(structModel, ref viewMode);
			// Stationing is drawn only outside Workbench mode; if no view settings are found,
			// viewMode stays Workbench and nothing is drawn.
			if (viewMode == ViewMode.Workbench) return;

			IPoint3D first = new Point3D();
			IPoint3D last = new Point3D();
			CrossSectionHelper.GetCrossectionBoundPoints(member1D.Elements1D, ref first, ref last);

			// Cross-section extents are scaled to drawing units so the dimensions clear the
			// section outline on each side.
			double firstDim = Math.Abs(first.Y) * drawsetup.Scale;
			double lastDim = Math.Abs(last.Y) * drawsetup.Scale;

			IPointOnLine pointOnLineSlider = new PointOnLine(polyLine, 0.5);

			// All offsets come from a tenth of the member length; for a 10 m member, height is 1,
			// the aligned dimensions sit at firstDim + 2, the stationing line at firstDim + 3, and
			// the text is about 0.14 high.
			double height = GeomOperation.GetLength(member1D.Geometry) / 10.0;
			double dimensionOffset1 = firstDim + 2 * height;
			double dimensionOffset2 = firstDim + 3 * height;
			double extensionLineOffset = firstDim + 2.2 * height;
			double textHeight = height / 7.0;

			//list of all vertices of the structural element that are needed for placing
			//the icons in a specific location
			List<IPoint3D> stationingPoints = new List<IPoint3D>();

			//first point of the member
			IPoint3D startPoint = polyLine[0].StartPoint;
			//last point of the member
			IPoint3D endPoint = polyLine[count - 1].EndPoint;

			//vertices of the member sorted by their position
			stationingPoints.Add(startPoint);
			// Intermediate nodes land between start and end, so the point list runs start, sorted
			// nodes, end.
			CreateSortedPointOnLine(polyLine, stationingPoints, structModel.NodeOnLineContainer);
			//last
			stationingPoints.Add(endPoint);

			//create stationing data
			List<StationingData> stationingDataList = new List<StationingData>();
			// Needs at least two points, which start and end always give, so index 0 below always
			// exists.
			CreateStationingData(stationingPoints, startPoint, stationingDataList);

			//create dimensions
			stationingDataList[0].HasStartArrow = true;
			// Negative offsets place the dimensions on the side opposite the slider.
			CreateStationingDimension(-dimensionOffset2, stationingDataList, textHeight, -extensionLineOffset);

			ISegment3D segmentDim1 = new LineSegment3D(startPoint, pointOnLineSlider);
			ISegment3D segmentDim2 = new LineSegment3D(pointOnLineSlider, endPoint);
			// Two dimensions split the member at its relative midpoint, where the slider sits.
			CreateAlignedDimension(-dimensionOffset1, segmentDim1, textHeight, -(dimensionOffset1 * 0.9));
			CreateAlignedDimension(-dimensionOffset1, segmentDim2, textHeight, -(dimensionOffset1 * 0.9));

			//create slider in middle:
			CreateSlider(pointOnLineSlider, height + lastDim, dimensionOffset1, height / 2, drawsetup);

			// One notification after all elements are added, so the view refreshes once.
			DataModel.Notify();
		}

		/// <summary>
		/// Removes stationing of the structural element.
		/// </summary>
		internal void RemoveStationingData()
		{
			if (this.DataModel == null) return;

			// Elements are removed while DataCollection is being enumerated, so this relies on the
			// data model tolerating removal during enumeration.
			foreach (ElementBase dataElem in this.DataModel.DataCollection)
			{
				DimensionLineBase dimension = dataElem as DimensionLineBase;
				if (dimension != null)
				{
					// Unsubscribing before removal stops property changes from a removed element
					// calling UpdateDataElement.
					WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.
						RemoveListener(dimension , this);
					DataModel.RemoveDataElement(dimension);
					continue;
				}

				Slider slider = dataElem as Slider;
				if (slider != null)
				{
					WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.
						RemoveListener(slider, this);
					DataModel.RemoveDataElement(slider);
					continue;
				}
			}
			this.DataModel.Notify();
		}

		/// <summary>
		/// Creates vertices of the structural element in proper order.
		/// </summary>
		/// <param name="stationingPoints">List of all vertices.</param>
		/// <param name="polyline">Base element of the element</param>
		private static void CreateSortedPointOnLine(IPolyLine3D polyline, List<IPoint3D> stationingPoints,
			IContainer<INodeOnLine> nodeOnLineContainer)
		{
			SortedList<double, IPoint3D> dictionary = new SortedList<double, IPoint3D>();
			foreach (INodeOnLine node in Geometry3DHelper.GetNodeOnLine(polyline, nodeOnLineContainer))
			{
				INodeOnLine node1d = node;
				if (node1d != null &&
					node1d.BasePointOnLine.PolyLine.Equals(polyline))
				{
					double relPos = node1d.BasePointOnLine.Position;
					// Nodes at the same relative position would collide as SortedList keys, so a
					// duplicate is shifted by 1e-14 steps until its key is free. The sort order
					// still follows position.
					double step = 1e-14;

					bool truePosition = true;
					do
					{
						if (dictionary.ContainsKey(relPos))
						{
							truePosition = true;
						}
						else
						{
							dictionary.Add(relPos, node1d.BasePointOnLine);
							truePosition = false;
						}

						relPos += step;
					} while (truePosition == true);
				}
			}
			// Values come out in ascending relative position.
			stationingPoints.AddRange(dictionary.Values);
		}

		/// <summary>
		/// Creates the data of stationing
		/// </summary>
		/// <param name="stationingPoints">Base nodes</param>
		/// <param name="startPoint">First node</param>
		/// <param name="stationingDatas">Stationing data list</param>
		private static void CreateStationingData(List<IPoint3D> stationingPoints, IPoint3D startPoint,
														List<StationingData> stationingDatas)
		{
			for (int i = 1; i < stationingPoints.Count; i++)
			{
				IPoint3D start = stationingPoints[i - 1];
				IPoint3D end = stationingPoints[i];
				LineSegment3D linePart = new LineSegment3D(start, end);
				// Distance is measured in a straight line from the member start, not along the
				// polyline, so it is cumulative only for a straight member.
				double distance = GeomOperation.Distance(startPoint, end);

				StationingData stData = new StationingData(linePart, distance);
				stationingDatas.Add(stData);
			}
		}

		/// <summary>
		/// Gets drawing settings.
		/// </summary>
		/// <param name="structModel">Structural model</param>
		/// <param name="viewMode">Mode of drawing3D</param>
		/// <returns>Element of view settings</returns>
		private static IDrawSetup GetDrawSetup(StructuralModel structModel, ref ViewMode viewMode)
		{
			if (structModel.ContainerStorage == null)
				return null;
			var drawSetupContainer = structModel.ContainerStorage.GetContainer<IDrawSetup>();
			if (drawSetupContainer == null)
				return null;
			var viewSettingsContainer = structModel.ContainerStorage.GetContainer<IViewSetting>();
			if (viewSettingsContainer == null)
				return null;
			if (viewSettingsContainer.GetElements().Count <= 0)
				return null;
			var viewSettings = viewSettingsContainer.GetElements().ElementAt(0).Value as ViewSettings;
			if (viewSettings == null) return null;
			viewMode = viewSettings.ViewMode;
			// The first draw setup is used; this throws if the IDrawSetup container is empty.
			return drawSetupContainer.GetElements().ElementAt(0).Value;
		}


		/// <summary>
		/// Create slider to the element
		/// </summary>
		/// <param name="pointOnLine">Point on base on which will be get model</param>
		/// <param name="height1">Base height</param>
		/// <param name="height2">First height</param>
		/// <param name="height3">Second height</param>
		private void CreateSlider(IPointOnLine pointOnLine, double height1, double height2, 
			double height3, IDrawSetup drawsetup)
		{
			// Without draw setup no slider is created, but the dimensions are already added.
			if (drawsetup == null) return;
			Slider slider = new Slider(drawsetup);
			slider.Height1 = height1;
			slider.Height2 = height2;
			slider.Height3 = height3;
			slider.BasePointOnLine = pointOnLine;

			//subscribe to event property changed
			this.Subscribe(slider);

			//add to the data model to save in model port
			DataModel.AddDataElement(slider);
		}

		/// <summary>
		/// Updates the changed element in the data model.
		/// </summary>
		/// <param name="sender"></param>
		void OnObjectChanged(object sender)
		{
			this.DataModel.UpdateDataElement(sender as ElementBase);
			this.DataModel.Notify();
		}

		/// <summary>
		/// Receives events from the centralized event manager, property changed
		/// </summary>
		/// <param name="managerType"></param>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public bool ReceiveWeakEvent(Type managerType, object sender, System.EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager))
			{
				// Any property change on a subscribed element is written back to the data model
				// and redrawn.
				OnObjectChanged(sender);
				return true;
			}

			else return false; // unrecognized event; return false
		}

		private void CreateStationingDimension(double dimensionOffset,
			List<StationingData> stationingDataList, double textHeight, double extensionLineOffset)
		{
			StationingDimensionLine stDimension = new StationingDimensionLine(stationingDataList);
			stDimension.DimensionPosition = dimensionOffset;
			stDimension.TextHeight = textHeight;
			stDimension.ExtensionLineOffset = extensionLineOffset;
			this.Subscribe(stDimension);
			DataModel.AddDataElement(stDimension);
		}

		private void CreateAlignedDimension(double dimensionOffset,
			CI.Geometry3D.ISegment3D segment, double textHeight, double extensionLineOffset)
		{
			AlignedDimensionLine al = new AlignedDimensionLine(segment);
			al.DimensionPosition = dimensionOffset;
			al.TextHeight = textHeight;
			al.ExtensionLineOffset = extensionLineOffset;
			this.Subscribe(al);
			DataModel.AddDataElement(al);
		}

		/// <summary>
		/// Weak listeners stop the drawn elements from keeping the singleton generator's
		/// subscriptions alive.
		/// </summary>
		private void Subscribe(CI.DataModel.ElementBase element)
		{
			WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.
						AddListener(element, this);
		}
	}
}

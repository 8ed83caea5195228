/*
 * Builds the stationing annotations for the active member in 2D views. These are a chained
 * stationing dimension through the start point, the sorted uncoiled points and the end point; two
 * aligned dimensions split at a slider; and the slider itself. One shared instance holds the data
 * model, active member and point list read by ShowStationing. Every element it returns is
 * subscribed for property changes, and ReceiveWeakEvent writes those changes back into DataModel.
 * RemoveStationingData unsubscribes and removes dimension lines and sliders, and GetSliderPosition
 * reads the slider's relative position.
 */
namespace GALVENO.Services.Common.ServiceOne.Presenter
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Windows;
    using CI.Common;
    using CI.DataModel;
    using GALVENO.GADrawingEntities;
    using CI.Geometry3D;
    using CI.Geometry3D.GeometryModel;
    using GALVENO.PresenterSetup.Settings;
    using GALVENO.StructModel.Structure;

    public class StationingController : IWeakEventListener
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterward, so every caller shares
        /// DataModel, ActiveMember and UncoiledPointOnLines.
        /// </summary>
        private static StationingController stationingGenerator;

        private StationingController()
        {
            this.UncoiledPointOnLines = new List<IPointOnLine>();
        }

        public IDataModel DataModel { get; set; }

        public IMember1D ActiveMember { get; set; }

        /// <summary>
        /// Interior stops of the stationing chain; null entries are skipped, and the stops are
        /// ordered by Position rather than by list order.
        /// </summary>
        public IList<IPointOnLine> UncoiledPointOnLines { get; set; }

        public static StationingController GetInstance()
        {
            if (stationingGenerator == null)
            {
                stationingGenerator = new StationingController();
            }

            return stationingGenerator;
        }

        /// <summary>
        /// Returns an empty list when there is no active member or geometry, when either setup is
        /// missing, or in the 3D view. sliderRelativePosition is a fraction along the polyline.
        /// </summary>
        public List<IModelItem> ShowStationing(IContainerStorage container, double sliderRelativePosition = 0.5)
        {
            var stationingElements = new List<IModelItem>();

            if (this.ActiveMember == null)
            {
                return stationingElements;
            }

            var polyLine = this.ActiveMember.Geometry;
            if (polyLine == null)
            {
                return stationingElements;
            }

            var numberOfLineSegments = polyLine.Count;
            if (numberOfLineSegments < 1)
            {
                return stationingElements;
            }

            var drawSetup = GetDrawSetup(container);
            var viewSetting = GetViewSetting(container);
            if (viewSetting == null || drawSetup == null)
            {
                return stationingElements;
            }

            if (viewSetting.ViewMode == ViewMode.ThreeDimension)
            {
                return stationingElements;
            }

            IPoint3D reCrosSectionDownPoint = new Point3D();
            IPoint3D reCrosSectionUpPoint = new Point3D();

            CrossSectionHelper.GetCrossectionBoundPoints(this.ActiveMember.Elements1D, ref reCrosSectionDownPoint, ref reCrosSectionUpPoint);
            // Example: member length 10, lowest cross-section Y = -0.3, highest Y = 0.4 and scale
            // 2. These give crosssectionHeight 1, startPointHeight 0.6, endPointHeight 0.8,
            // extLine1Pos 2.6, dimensionOffset 3.6, fEnd 2.8 and text height TextScale / 7.
            var startPointHeight = Math.Abs(reCrosSectionDownPoint.Y) * drawSetup.Scale;
            var endPointHeight = Math.Abs(reCrosSectionUpPoint.Y) * drawSetup.Scale;
            var crosssectionHeight = GeomOperation.GetLength(this.ActiveMember.Geometry) / 10.0;
            var extLine1Pos = startPointHeight + (2.0 * crosssectionHeight);
            var dimensionOffset = startPointHeight + (3.0 * crosssectionHeight);
            var fEnd = startPointHeight + (2.2 * crosssectionHeight);
            var dimText = crosssectionHeight / 7.0 * drawSetup.TextScale;

            var pointList = new List<IPoint3D>();
            var firstPoint = polyLine[0].StartPoint;
            var lastPoint = polyLine[numberOfLineSegments - 1].EndPoint;
            // The order matters: start point first, interior points sorted by position, end point
            // last, so each consecutive pair forms one stationing segment.
            pointList.Add(firstPoint);

            this.CreateSortedPointOnLine(pointList);

            pointList.Add(lastPoint);

            var stationingDataList = new List<StationingData>();
            CreateStationingData(pointList, firstPoint, stationingDataList);
            // At least one entry exists, because the list always holds both the start and the end
            // point.
            stationingDataList[0].HasStartArrow = true;

            // The offsets are negated; the stationing chain sits further out than the slider
            // dimensions (3.6 against 2.6 in the example).
            var stationingdim1 = this.CreateStationingDimension(-dimensionOffset, stationingDataList, dimText, -fEnd);
            this.AddToList(stationingElements, stationingdim1);

            // The slider splits the member into two aligned dimensions, start to slider and slider
            // to end. Both sit at extLine1Pos, with extension lines at 90 percent of it (2.34 in
            // the example).
            IPointOnLine sliderPoint = new PointOnLine(polyLine, sliderRelativePosition);
            var sliderdim1 = new LineSegment3D(firstPoint, sliderPoint);
            var sliderdim2 = new LineSegment3D(sliderPoint, lastPoint);

            var sliderDimension1 = this.CreateAlignedDimension(-extLine1Pos, sliderdim1, dimText, -(extLine1Pos * 0.9));
            this.AddToList(stationingElements, sliderDimension1);

            var sliderDimension2 = this.CreateAlignedDimension(-extLine1Pos, sliderdim2, dimText, -(extLine1Pos * 0.9));
            this.AddToList(stationingElements, sliderDimension2);

            // Heights in the example are 1 + 0.8 = 1.8, then 2.6 and 0.5; the slider is scaled to
            // twice the text height.
            var slider = Createslider(sliderPoint, crosssectionHeight + endPointHeight, extLine1Pos, crosssectionHeight / 2, drawSetup);
            slider.Scale = 2.0 * dimText;

            this.AddToList(stationingElements, slider);

            return stationingElements;
        }

        /// <summary>
        /// Unsubscribes and removes every dimension line and slider found in DataModel, whatever
        /// created them; does nothing when DataModel is unset.
        /// </summary>
        public void RemoveStationingData()
        {
            if (this.DataModel == null)
            {
                return;
            }

            foreach (var stationingItem in this.DataModel.DataCollection)
            {
                if (stationingItem is DimensionLineBase dimensionLineBase)
                {
                    WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.RemoveListener(dimensionLineBase, this);
                    this.DataModel.RemoveDataElement(dimensionLineBase);
                }
                else if (stationingItem is Slider slider)
                {
                    WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.RemoveListener(slider, this);
                    this.DataModel.RemoveDataElement(slider);
                }
            }
        }

        /// <summary>
        /// Falls back to 0.5 when there is no model or no slider; with several sliders, the last
        /// one in the collection wins.
        /// </summary>
        public double GetSliderPosition(IDataModel dataModel)
        {
            double sliderRelativePosition = 0.5;
            if (dataModel == null)
            {
                return sliderRelativePosition;
            }

            foreach (var stationingItem in dataModel.DataCollection)
            {
                if (stationingItem is Slider slider)
                {
                    sliderRelativePosition = slider.BasePointOnLine.Position;
                }
            }

            return sliderRelativePosition;
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            return this.ReceiveWeakEventTo(managerType, sender, e);
        }

        /// <summary>
        /// Handles only PropertyChangedEventManager events and returns false for any other manager,
        /// so that event counts as unhandled.
        /// </summary>
        protected virtual bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.OnObjectChanged(sender);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates one entry per consecutive pair of points. The cumulative length is the straight
        /// distance from startPoint to the pair's end point. For points (0,0), (3,0) and (3,4), the
        /// entries therefore carry 3 and 5.
        /// </summary>
        private static void CreateStationingData(List<IPoint3D> stationingPoints, IPoint3D startPoint, List<StationingData> stationingDatas)
        {
            for (var i = 1; i < stationingPoints.Count; i++)
            {
                var start = stationingPoints[i - 1];
                var end = stationingPoints[i];

                var localRuler = new LineSegment3D(start, end);
                var cumulativeLength = GeomOperation.Distance(startPoint, end);
                var localStatinoingData = new StationingData(localRuler, cumulativeLength);
                stationingDatas.Add(localStatinoingData);
            }
        }

        private static IDrawSetup GetDrawSetup(IContainerStorage container)
        {
            if (container == null)
            {
                return null;
            }

            var dsContainer = container.GetContainer<IDrawSetup>();
            if (dsContainer == null)
            {
                return null;
            }

            // Takes the first draw setup in the container.
            return dsContainer.GetElements().ElementAt(0).Value;
        }

        private static ViewSettings GetViewSetting(IContainerStorage container)
        {
            if (container == null)
            {
                return null;
            }

            var vsContainer = container.GetContainer<IViewSetting>();
            if (vsContainer == null)
            {
                return null;
            }

            if (vsContainer.GetElements().Count <= 0)
            {
                return null;
            }

            return vsContainer.GetElements().ElementAt(0).Value as ViewSettings;
        }

        /// <summary>
        /// Returns null when there is no draw setup; AddToList skips null elements.
        /// </summary>
        private static Slider Createslider(IPointOnLine pointOnLine, double height1, double height2, double height3, IDrawSetup drawsetup)
        {
            if (drawsetup == null)
            {
                return null;
            }

            return new Slider(drawsetup)
            {
                Height1 = height1,
                Height2 = height2,
                Height3 = height3,
                BasePointOnLine = pointOnLine
            };
        }

        /// <summary>
        /// Subscribing ties each returned element to ReceiveWeakEvent, which later updates
        /// DataModel whenever that element changes.
        /// </summary>
        private void AddToList(List<IModelItem> stationingElements, IModelItem element)
        {
            if (element == null)
            {
                return;
            }

            stationingElements.Add(element);
            this.Subscribe(element);
        }

        /// <summary>
        /// Appends the uncoiled points in Position order. A position already taken is raised by
        /// 1e-14 until a free key is found. Two points at 0.5 are therefore kept as 0.5 and 0.5 +
        /// 1e-14, rather than the second SortedList.Add throwing on a duplicate key.
        /// </summary>
        private void CreateSortedPointOnLine(List<IPoint3D> stationingPoints)
        {
            if (this.UncoiledPointOnLines == null)
            {
                return;
            }

            var pList = new SortedList<double, IPoint3D>();
            foreach (IModelItem up in this.UncoiledPointOnLines)
            {
                var point = up as IPointOnLine;
                if (point != null)
                {
                    var posKey = point.Position;
                    var margin = 1e-14;
                    var addItem = true;

                    do
                    {
                        if (pList.ContainsKey(posKey))
                        {
                            addItem = true;
                        }
                        else
                        {
                            pList.Add(posKey, point);
                            addItem = false;
                        }

                        posKey += margin;
                    }
                    while (addItem);
                }
            }

            stationingPoints.AddRange(pList.Values);
        }

        /// <summary>
        /// Requires DataModel to be set; the changed element is passed to UpdateDataElement, and
        /// then Notify is called.
        /// </summary>
        private void OnObjectChanged(object sender)
        {
            this.DataModel.UpdateDataElement(sender as IModelItem);
            this.DataModel.Notify();
        }

        private IModelItem CreateStationingDimension(double dimensionOffset, List<StationingData> stationingDataList, double textHeight, double extensionLineOffset)
        {
            var dimension = new StationingDimensionLine(stationingDataList)
            {
                DimensionPosition = dimensionOffset,
                TextHeight = textHeight,
                ExtensionLineOffset = extensionLineOffset,
            };

            return dimension;
        }

        /// <summary>
        /// The arrow size follows the text height.
        /// </summary>
        private IModelItem CreateAlignedDimension(double dimensionOffset, ISegment3D segment, double textHeight, double extensionLineOffset)
        {
            var dimensionItem = new AlignedDimensionLine(segment)
            {
                DimensionPosition = dimensionOffset,
                TextHeight = textHeight,
                ExtensionLineOffset = extensionLineOffset,
                ArrowSize = textHeight,
            };

            return dimensionItem;
        }

        private void Subscribe(IModelItem element)
        {
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(element, this);
        }
    }
}

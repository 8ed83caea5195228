/*
 * Converts mouse positions into world points with snapping and draws markers for the snap
 * candidates. GetSnapPoint projects the cursor onto the working plane and passes it to the shared
 * SnappingGenerator for grid and element snapping. When node-level filters are active, it then
 * prefers the nearest point on entities under the cursor that lies within an offset scaled by
 * camera distance. Separately, UpdateSnapPointJig rebuilds the list of PointJig markers, which is
 * cleared on every update and on end or cancel. Horizon settings and snap setup come from the
 * container's named instances or from the grid controller's factory, and only when the controller
 * is an IGridController.
 */
using GALVENO.GADrawingEntities;
using CI.GraphicModel;
using GALVENO.JIG;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.HandlerBase
{
    public abstract class SnappableHandler : Handler
    {
        #region private variables

        /// <summary>
        /// The screen position is initialised only by the one-argument constructor; the
        /// two-argument path leaves it unset.
        /// </summary>
        private Point previousMouseLocation = new Point(double.NaN, double.NaN);
        /// <summary>
        /// Returned unchanged whenever GetSnapPoint is called again at the same screen coordinates
        /// as the previous call.
        /// </summary>
        private IPoint3D previousScreenPosition;
        /// <summary>
        /// Holds every marker currently drawn; ClearSnapJig empties it.
        /// </summary>
        private List<PointJig> pointjigList = new List<PointJig>();

        /// <summary>
        /// Looked up in the constructor and again in Execute; GetHorizonSettings hands back this
        /// value once it is non-null.
        /// </summary>
        private IHorizonSettings horizonSettings;

        /// <summary>
        /// Filled lazily by GetSnapSetup and reused after that.
        /// </summary>
        private ISnapSetup snapSetup;

        #endregion private variables

        #region public methods

        public SnappableHandler(IHandlerController handlerController)
            : this(handlerController, null)
        {
            // NaN compares unequal to every value, so the first GetSnapPoint call never takes the
            // cached-position shortcut.
            previousMouseLocation = new Point(double.NaN, double.NaN);
            previousScreenPosition = new Point3D();
        }

        public SnappableHandler(IHandlerController handlerController, IContainerStorage containerStorage)
            : base(handlerController, containerStorage)
        {
            // ContainerStorage may still be null at this point, giving null settings; Execute
            // tries again.
            horizonSettings = GetHorizonSettings();
        }

        public override void Execute()
        {
            horizonSettings = GetHorizonSettings();
            base.Execute();
        }

        public override void EndAction()
        {
            base.EndAction();
            // Markers are removed after the base class has ended, so no snap point stays drawn
            // after the handler finishes.
            ClearSnapJig();
        }

        public override void CancelAction()
        {
            base.CancelAction();
            ClearSnapJig();
        }

        #endregion public methods

        #region protected methods
        protected void UpdateGridSnapPoint(GridBlock activeGridBlock)
        {
            SnappingGenerator.GetInstance().CalculateGridPoint(ContainerStorage, activeGridBlock, GetSnapOffset());
        }

        /// <summary>
        /// Every path stores its result in previousScreenPosition before returning. Without a grid
        /// controller, without horizon settings, or with SnapFilter.None, the raw plane point comes
        /// back. Otherwise the generator's snap point (or the raw point if it finds none) is used,
        /// and for filter values at or above Node it is replaced by an object snap point when one
        /// lies within the snap offset.
        /// </summary>
        protected IPoint3D GetSnapPoint(double screenX, double screenY)
        {
            //po mouse up se spusti onMouseMove, který se ale protočí nazpět a v ScreenToWorld se vrací stále stejný
            //bod, v kterém je uživatel. Umožníme snapping až při pohybu, jinak by GetObjectSnapPoint unikala osnapu
            if (previousMouseLocation.X == screenX && previousMouseLocation.Y == screenY)
            {
                return previousScreenPosition;
            }

            previousMouseLocation = new Point(screenX, screenY);
            IPoint3D screenPoint = new Point3D();
            // Screen coordinates are truncated to int and projected onto the controller's working
            // plane.
            HandlerController.Viewport.ScreenToWorld((int)screenX, (int)screenY, out screenPoint, HandlerController.WorkingPlane);
            
            var graphicObjects = HandlerController as IGridController;
            if (graphicObjects == null || horizonSettings == null) // snappableHandler has also GridHandlerController as input - no problem probably.
            {
                previousScreenPosition = screenPoint;
                return screenPoint;
            }

            SnapFilter snapFilter = GetSnapFilter();
            if (snapFilter == SnapFilter.None)
            {
                // This early return caches the raw point for the next call at the same position.
                previousScreenPosition = screenPoint;
                return screenPoint;
            }

            List<IModelItem> snappableElements = graphicObjects.GetSnappableElements(snapFilter);

            // The generator receives the active grid block, the camera-based offset and the
            // horizon options, and may return null, in which case the raw point is used.
            IPoint3D snapPoint = SnappingGenerator.GetInstance().GetSnapPoint(screenPoint, snapFilter, snappableElements, graphicObjects.ActiveGridItem as GridBlock, GetSnapOffset(), graphicObjects.HorizonVisibilityOption, horizonSettings);
            if (snapPoint == null)
            {
                snapPoint = screenPoint;
            }

            // The enum is compared numerically here: for a filter value below Node, object
            // snapping on entities under the cursor is skipped.
            if (snapFilter < SnapFilter.Node)
            {
                previousScreenPosition = snapPoint;
                return snapPoint;
            }

            List<IPoint3D> snapPointsList = new List<IPoint3D>();
            // The candidate list filled here is not used afterwards; only the chosen object snap
            // point matters.
            IPoint3D objectSnapPoint = GetObjectSnapPoint(screenX, screenY, snapPointsList);
            if (objectSnapPoint != null)
            {
                previousScreenPosition = objectSnapPoint;
            }
            else
            {
                previousScreenPosition = snapPoint;
            }

            return previousScreenPosition;
        }

        /// <summary>
        /// Any existing markers are removed first, and the viewport is invalidated only if there
        /// was something to remove. With object snapping, one default-colour marker goes at the
        /// chosen object point, and every candidate in the list, including the generator's point,
        /// gets a red marker.
        /// </summary>
        protected virtual void UpdateSnapPointJig(Point mouseLocation)
        {
            if (ClearSnapJig())
            {
                HandlerController.Viewport.Invalidate();
            }

            if (GetSnapFilter() == SnapFilter.None)
            {
                return;
            }

            bool isOnObject = false;
            List<IPoint3D> snapPointsList = new List<IPoint3D>();
            IPoint3D snapPoint = GetSnappablePoints(mouseLocation, snapPointsList, ref isOnObject);
            if (isOnObject)
            {
                PointJig pointjig = new PointJig(HandlerController.Viewport, snapPoint);
                pointjigList.Add(pointjig);
            }

            if (snapPointsList.Count > 0)
            {
                foreach (IPoint3D item in snapPointsList)
                {
                    AddSnapPoint(HandlerController.Viewport, item, Color.FromRgb(255, 0, 0));
                }
            }
        }
        /// <summary>
        /// Virtual so subclasses can narrow the controller's global snap filters for a given
        /// handler.
        /// </summary>
        protected virtual SnapFilter GetSnapFilter()
        {
            return HandlerController.SnapFilters;
        }
        #endregion protected methods

        #region private methods

        /// <summary>
        /// Unlike GetSnapPoint, this method always projects onto the XY plane and does not require
        /// horizon settings. The generator result only goes into snapPointsList. The return value
        /// is the object snap point if one is found, otherwise the raw projected point, or null
        /// without a grid controller.
        /// </summary>
        private IPoint3D GetSnappablePoints(Point mouseLocation, List<IPoint3D> snapPointsList, ref bool isOnObject)
        {
            IPoint3D screenPoint = new Point3D();
            HandlerController.Viewport.ScreenToWorld((int)mouseLocation.X, (int)mouseLocation.Y, out screenPoint, Plane.XY);

            var graphicObjects = HandlerController as IGridController;
            if (graphicObjects == null)
            {
                return null;
            }

            SnapFilter snapFilter = GetSnapFilter();
            List<IModelItem> snappableElements = graphicObjects.GetSnappableElements(snapFilter);

            IPoint3D snapPoint = SnappingGenerator.GetInstance().GetSnapPoint(screenPoint, snapFilter, snappableElements, graphicObjects.ActiveGridItem as GridBlock, GetSnapOffset(), graphicObjects.HorizonVisibilityOption, horizonSettings);
            if (snapPoint == null)
            {
                snapPoint = screenPoint;
            }
            else
            {
                snapPointsList.Add(snapPoint);
            }

            // Object snapping runs if any one of these five flags is set.
            if ((snapFilter & SnapFilter.Node) == SnapFilter.Node ||
                (snapFilter & SnapFilter.Midpoint) == SnapFilter.Midpoint ||
                (snapFilter & SnapFilter.Intersection) == SnapFilter.Intersection ||
                (snapFilter & SnapFilter.PointOnCurve) == SnapFilter.PointOnCurve ||
                (snapFilter & SnapFilter.ArcCenter) == SnapFilter.ArcCenter
                )
            {
                IPoint3D objectSnapPoint = GetObjectSnapPoint((int)mouseLocation.X, (int)mouseLocation.Y, snapPointsList);
                if (objectSnapPoint != null)
                {
                    isOnObject = true;
                    return objectSnapPoint;
                }
                else
                {
                    isOnObject = false;
                }
            }

            return screenPoint;
        }

        /// <summary>
        /// Gathers snap candidates from all entities crossing the cursor and appends them all to
        /// snapPointsList, then returns the nearest one only if it is closer than the snap offset.
        /// For example, with an offset of 0.5, a nearest candidate at distance 0.3 is returned and
        /// one at 0.7 gives null.
        /// </summary>
        private IPoint3D GetObjectSnapPoint(double screenX, double screenY, List<IPoint3D> snapPointsList)
        {
            IPoint3D screenPoint = new Point3D();
            HandlerController.Viewport.ScreenToWorld((int)screenX, (int)screenY, out screenPoint, Plane.XY);

            List<IDrawEntity> drawEntityList = HandlerController.GetAllCrossingEntities(new Point(screenX, screenY), false);
            if (drawEntityList.Count > 0)
            {
                List<IPoint3D> listOfSnapPoints = CreateSnapPoints(drawEntityList);
                IPoint3D snapPoint = SnappingGenerator.GetInstance().GetNearestSnapPoint(screenPoint, listOfSnapPoints);
                snapPointsList.AddRange(listOfSnapPoints);
                if (snapPoint != null)
                {
                    if (GeomOperation.Distance(snapPoint, screenPoint).IsLesser(GetSnapOffset(), 1e-10))
                    {
                        return snapPoint;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only entities whose data element is an IGeometryElementBase contribute; their Geometry
        /// objects go on to point and intersection generation. A null or empty input gives an empty
        /// list.
        /// </summary>
        private List<IPoint3D> CreateSnapPoints(List<IDrawEntity> drawEntityList)
        {
            List<IPoint3D> listOfSnapPoints = new List<IPoint3D>();

            if (drawEntityList == null)
            {
                return listOfSnapPoints;
            }

            if (drawEntityList.Count < 1)
            {
                return listOfSnapPoints;
            }
            List<IModelItem> geometryElementList = new List<IModelItem>();
            foreach (IDrawEntity drawEntity in drawEntityList)
            {
                if (drawEntity != null)
                {
                    IModelItem referredDataElement = drawEntity.DataElement as IModelItem;
                    if (referredDataElement != null)
                    {
                        IGeometryElementBase geomElement = referredDataElement as IGeometryElementBase;
                        if (geomElement != null)
                        {
                            geometryElementList.Add(geomElement.Geometry);
                        }
                    }
                }
            }

            if (geometryElementList.Count > 0)
            {
                listOfSnapPoints = PrepareSnapPoints(geometryElementList);
            }

            // Intersection points are appended after the per-element snap points in the same list.
            PrepareIntersectionPoint(geometryElementList, listOfSnapPoints);

            return listOfSnapPoints;
        }

        /// <summary>
        /// Runs only with the Intersection flag set. Polylines are used directly, and regions
        /// contribute their outline and every opening, so one region alone can yield several
        /// curves.
        /// </summary>
        private void PrepareIntersectionPoint(List<IModelItem> geometryElementList, List<IPoint3D> listOfSnapPoints)
        {
            if (listOfSnapPoints == null || geometryElementList == null)
            {
                return;
            }

            if ((GetSnapFilter() & SnapFilter.Intersection) != SnapFilter.Intersection) return;

            List<IPolyLine3D> geomElementList = new List<IPolyLine3D>();

            foreach (ElementBase item in geometryElementList)
            {
                if (item is IPolyLine3D)
                {
                    geomElementList.Add(item as IPolyLine3D);
                }
                else if (item is IRegion3D)
                {
                    IRegion3D region = item as IRegion3D;
                    geomElementList.Add(region.Outline);
                    geomElementList.AddRange(region.Openings);
                }
            }

            // At least two source elements and two curves are needed. With i and j as written,
            // three curves A, B and C are tested as (A,B), (A,C), (B,C) and (C,B), so points
            // between B and C are added twice.
            if (geometryElementList.Count > 1 && geomElementList.Count > 1)
            {
                for (int i = 0; i < geomElementList.Count; i++)
                {
                    for (int j = 1; j < geomElementList.Count; j++)
                    {
                        if (i != j)
                        {
                            List<IPoint3D> intersectionPointList = new List<IPoint3D>();
                            GeomOperation.Intersect(geomElementList[i], geomElementList[j], intersectionPointList);
                            if (intersectionPointList.Count > 0)
                            {
                                listOfSnapPoints.AddRange(intersectionPointList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null entries are skipped; each remaining element adds its points through the type-based
        /// SnapPoints dispatch.
        /// </summary>
        private List<IPoint3D> PrepareSnapPoints(List<IModelItem> geometryElementList)
        {
            List<IPoint3D> listOfSnapPoints = new List<IPoint3D>();
            if (geometryElementList != null)
            {
                foreach (IModelItem geomElement in geometryElementList)
                {
                    if (geomElement != null)
                    {
                        SnapPoints(geomElement, listOfSnapPoints);
                    }
                }
            }

            return listOfSnapPoints;
        }

        /// <summary>
        /// The return value tells the caller whether anything was removed and the viewport
        /// therefore needs redrawing.
        /// </summary>
        private bool ClearSnapJig()
        {
            if (pointjigList.Count > 0)
            {
                foreach (PointJig pointJig in pointjigList)
                {
                    pointJig.ClearBlock();
                }
                pointjigList.Clear();
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null point adds no marker.
        /// </summary>
        private void AddSnapPoint(IViewport viewport, IPoint3D snapPoint, Color color)
        {
            if (snapPoint == null) return;

            PointJig pointjig = new PointJig(viewport, snapPoint, color);
            pointjigList.Add(pointjig);
        }

        /// <summary>
        /// Dispatches on the runtime type; geometry of any type not listed here contributes no snap
        /// points.
        /// </summary>
        private void SnapPoints(IModelItem geometryElement, List<IPoint3D> listOfPoints)
        {
            switch (geometryElement)
            {
                case null:
                    return;
                case Point3D _:
                    SnapPoints((Point3D)geometryElement, listOfPoints);
                    break;
                case PointOnLine _:
                    SnapPoints((PointOnLine)geometryElement, listOfPoints);
                    break;
                case PointOnRegion _:
                    SnapPoints((PointOnRegion)geometryElement, listOfPoints);
                    break;
                case PolyLine3D _:
                    SnapPoints((PolyLine3D)geometryElement, listOfPoints);
                    break;
                case Region3D _:
                    SnapPoints((Region3D)geometryElement, listOfPoints);
                    break;
            }
        }

        /// <summary>
        /// A single point is a candidate only when the Node flag is set, and the same holds for the
        /// two overloads below.
        /// </summary>
        private void SnapPoints(Point3D geometryElement, List<IPoint3D> listOfPoints)
        {
            if ((GetSnapFilter() & SnapFilter.Node) == SnapFilter.Node)
            {
                listOfPoints.Add(geometryElement);
            }
        }

        private void SnapPoints(PointOnLine geometryElement, List<IPoint3D> listOfPoints)
        {
            if ((GetSnapFilter() & SnapFilter.Node) == SnapFilter.Node)
            {
                listOfPoints.Add(geometryElement);
            }
        }

        private void SnapPoints(PointOnRegion geometryElement, List<IPoint3D> listOfPoints)
        {
            if ((GetSnapFilter() & SnapFilter.Node) == SnapFilter.Node)
            {
                listOfPoints.Add(geometryElement);
            }
        }

        /// <summary>
        /// Each flag adds its own points independently, so one polyline can give vertices, evenly
        /// spaced points, midpoints and arc centres in the same list.
        /// </summary>
        private void SnapPoints(PolyLine3D geometryElement, List<IPoint3D> listOfPoints)
        {
            SnapFilter snapFilter = GetSnapFilter();

            if ((snapFilter & SnapFilter.Node) == SnapFilter.Node)
            {
                GeomOperation.ConvertPolylineToPointList(geometryElement, listOfPoints);
            }

            if ((snapFilter & SnapFilter.PointOnCurve) == SnapFilter.PointOnCurve)
            {
                // For example, a count of 4 gives an interval of 0.25 along the curve; counts of 1
                // or less add no points.
                int numberOfPoints = GetSnapSetup().PointOnCurveCount;
                if (numberOfPoints > 1)
                {
                    double pointIntervalOnCurve = 1.0 / numberOfPoints;
                    List<IPoint3D> pointsList = new List<IPoint3D>();
                    GeomOperation.PointsAtInterval(geometryElement, pointIntervalOnCurve, pointsList, true);
                    listOfPoints.AddRange(pointsList);
                }
            }

            if ((snapFilter & SnapFilter.Midpoint) == SnapFilter.Midpoint)
            {
                double midpointIntervalOnCurve = 0.5;
                List<IPoint3D> pointsList = new List<IPoint3D>();
                GeomOperation.PointsAtInterval(geometryElement, midpointIntervalOnCurve, pointsList, false);
                listOfPoints.AddRange(pointsList);
            }

            if ((snapFilter & SnapFilter.ArcCenter) == SnapFilter.ArcCenter)
            {
                // Only arc segments are considered, and a centre is added only when GetCentrePoint
                // reports success.
                foreach (ISegment3D segment in geometryElement.Segments)
                {
                    if (segment.SegmentType == SegmentType.Arc)
                    {
                        IPoint3D arcCenter = new Point3D();
                        IArcSegment3D arcSegment = segment as IArcSegment3D;
                        if (GeomOperation.GetCentrePoint(arcSegment, out arcCenter))
                        {
                            listOfPoints.Add(arcCenter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The outline and each opening are handled as polylines, so regions follow exactly the
        /// same flag rules.
        /// </summary>
        private void SnapPoints(Region3D geometryElement, List<IPoint3D> listOfPoints)
        {
            SnapPoints(geometryElement.Outline as PolyLine3D, listOfPoints);
            foreach (IPolyLine3D polyline in geometryElement.Openings)
            {
                SnapPoints(polyline as PolyLine3D, listOfPoints);
            }
        }

        /// <summary>
        /// The offset grows with camera distance and is capped at 1.0. For example, a distance of
        /// 40 gives 0.5, while 200 would give 2.5 and is clamped to 1.0. Without a controller the
        /// value is 1.
        /// </summary>
        private double GetSnapOffset()
        {
            if (HandlerController == null)
            {
                return 1;
            }

            double offset = HandlerController.Viewport.CameraDistance / (80);
            if (offset.IsGreater(1.0, 1e-10))
            {
                offset = 1.0;
            }
            return offset;
        }

        /// <summary>
        /// Returns null when there is no container, even if settings were already cached. Otherwise
        /// it returns the cached value if present, or the named "HorizonSettings" instance, falling
        /// back to the factory. A factory-made object is not put into the map here, and this method
        /// does not set the field itself; its callers do.
        /// </summary>
        private IHorizonSettings GetHorizonSettings()
        {
            var container = ContainerStorage;
            if (container == null)
            {
                return null;
            }

            if (horizonSettings != null)
            {
                return horizonSettings;
            }

            var gridController = HandlerController as IGridController;
            if (gridController == null)
            {
                return horizonSettings;
            }

            object namedObject = null;

            if (!container.NamedInstanceMapTryGetValue("HorizonSettings", out namedObject))
            {
                namedObject = gridController.GADrawingModelFactory.CreateHorizonSettings();
            }

            return namedObject as IHorizonSettings;
        }

        private ISnapSetup GetSnapSetup()
        {
            var container = ContainerStorage;
            // A cached value, or a missing container, ends the lookup at once, so the returned
            // setup may be null.
            if (snapSetup != null || container == null)
            {
                return snapSetup;
            }

            var gridController = HandlerController as IGridController;
            if (gridController == null)
            {
                return snapSetup;
            }

            object namedObject = null;

            if (!container.NamedInstanceMapTryGetValue("SnapSetup", out namedObject))
            {
                namedObject = gridController.GADrawingModelFactory.CreateSnapSetup();
            }

            // Stored so later calls skip the container lookup and factory creation.
            snapSetup = namedObject as ISnapSetup;

            return snapSetup;
        }
        #endregion private methods
    }
}

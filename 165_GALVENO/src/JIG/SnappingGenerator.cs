using System.Collections.Generic;
using CI.DataModel;
using GALVENO.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// Snapping Generator
	/// </summary>
	public class SnappingGenerator
	{
		#region Fields

		/// <summary>
		/// Instance of Snapping Generator
		/// </summary>
		static SnappingGenerator snappingGenerator;

		/// <summary>
		/// Dictionary to store grid point with grid block
		/// </summary>
		IDictionary<GridBlock, List<IPoint3D>> dictionaryGridPoint;

		/// <summary>
		/// Dictionary to store intersection of grid block
		/// </summary>
		IDictionary<GridBlock, IList<GridBlock>> intersectionBlock;

		#endregion

		#region  Constructors

		/// <summary>
		/// Constructor to initialize SnappingGenerator.
		/// </summary>
		private SnappingGenerator()
		{
			// All blocks share one instance, so these caches persist between calls.
			dictionaryGridPoint = new Dictionary<GridBlock, List<IPoint3D>>();
			intersectionBlock = new Dictionary<GridBlock, IList<GridBlock>>();
		}
		#endregion

		/// <summary>
		/// Return the instance of SnappingGenerator.
		/// </summary>
		/// <returns></returns>
		public static SnappingGenerator GetInstance()
		{
			if (snappingGenerator == null)
			{
				snappingGenerator = new SnappingGenerator();
			}
			return snappingGenerator;
		}
		#region Methods
		/// <summary>
		/// Re calculates the Grid Point for placed GridBlock based on snap tolerance level.
		/// </summary>
		/// <param name="containerStorage"></param>
		/// <param name="snapToleranceLevel"></param>
		public void ReCalculateGridPoint(IContainerStorage containerStorage, double snapToleranceLevel)
		{
			if (containerStorage == null)
			{
				return;
			}

			IContainer<GridBlock> container = containerStorage.GetContainer<GridBlock>();
			if (container == null)
			{
				return;
			}

			List<GridBlock> elementList = new List<GridBlock>();
			foreach (GridBlock gridBlock in container)
			{
				elementList.Add(gridBlock);
			}

			// Each block is mapped to the other blocks whose padded bounding boxes overlap its
			// own.
			IDictionary<GridBlock, IList<GridBlock>> intersectionGridBlockdictionary = GetIntersectionGridBlock(elementList, snapToleranceLevel);
			if (intersectionGridBlockdictionary == null)
			{
				return;
			}

			foreach (GridBlock activeBlock in intersectionGridBlockdictionary.Keys)
			{
				IList<ISegment3D> activeGridSegments = GetGridSegments(activeBlock);
				List<IPoint3D> intersectionPointList = new List<IPoint3D>();

				IList<GridBlock> bound;
				if (intersectionGridBlockdictionary.TryGetValue(activeBlock, out bound))
				{
					foreach (GridBlock boundedBlock in bound)
					{
						IList<ISegment3D> boundedSegments = GetGridSegments(boundedBlock);
						for (int activeSegmentCounter = 0; activeSegmentCounter < activeGridSegments.Count; activeSegmentCounter++)
						{
							for (int boundedSegmentCounter = 0; boundedSegmentCounter < boundedSegments.Count; boundedSegmentCounter++)
							{
								List<IPoint3D> intersectionPoints = GeomOperation.IntersectSegment(activeGridSegments[activeSegmentCounter], boundedSegments[boundedSegmentCounter]);
								if (intersectionPoints.Count > 0)
								{
									AddPoint(intersectionPointList, intersectionPoints);
								}
							}
						}
					}
					// Add all Grid Point from Active grid block
					AddPoint(intersectionPointList, GetGridPoints(activeBlock));
					// Add to existing Dictionary
					dictionaryGridPoint[activeBlock] = intersectionPointList;
				}
			}

			intersectionBlock.Clear();
			// Assign current intersectionGridBlock dictionary value to intersectionBlock dictionary
			foreach (GridBlock activeBlock in intersectionGridBlockdictionary.Keys)
			{
				IList<GridBlock> bound;
				if (intersectionGridBlockdictionary.TryGetValue(activeBlock, out bound))
				{
					intersectionBlock.Add(activeBlock, bound);
				}
			}
		}

		/// <summary>
		/// Calculates the GridPoint of selected GridBlock based on snap tolerance level and update existing Grid points.
		/// </summary>
		/// <param name="containerStorage"></param>
		/// <param name="activeGridBlock">Selected grid block</param>
		/// <param name="snapToleranceLevel"></param>
		public void CalculateGridPoint(IContainerStorage containerStorage, GridBlock activeGridBlock, double snapToleranceLevel)
		{
			if (containerStorage == null || activeGridBlock == null)
			{
				return;
			}

			IContainer<GridBlock> container = containerStorage.GetContainer<GridBlock>();
			if (container == null)
			{
				return;
			}

			List<GridBlock> elementList = new List<GridBlock>();
			foreach (GridBlock gridBlock in container)
			{
				elementList.Add(gridBlock);
			}

			IDictionary<GridBlock, IList<GridBlock>> intersectionGridBlockdictionary = GetIntersectionGridBlock(elementList, snapToleranceLevel);
			if (intersectionGridBlockdictionary == null)
			{
				return;
			}

			foreach (GridBlock placedBlock in intersectionGridBlockdictionary.Keys)
			{
				IList<ISegment3D> placedGridSegments = GetGridSegments(placedBlock);
				List<IPoint3D> intersectionPointList = new List<IPoint3D>();

				IList<GridBlock> bound;
				if (intersectionGridBlockdictionary.TryGetValue(placedBlock, out bound))
				{
					// Calculate Grid Points only when selected Place Block or its bounded GridBlocks
					if (placedBlock.Equals(activeGridBlock) || bound.Contains(activeGridBlock))
					{
						foreach (GridBlock boundedBlock in bound)
						{
							IList<ISegment3D> boundedSegments = GetGridSegments(boundedBlock);
							for (int activeSegmentCounter = 0; activeSegmentCounter < placedGridSegments.Count; activeSegmentCounter++)
							{
								for (int boundedSegmentCounter = 0; boundedSegmentCounter < boundedSegments.Count; boundedSegmentCounter++)
								{
									List<IPoint3D> intersectionPoints = GeomOperation.IntersectSegment(placedGridSegments[activeSegmentCounter], boundedSegments[boundedSegmentCounter]);
									if (intersectionPoints.Count > 0)
									{
										AddPoint(intersectionPointList, intersectionPoints);
									}
								}
							}
						}
						// Add all Grid Point from Active grid block
						AddPoint(intersectionPointList, GetGridPoints(placedBlock));

						// Add to existing Dictionary
						if (dictionaryGridPoint.Keys.Contains(placedBlock))
						{
							List<IPoint3D> currentIntersectionPoints;
							if (dictionaryGridPoint.TryGetValue(placedBlock, out currentIntersectionPoints))
							{
								// The cached list is refilled in place, so any holder of that list
								// sees the new points.
								currentIntersectionPoints.Clear();
								AddPoint(currentIntersectionPoints, intersectionPointList);
							}
						}
						else
						{
							dictionaryGridPoint.Add(placedBlock, intersectionPointList);
						}
					}
				}
			}
			// The overlap map is replaced as a whole, after the point caches are updated.
			intersectionBlock.Clear();
			// Assign current intersectionGridBlock dictionary value to intersectionBlock dictionary
			foreach (GridBlock activeBlock in intersectionGridBlockdictionary.Keys)
			{
				IList<GridBlock> bound;
				if (intersectionGridBlockdictionary.TryGetValue(activeBlock, out bound))
				{
					intersectionBlock.Add(activeBlock, bound);
				}
			}
		}

		/// <summary>
		/// Gets the snap Point based on snap filter.
		/// </summary>
		/// <param name="screenPoint"></param>
		/// <param name="snapFilter"></param>
		/// <param name="elementList"></param>
		/// <param name="activeGridBlock"></param>
		/// <param name="snapToleranceLevel"></param>
		/// <param name="horizonVisibility"></param>
		/// <param name="horizonSettings"></param>
		/// <returns></returns>
		public IPoint3D GetSnapPoint(IPoint3D screenPoint, SnapFilter snapFilter, List<IModelItem> elementList, GridBlock activeGridBlock, double snapToleranceLevel, HorizonVisibility horizonVisibility, IHorizonSettings horizonSettings)
		{
			if(screenPoint == null || elementList == null || horizonSettings == null)
			{
				return screenPoint;
			}

			List<IPoint3D> snapPointList = new List<IPoint3D>();
			BoundingBox3D screenPointBoundingBox = new BoundingBox3D(screenPoint, snapToleranceLevel);

			// Both filters may be set; the snap point is whichever candidate lies closest to the
			// cursor.
			if ((snapFilter & SnapFilter.GridPoint) == SnapFilter.GridPoint)
			{
				// Only items whose direct base type is GridBlock pass here; a GridBlock itself or
				// a deeper subclass does not.
				List<IModelItem> gridBlockList = elementList.FindAll(gb => gb.GetType().BaseType == typeof(GridBlock));
				IPoint3D gridPoint = CalculateGridPoint(screenPoint, screenPointBoundingBox, gridBlockList, snapToleranceLevel);
				if (gridPoint != null)
				{
					AddPoint(snapPointList, gridPoint);
				}
			}

			if ((snapFilter & SnapFilter.HorizontalPoint) == SnapFilter.HorizontalPoint)
			{
				IPoint3D horizonSnapPoint = GetHorizonSnapPoint(screenPoint, activeGridBlock, horizonVisibility, horizonSettings);
				if (horizonSnapPoint != null)
				{
					snapPointList.Add(horizonSnapPoint);
				}
			}
			// Returns null when no filter gives a candidate, unlike the early return, which gives
			// back the cursor point.
			return GetNearestSnapPoint(screenPoint,snapPointList);
		}

		/// <summary>
		/// Gets the nearest snap point from ListScreen point.
		/// </summary>
		/// <param name="screenPoint"></param>
		public IPoint3D GetNearestSnapPoint(IPoint3D screenPoint, List<IPoint3D> intersectionPoints)
		{
			if ((intersectionPoints.Count < 1))
			{
				return null;
			}
			double minDistance = GeomOperation.Distance(screenPoint, intersectionPoints[0]);
			int index = 0;
			// Starts at index 0 again, so the first point is compared with itself; a strict
			// less-than keeps the earlier point on ties.
			for (int startIndex = 0; startIndex < intersectionPoints.Count; startIndex++)
			{
				double tempDistance = GeomOperation.Distance(screenPoint, intersectionPoints[startIndex]);
				if (tempDistance.IsLesser(minDistance))
				{
					minDistance = tempDistance;
					index = startIndex;
				}
			}
			return intersectionPoints[index];
		}

		/// <summary>
		/// Returns the BoundingBox for Grid Block.
		/// </summary>
		/// <param name="gridBlock">Grid Block</param>
		/// <param name="snapToleranceLevel"></param>
		private BoundingBox3D GetGridBoundingBox(GridBlock gridBlock, double snapToleranceLevel)
		{
			if (gridBlock == null)
			{
				return null;
			}
			// Snap Tolerance level is used to extend shape around origin point
			BoundingBox3D gridBoundingBox = new BoundingBox3D(gridBlock.Origin, snapToleranceLevel);
			foreach (ISegment3D segment in gridBlock.GetSegments())
			{
				gridBoundingBox.Inflate(segment);
			}
			return gridBoundingBox;
		}

		/// <summary>
		/// Returns the dictionary containing GridBlock to its intersecting GridBlocks.
		/// </summary>
		/// <param name="elementList">List of element</param>
		/// <param name="snapToleranceLevel"></param>
		/// <returns></returns>
		private IDictionary<GridBlock, IList<GridBlock>> GetIntersectionGridBlock(List<GridBlock> elementList, double snapToleranceLevel)
		{
			IDictionary<GridBlock, IList<GridBlock>> intersectionGridBlockDictionary = new Dictionary<GridBlock, IList<GridBlock>>();
			if (elementList == null)
			{
				return intersectionGridBlockDictionary;
			}
			// Each pair is tested in both directions, giving n*(n-1) box tests for n blocks.
			for (int startIndex = 0; startIndex < elementList.Count; startIndex++)
			{
				GridBlock activeGridblock = elementList[startIndex];
				IList<GridBlock> interSectionBlocksToActiveBlock = new List<GridBlock>();
				BoundingBox3D activeBoundingBox = GetGridBoundingBox(activeGridblock, snapToleranceLevel);
				for (int middleIndex = 0; middleIndex < elementList.Count; middleIndex++)
				{
					GridBlock boundedGridblock = elementList[middleIndex];
					if (!activeGridblock.Equals(boundedGridblock))
					{
						BoundingBox3D boundedBoundingBox = GetGridBoundingBox(boundedGridblock, snapToleranceLevel);
						if (activeBoundingBox.Intersects(boundedBoundingBox))
						{
							interSectionBlocksToActiveBlock.Add(boundedGridblock);
						}
					}
				}
				intersectionGridBlockDictionary.Add(activeGridblock, interSectionBlocksToActiveBlock);
			}
			return intersectionGridBlockDictionary;
		}

		/// <summary>
		/// Add a point in point collection.
		/// </summary>
		/// <param name="pointList"></param>
		/// <param name="point"></param>
		private void AddPoint(List<IPoint3D> pointList, IPoint3D point)
		{
			if (pointList == null || point == null)
			{
				return;
			}

			// Points within tolerance of an existing one are treated as duplicates, so the list
			// keeps the first one.
			if (!pointList.Exists(equalPoint => equalPoint.IsEqualWithTolerance(point)))
			{
				pointList.Add(point);
			}
		}

		/// <summary>
		/// Add the list of points to the point collection.
		/// </summary>
		/// <param name="pointList"></param>
		/// <param name="addPointList"></param>
		private void AddPoint(List<IPoint3D> pointList, IList<IPoint3D> addPointList)
		{
			if (pointList == null || addPointList == null)
			{
				return;
			}
			foreach (IPoint3D point in addPointList)
			{
				AddPoint(pointList, point);
			}
		}

		/// <summary>
		/// Converts all the point in Grid Block to Point collection.
		/// </summary>
		/// <param name="gridBlock">Grid Block</param>
		/// <returns></returns>
		private IList<IPoint3D> GetGridPoints(GridBlock gridBlock)
		{
			if (gridBlock == null)
			{
				return null;
			}
			List<ISegment3D> segmentList = new List<ISegment3D>();
			segmentList.AddRange(gridBlock.GetSegments());
			return ConvertSegmentListToPointList(segmentList);
		}
		
		/// <summary>
		/// Gets the list of Segment from GridBlock.
		/// </summary>
		/// <param name="gridBlock"></param>
		private IList<ISegment3D> GetGridSegments(GridBlock gridBlock)
		{
			List<ISegment3D> segmentList = new List<ISegment3D>();
			if (gridBlock == null)
			{
				return segmentList;
			}
			foreach (GridLine gridLine in gridBlock.GridLinesAlongX)
			{
				segmentList.AddRange(gridLine.GridGeometry.Segments);
			}
			foreach (GridLine gridLine in gridBlock.GridLinesAlongY)
			{
				segmentList.AddRange(gridLine.GridGeometry.Segments);
			}
			return segmentList;
		}

		/// <summary>
		/// Converts the segment to point list.
		/// </summary>
		/// <param name="segment">Segment</param>
		/// <returns></returns>
		private IList<IPoint3D> ConvertSegmentToPointList(ISegment3D segment)
		{
			IList<IPoint3D> pointList = new List<IPoint3D>();
			if (segment == null)
			{
				return pointList;
			}
			pointList.Add(segment.StartPoint);
			pointList.Add(segment.EndPoint);
			return pointList;
		}

		/// <summary>
		/// Converts the list of segment to list of points.
		/// </summary>
		/// <param name="segmentlist">List of segments</param>
		/// <returns></returns>
		private IList<IPoint3D> ConvertSegmentListToPointList(IList<ISegment3D> segmentlist)
		{
			List<IPoint3D> pointList = new List<IPoint3D>();
			if (segmentlist == null)
			{
				return pointList;
			}

			foreach (ISegment3D segment in segmentlist)
			{
				IList<IPoint3D> points = ConvertSegmentToPointList(segment);
				if (points != null)
				{
					pointList.AddRange(points);
				}
			}
			return pointList;
		}

		/// <summary>
		/// Calculates the grid points for active Grid Block or Hover Grid block.
		/// </summary>
		/// <param name="mousePoint">Mouse Point</param>
		/// <param name="mouseBoundingBox">Mouse Bounding Box</param>
		/// <param name="elementList">List of element in drawing area</param>
		/// <param name="snapToleranceLevel"></param>
		/// <returns></returns>
		private IPoint3D CalculateGridPoint(IPoint3D mousePoint, BoundingBox3D mouseBoundingBox, List<IModelItem> elementList, double snapToleranceLevel)
		{
			if (mousePoint == null || mouseBoundingBox == null || elementList == null)
			{
				return null;
			}
			List<GridBlock> boundedGridBlock = new List<GridBlock>();
			GetBoundedGrids(mouseBoundingBox, elementList, boundedGridBlock, snapToleranceLevel);
			if (boundedGridBlock.Count < 1)
			{
				return null;
			}

			List<IPoint3D> intersectionPoint = new List<IPoint3D>();
			foreach (GridBlock boundGridBlock in boundedGridBlock)
			{
				List<IPoint3D> gridPointList;

				if (dictionaryGridPoint.TryGetValue(boundGridBlock, out gridPointList))
				{
					intersectionPoint.AddRange(gridPointList);
				}
			}
			if (intersectionPoint.Count < 1)
			{
				return null;
			}
			IPoint3D nearestPoint = GetNearestSnapPoint(mousePoint, intersectionPoint);
			// The nearest cached point counts only when it lies within the snap tolerance of the
			// cursor.
			if (GeomOperation.Distance(mousePoint, nearestPoint).IsGreater(snapToleranceLevel))
			{
				return null;
			}
			return nearestPoint;
		}

		/// <summary>
		/// Gets the list of grid blocks which are intersected by mouse bounding box.
		/// </summary>
		/// <param name="mouseBoundingBox">Mouse Bounding Box</param>
		/// <param name="elementList">List of element in drawing area</param>
		/// <param name="gridBlockList">List of grid block</param>
		/// <param name="factor"></param>
		private void GetBoundedGrids(BoundingBox3D mouseBoundingBox, List<IModelItem> elementList, List<GridBlock> gridBlockList, double factor)
		{
			foreach (IModelItem element in elementList)
			{
				GridBlock gridBlock = element as GridBlock;
				if (gridBlock != null)
				{
					BoundingBox3D gridBoundingBox = GetGridBoundingBox(gridBlock, factor);
					if (mouseBoundingBox.Intersects(gridBoundingBox))
					{
						gridBlockList.Add(gridBlock);
					}
				}
			}
		}

		/// <summary>
		/// Gets the Horizon snap point using screen point .
		/// </summary>
		/// <param name="screenPoint"></param>
		/// <param name="activeGridBlock"></param>
		/// <param name="horizonVisibility"></param>
		/// <param name="horizonSettings"></param>
		/// <returns></returns>
		private IPoint3D GetHorizonSnapPoint(IPoint3D screenPoint,GridBlock activeGridBlock, HorizonVisibility horizonVisibility,IHorizonSettings horizonSettings)
		{
			if (horizonVisibility == HorizonVisibility.Global)
			{
				// The global grid is the XY plane at the world origin.
				Matrix44 orthoHorizonMatrix = new Matrix44(new Point3D(), new Vector3D(1,0,0), new Vector3D(0,1,0));
				return GetOrthoSnapPoint(screenPoint, orthoHorizonMatrix, horizonSettings);
			}
			else if(horizonVisibility == HorizonVisibility.Local)
			{
				if(activeGridBlock == null)
				{
					return null;
				}
				// The local grid is centred on the block's origin and turned by its rotation about
				// Z; other block types give no point.
				Matrix44 orthoHorizonMatrix = new Matrix44(activeGridBlock.Origin, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0));
				RectangularGridBlock rectangularGridBlock = activeGridBlock as RectangularGridBlock;
				if (rectangularGridBlock != null)
				{

					orthoHorizonMatrix.Rotate(rectangularGridBlock.RotationAngle, orthoHorizonMatrix.AxisZ);
					return GetOrthoSnapPoint(screenPoint, orthoHorizonMatrix, horizonSettings);
				}

				CircularGridBlock circularGridBlock = activeGridBlock as CircularGridBlock;
				if (circularGridBlock != null)
				{
					orthoHorizonMatrix.Rotate(circularGridBlock.RotationAngle, orthoHorizonMatrix.AxisZ);
					return GetRadialSnapPoint(screenPoint, orthoHorizonMatrix, horizonSettings);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the point to snap on horizon radial grid.
		/// </summary>
		/// <param name="screenPoint">Screen point</param>
		/// <param name="matrix">Screen point matrix</param>
		/// <param name="horizonSettings">Horizon Settings</param>
		/// <returns></returns>
		private IPoint3D GetRadialSnapPoint(IPoint3D screenPoint, Matrix44 matrix, IHorizonSettings horizonSettings)
		{
			// Transform to local
			IPoint3D localPoint = matrix.TransformToLCS(screenPoint);
			IPoint3D localOrigin = matrix.TransformToLCS(matrix.Origin);

			var totalDistance = GeomOperation.Distance(localOrigin, localPoint);
			// vector from origin to mousePoint
			Vector3D vector = GeomOperation.Subtract(localPoint, localOrigin);
			vector = vector.Normalize;
			// Calculate cosine angle for the vector from origin to mousePoint.
			double angle =  GeomOperation.GetAngle(new Vector3D(1, 0, 0),vector);
			// GetAngle gives 0 to pi, so vectors below the X axis are mirrored to reach the full 0
			// to 2 pi range.
			if (vector.DirectionY.IsLesser(0))
			{
				angle = (2 * System.Math.PI) - angle;
			}
			// Calculate Distance
			double spacing = horizonSettings.Spacing;
			double angularSpacing = horizonSettings.AngularSpacing;
			// With the fine grid shown, both distance and angle steps are scaled by the FineGrid
			// factor.
			if (horizonSettings.ShowFineGrid)
			{
				spacing *= horizonSettings.FineGrid;
				angularSpacing *= horizonSettings.FineGrid;
			}
			// Snap point between Circular and Radial lines
			var offsetX = GetNearestOffset(spacing, totalDistance);
			// Find the offset angle
			double offsetDegree = GetNearestOffset(angularSpacing, angle);
			// Calculate final snap point
			IPoint3D snapPoint = GeomOperation.ToPoint(GeomOperation.Rotate(new Vector3D(offsetX, 0, 0), matrix.AxisZ, offsetDegree));
			// Translate to Global
			snapPoint = matrix.TransformToGCS(snapPoint);
			return snapPoint;
		}

		/// <summary>
		/// Gets the point to snap on horizon ortho grid.
		/// </summary>
		/// <param name="screenPoint">Screen point</param>
		/// <param name="matrix">Screen point matrix</param>
		/// <param name="horizonSettings">Horizon Settings</param>
		private IPoint3D GetOrthoSnapPoint(IPoint3D screenPoint, Matrix44 matrix, IHorizonSettings horizonSettings)
		{
			double spacing = horizonSettings.Spacing;
			if (horizonSettings.ShowFineGrid)
			{
				spacing *= horizonSettings.FineGrid;
			}
			IPoint3D localPoint = matrix.TransformToLCS(screenPoint);
			var x = localPoint.X;
			var y = localPoint.Y;
			// Each axis is rounded on its own, so the result is the nearest grid node in the local
			// plane.
			double offsetX = GetNearestOffset(spacing, x);
			double offsetY = GetNearestOffset(spacing, y);
			IPoint3D point = new Point3D(offsetX, offsetY, 0);
			point = matrix.TransformToGCS(point);
			return point;
		}

		/// <summary>
		/// Gets the nearest offset for active spacing.
		/// </summary>
		/// <param name="spacing">Active spacing</param>
		/// <param name="totalDistance">Total distance</param>
		private double GetNearestOffset(double spacing, double totalDistance)
		{
			// C# % keeps the dividend's sign. For spacing 10: 17 gives 20, 13 gives 10, -17 gives
			// -20.
			double offset = totalDistance % spacing;
			double totalLength = 0;
			if (System.Math.Abs(offset).IsGreater(spacing / 2))
			{
				totalLength = totalDistance - offset;
				if (offset.IsGreater(0))
				{
					totalLength += spacing;
				}
				else
				{
					totalLength -= spacing;
				}
			}
			else
			{
				totalLength = totalDistance - offset;
			}
			return totalLength;
		} 
		#endregion
	}
}

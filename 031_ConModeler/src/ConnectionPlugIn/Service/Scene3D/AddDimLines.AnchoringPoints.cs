/*
 * Builds the point lists for dimension lines that measure bolt or anchor positions on plates, and
 * draws one dimension line for a line support. Each point method reads row or column offsets from
 * a fastening or anchoring, or bolt positions from ConnectionFactory, and sorts them. It then
 * places them on one axis of a local coordinate system and converts them to global coordinates.
 * Origin or boundary reference points are merged into the sorted sequence, so consecutive points
 * form the dimension chain. GetDimensionLinePointsForAnchoring and both AroundPoint overloads
 * return nothing when a bolt grid was exploded in the editor. GetProfileBoundary supplies the
 * rectangle that the boundary-offset case measures from.
 */
using GALVENO;
using CI.Geometry3D;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.Presentation.Scene3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// Chooses one of three layouts: nothing for exploded grids or exactly ByPoints, points
		/// measured from the edges of profileBoundary when ByBoundaryOffset is set, and otherwise
		/// points on an axis through the plate LCS origin. Every point is built in plate LCS
		/// coordinates and converted with TransformToGCS.
		/// </summary>
		private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate plate, PlateSizeMethodTypes plateSizeMethod, IFastening fastening, IConnectedBeam member, Rect profileBoundary, bool addReferencePoints = true)
		{
			List<IPoint3D> linePoints = new List<IPoint3D>();
			if (IsFasteningExploded(fastening))
			{
				return linePoints;
			}
			// Compared with ==, unlike the HasFlag tests below, so a value that combines ByPoints
			// with other flags continues.
			if (plateSizeMethod == PlateSizeMethodTypes.ByPoints)
			{
				return linePoints;
			}
			// In a WPF Rect, Top is the smaller Y and Bottom is Top plus Height, so Top is the
			// lower edge in plate coordinates.
			if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.ByBoundaryOffset))
			{
				if (vertical)
				{
					// Each flag lets its reference corner go in at most once. Starting them as
					// true when addReferencePoints is false suppresses both corners entirely.
					bool firstReferenceAdded = !addReferencePoints;
					bool secondReferenceAdded = !addReferencePoints;
					// For symmetric rows the ordinary Rows also serve as the negative side. Each
					// value is placed at Top minus the value.
					foreach (double negativeRowOffset in (fastening.RowsSymmetry != Symmetry.Symmetry ? fastening.RowsNegative : fastening.Rows).ConvertToDoubles().OrderBy((double x) => x))
					{
						// In ascending order, the first value whose negation is positive is the
						// first negative value, so the Top corner goes in just before it.
						if (-negativeRowOffset > 0.0 && !firstReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							firstReferenceAdded = true;
						}
						if (-negativeRowOffset > profileBoundary.Bottom && !secondReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
							secondReferenceAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top - negativeRowOffset, 0.0)));
					}
					// Any corner the loop did not add is forced in here, so both flags are true
					// from this point on.
					if (!firstReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						firstReferenceAdded = true;
					}
					if (!secondReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
						secondReferenceAdded = true;
					}
					// Positive rows are measured from Bottom. For example, Bottom 200 and offset
					// 30 give a point at y 230.
					foreach (double positiveRowOffset in fastening.Rows.ConvertToDoubles().OrderBy((double x) => x))
					{
						if (positiveRowOffset > 0.0 && !firstReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
							firstReferenceAdded = true;
						}
						if (positiveRowOffset > profileBoundary.Top && !secondReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							secondReferenceAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom + positiveRowOffset, 0.0)));
					}
				}
				else
				{
					bool firstReferenceAdded = !addReferencePoints;
					bool secondReferenceAdded = !addReferencePoints;
					// The horizontal case mirrors the vertical one along the Top edge. Negative
					// columns are placed at Left minus the value and positive ones at Right plus
					// the value.
					foreach (double negativeColOffset in (fastening.ColsSymmetry != Symmetry.Symmetry ? fastening.ColsNegative : fastening.Cols).ConvertToDoubles().OrderBy((double x) => x))
					{
						if (-negativeColOffset > 0.0 && !firstReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							firstReferenceAdded = true;
						}
						if (-negativeColOffset > profileBoundary.Right && !secondReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
							secondReferenceAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left - negativeColOffset, profileBoundary.Top, 0.0)));
					}
					if (!firstReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						firstReferenceAdded = true;
					}
					if (!secondReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
						secondReferenceAdded = true;
					}
					foreach (double positiveColOffset in fastening.Cols.ConvertToDoubles().OrderBy((double x) => x))
					{
						if (positiveColOffset > 0.0 && !firstReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
							firstReferenceAdded = true;
						}
						if (positiveColOffset > profileBoundary.Left && !secondReferenceAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							secondReferenceAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right + positiveColOffset, profileBoundary.Top, 0.0)));
					}
					if (!firstReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
					}
					if (!secondReferenceAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						secondReferenceAdded = true;
					}
				}
			}
			else if (vertical)
			{
				// The origin reference is inserted into the sorted sequence at most once.
				bool originAdded = !addReferencePoints;
				IEnumerable<double> rowOffsets = fastening.Rows.ConvertToDoubles().OrderBy((double x) => x);
				// FromCenter first adds each row value negated. With rows 50 and 100, neither
				// negation is positive, so the points run -50, -100, then the origin, then 50,
				// 100.
				if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.FromCenter))
				{
					foreach (double mirroredRowOffset in rowOffsets)
					{
						if (-mirroredRowOffset > 0.0 && !originAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
							originAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0 - mirroredRowOffset, 0.0)));
					}
					// After the mirrored block the origin is always present, so the regular loop
					// below does not add it again.
					if (!originAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
				}
				rowOffsets = fastening.Rows.ConvertToDoubles().OrderBy((double x) => x);
				// Without FromCenter, values -20, 50, 100 yield -20, the origin (before the first
				// positive value), 50, 100.
				foreach (double rowOffset in rowOffsets)
				{
					if (rowOffset > 0.0 && !originAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
					linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, rowOffset, 0.0)));
				}
				// When no value is positive, the origin becomes the last point.
				if (!originAdded)
				{
					linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			else
			{
				// Same procedure as the vertical case, with the column values laid on the plate
				// LCS X axis.
				bool originAdded = !addReferencePoints;
				IEnumerable<double> colOffsets = fastening.Cols.ConvertToDoubles().OrderBy((double x) => x);
				if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.FromCenter))
				{
					foreach (double mirroredColOffset in colOffsets)
					{
						if (-mirroredColOffset > 0.0 && !originAdded)
						{
							linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
							originAdded = true;
						}
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0 - mirroredColOffset, 0.0, 0.0)));
					}
					if (!originAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
				}
				colOffsets = fastening.Cols.ConvertToDoubles().OrderBy((double x) => x);
				foreach (double colOffset in colOffsets)
				{
					if (colOffset > 0.0 && !originAdded)
					{
						linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
					linePoints.Add(plate.LCS.TransformToGCS(new Point3D(colOffset, 0.0, 0.0)));
				}
				if (!originAdded)
				{
					linePoints.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			return linePoints;
		}

		/// <summary>
		/// Reads the row or column text of an anchoring, parses each group into absolute positions
		/// and lays them, sorted, on the Y or X axis of the given LCS. The origin is always
		/// included. A null Rows or Cols text gives an empty list.
		/// </summary>
		private List<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical, IMatrix44 LCS, IAnchoring anchoring)
		{
			List<IPoint3D> linePoints = new List<IPoint3D>();
			if (IsFasteningExploded(anchoring))
			{
				return linePoints;
			}
			// Positions from all groups are pooled before sorting, so group order does not affect
			// the chain.
			List<double> allPositions = new List<double>();
			if (vertical)
			{
				bool originAdded = false;
				if (anchoring.Rows == null)
				{
					return linePoints;
				}
				string[] groups = AnchoringDataHelper.ParseToGroups(anchoring.Rows);
				foreach (string groupText in groups)
				{
					double[] groupPositions = AnchoringDataHelper.ParseToAbsPos(groupText, 1000.0);
					foreach (double absPosition in groupPositions)
					{
						allPositions.Add(absPosition);
					}
				}
				// Positions 100 and -50 give -50, origin, 100. A position exactly 0 is not greater
				// than zero, so values 0 and 50 give 0, origin, 50, with two points at zero.
				foreach (double sortedPosition in from x in allPositions
				orderby x
				select x)
				{
					if (sortedPosition > 0.0 && !originAdded)
					{
						linePoints.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
					linePoints.Add(LCS.TransformToGCS(new Point3D(0.0, sortedPosition, 0.0)));
				}
				// When every position is zero or negative, the origin is appended after them.
				if (!originAdded)
				{
					linePoints.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			else
			{
				bool originAdded = false;
				if (anchoring.Cols == null)
				{
					return linePoints;
				}
				string[] groups = AnchoringDataHelper.ParseToGroups(anchoring.Cols);
				foreach (string groupText in groups)
				{
					double[] groupPositions = AnchoringDataHelper.ParseToAbsPos(groupText, 1000.0);
					foreach (double absPosition in groupPositions)
					{
						allPositions.Add(absPosition);
					}
				}
				foreach (double sortedPosition in from x in allPositions
				orderby x
				select x)
				{
					if (sortedPosition > 0.0 && !originAdded)
					{
						linePoints.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						originAdded = true;
					}
					linePoints.Add(LCS.TransformToGCS(new Point3D(sortedPosition, 0.0, 0.0)));
				}
				if (!originAdded)
				{
					linePoints.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			return linePoints;
		}

		/// <summary>
		/// A grid counts only when its MyFlags equals WasExploded exactly, because the test uses ==
		/// and not a flag test. Missing EditorData means not exploded.
		/// </summary>
		private static bool IsFasteningExploded(IAnchoring anchoring)
		{
			if (anchoring.EditorData != null)
			{
				if (anchoring.EditorData.BoltGrids.Any((BoltGridEditorData grid) => grid.MyFlags == BoltGridEditorData.Flags.WasExploded))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsFasteningExploded(IFastening fastening)
		{
			if (fastening.EditorData != null)
			{
				if (fastening.EditorData.BoltGrids.Any((BoltGridEditorData grid) => grid.MyFlags == BoltGridEditorData.Flags.WasExploded))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the rows for a vertical line and the columns otherwise. A null or empty group set,
		/// or an exploded grid, gives an empty array.
		/// </summary>
		private IList<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			NumberGroups numberGroups = (vertical ? fastening.Rows : fastening.Cols);
			if (numberGroups == null || numberGroups.Count == 0 || IsFasteningExploded(fastening))
			{
				return new IPoint3D[0];
			}
			List<double> offsets = numberGroups.ConvertToDoubles();
			// Zero is added only when no value equals exactly 0.0, so -30 and 40 become -30, 0,
			// 40. Duplicates from ConvertToDoubles remain.
			if (!offsets.Contains(0.0))
			{
				offsets.Add(0.0);
			}
			offsets.Sort();
			// The delegate captures vertical and LCS and places each value on the Y or X axis of
			// that LCS.
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return offsets.Select(createPoint).ToArray();
		}

		/// <summary>
		/// Takes the Y or X coordinate of every bolt point that ConnectionFactory generates. No
		/// duplicates are removed, so bolts sharing a coordinate repeat it. Zero is added when
		/// absent, so the chain starts from the LCS origin side as well.
		/// </summary>
		private IList<IPoint3D> GetDimensionLinePointsFromBegin(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			List<System.Windows.Point> boltPoints = ConnectionFactory.CreateRectangularPoints(fastening).ToList();
			if (boltPoints.Count == 0)
			{
				return new IPoint3D[0];
			}
			List<double> boltCoordinates = new List<double>();
			if (vertical)
			{
				boltCoordinates.AddRange(boltPoints.Select((System.Windows.Point p) => p.Y));
			}
			else
			{
				boltCoordinates.AddRange(boltPoints.Select((System.Windows.Point p) => p.X));
			}
			// Contains uses exact equality, so a coordinate that is only close to zero still gets
			// a separate 0.0 point.
			if (!boltCoordinates.Contains(0.0))
			{
				boltCoordinates.Add(0.0);
			}
			boltCoordinates.Sort();
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return boltCoordinates.Select(createPoint).ToArray();
		}

		/// <summary>
		/// Same as GetDimensionLinePointsFromBegin but without adding zero, so the chain starts at
		/// the smallest bolt coordinate.
		/// </summary>
		private IList<IPoint3D> GetDimensionLinePointsWithoutBegin(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			List<System.Windows.Point> boltPoints = ConnectionFactory.CreateRectangularPoints(fastening).ToList();
			if (boltPoints.Count == 0)
			{
				return new IPoint3D[0];
			}
			List<double> boltCoordinates = new List<double>();
			if (vertical)
			{
				boltCoordinates.AddRange(boltPoints.Select((System.Windows.Point p) => p.Y));
			}
			else
			{
				boltCoordinates.AddRange(boltPoints.Select((System.Windows.Point p) => p.X));
			}
			boltCoordinates.Sort();
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return boltCoordinates.Select(createPoint).ToArray();
		}

		/// <summary>
		/// Assumes the original outline has at least two segments, with the first starting at one
		/// corner and the second ending at the opposite corner. Both corners are taken into plate
		/// LCS and moved inward by the four offsets.
		/// </summary>
		private Rect GetProfileBoundary(IPlate plate, double offsetLeft, double offsetRight, double offsetTop, double offsetBottom)
		{
			IPoint3D bottomLeft = plate.LCS.TransformToLCS(plate.OriginalGeometry.Outline[0].StartPoint);
			bottomLeft.X += offsetLeft;
			bottomLeft.Y += offsetBottom;
			IPoint3D topRight = plate.LCS.TransformToLCS(plate.OriginalGeometry.Outline[1].EndPoint);
			topRight.X -= offsetRight;
			topRight.Y -= offsetTop;
			// Rect(Point, Point) spans both points in either order. If offsets larger than the
			// plate push the corners past each other, the size stays non-negative and the edges
			// swap.
			return new Rect(new System.Windows.Point(bottomLeft.X, bottomLeft.Y), new System.Windows.Point(topRight.X, topRight.Y));
		}

		/// <summary>
		/// Dimensions the first supported area that lies on a line. The chain runs from the start
		/// to the end of that line's first segment, plus a support position point when one applies.
		/// The result is one DimLineVM added to the target and the cache.
		/// </summary>
		private void DrawDimensionOfLineSupport(CI.DataModel.IDataModel target, ILineSupportParam lsup, IConnectionModel model, List<CI.DataModel.IModelItem> cache, ConSceneBuilderSetup setup)
		{
			ISupportedArea supportedArea = model.SupportedAreas.Values.FirstOrDefault((ISupportedArea sa) => sa.SupportedArea is ILine);
			IPlate supportedPlate = supportedArea.SupportedPlate;
			IPolyLine3D supportedLine = supportedArea.SupportedLine;
			// Returns without drawing when the plate or line is missing or the plate does not
			// belong to a connected beam.
			if (supportedPlate == null || supportedLine == null || !(supportedPlate.Assembly is IConnectedBeam connectedBeam))
			{
				return;
			}
			CI.DataModel.IDataModel visualObject = target;
			// The collision points are the two ends of the first supported segment.
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			ISegment3D firstSegment = supportedLine.Segments.First();
			collisionPoints.Add(firstSegment.StartPoint);
			collisionPoints.Add(firstSegment.EndPoint);
			IList<IPoint3D> dimPoints = new List<IPoint3D>();
			IList<IList<IPoint3D>> dimChains = new List<IList<IPoint3D>>();
			IPoint3D startPoint = supportedLine[0].StartPoint;
			IPoint3D endPoint = supportedLine[0].EndPoint;
			// Both ends go into plate LCS and straight back to global coordinates before joining
			// the chain.
			IPoint3D startInPlate = supportedPlate.LCS.TransformToLCS(startPoint);
			IPoint3D endInPlate = supportedPlate.LCS.TransformToLCS(endPoint);
			IPoint3D startPointGcs = supportedPlate.LCS.TransformToGCS(startInPlate);
			IPoint3D endPointGcs = supportedPlate.LCS.TransformToGCS(endInPlate);
			dimPoints.Add(startPointGcs);
			dimPoints.Add(endPointGcs);
			double supportXPosition = lsup.SupportXposition;
			// A third point is added only for a partial-length support at a non-zero position.
			if (!lsup.FullMemberLength && !supportXPosition.IsZero())
			{
				// For a continuous member that is not an added member, the point is the centre of
				// the plate bounding box. Its corners are converted to global coordinates before
				// the midpoint is taken.
				if (connectedBeam.IsContinuous() && !connectedBeam.IsAddedMember())
				{
					BoundingBox3D boundingBox = supportedPlate.GetBoundingBox();
					System.Windows.Media.Media3D.Point3D boxMin = supportedPlate.LCS.TransformToGCS(boundingBox.MinimumValue).ToMediaPoint();
					System.Windows.Media.Media3D.Point3D boxMax = supportedPlate.LCS.TransformToGCS(boundingBox.MaximumValue).ToMediaPoint();
					IPoint3D boxCentre = GeomOperation.GetMidPoint(ref boxMin, ref boxMax).ToIndoPoint3D();
					dimPoints.Add(boxCentre);
				}
				else
				{
					// Otherwise the start point is moved along the first segment's direction
					// scaled by -supportXPosition, so a positive position moves it opposite to the
					// segment direction.
					Point3D supportPoint = new Point3D(startPoint);
					System.Windows.Media.Media3D.Vector3D shift = GeomOperation.GetDirection(firstSegment);
					shift *= 0.0 - supportXPosition;
					supportPoint.Move(ref shift);
					dimPoints.Add(supportPoint);
				}
			}
			dimChains.Add(dimPoints);
			// The dimension plane starts from a copy of the plate LCS and is turned a quarter turn
			// about its X axis below.
			Matrix44 matrix = new Matrix44(supportedPlate.LCS);
			System.Windows.Media.Media3D.Point3D segmentStart = firstSegment.StartPoint.ToMediaPoint();
			segmentStart = connectedBeam.LCS.TransformToLCS(segmentStart);
			System.Windows.Media.Media3D.Point3D segmentEnd = firstSegment.EndPoint.ToMediaPoint();
			segmentEnd = connectedBeam.LCS.TransformToLCS(segmentEnd);
			// The test point is the segment midpoint in beam LCS, shifted by one plate thickness
			// along the plate normal, which is also converted into beam LCS.
			IPoint3D testPoint = GeomOperation.GetMidPoint(ref segmentStart, ref segmentEnd).ToIndoPoint3D();
			Vector3D normalOffset = new Vector3D(supportedPlate.LCS.AxisZ).Normalize;
			normalOffset = connectedBeam.LCS.TransformToLCS(normalOffset);
			normalOffset *= supportedPlate.Thickness;
			testPoint.Move(normalOffset);
			// The box collects every outline point of the member's plates in beam LCS, so the box
			// and the test point share one frame.
			BoundingBox3D memberPlatesBox = new BoundingBox3D();
			foreach (IPlate memberPlate in connectedBeam.Plates.Values)
			{
				foreach (ISegment3D segment in memberPlate.Geometry.Outline.Segments)
				{
					IPoint3D outlineStart = connectedBeam.LCS.TransformToLCS(segment.StartPoint);
					memberPlatesBox.Inflate(outlineStart);
					IPoint3D outlineEnd = connectedBeam.LCS.TransformToLCS(segment.EndPoint);
					memberPlatesBox.Inflate(outlineEnd);
				}
			}
			// The sign of the quarter turn depends on whether the offset test point lies inside
			// that box.
			if ((int)memberPlatesBox.IsPointInside(testPoint) == 1)
			{
				matrix.Rotate(-(Math.PI / 2.0), matrix.AxisX);
			}
			else
			{
				matrix.Rotate(System.Math.PI / 2.0, matrix.AxisX);
			}
			DimLineVM dimLineVM = new DimLineVM(dimChains);
			dimLineVM.LCS = matrix;
			dimLineVM.OppositeSide = false;
			dimLineVM.CollisionPoints = collisionPoints;
			dimLineVM.ExtensionLineOffset = 0.04;
			// The same view model goes into the target data model and into the caller's cache
			// list.
			visualObject.AddDataElement(dimLineVM);
			cache.Add(dimLineVM);
		}
	}
}

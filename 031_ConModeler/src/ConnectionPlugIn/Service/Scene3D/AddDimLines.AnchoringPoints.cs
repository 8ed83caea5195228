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
		/// Returns points along one side of the plate boundary for the bolt rows (vertical) or
		/// columns (horizontal), in the plate LCS converted to global coordinates. Exploded grids
		/// and plates sized by points yield an empty list.
		/// </summary>
		private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate plate, PlateSizeMethodTypes plateSizeMethod, IFastening fastening, IConnectedBeam member, Rect profileBoundary, bool addReferencePoints = true)
		{
			List<IPoint3D> list = new List<IPoint3D>();
			if (IsFasteningExploded(fastening))
			{
				return list;
			}
			if (plateSizeMethod == PlateSizeMethodTypes.ByPoints)
			{
				return list;
			}
			if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.ByBoundaryOffset))
			{
				if (vertical)
				{
					bool flag = !addReferencePoints;
					bool flag2 = !addReferencePoints;
					// Negative-side offsets are taken from RowsNegative unless the rows are
					// symmetric, in which case the positive rows serve both sides. Values are
					// sorted ascending so points run in order along the line.
					foreach (double item in (fastening.RowsSymmetry != Symmetry.Symmetry ? fastening.RowsNegative : fastening.Rows).ConvertToDoubles().OrderBy((double x) => x))
					{
						// Each reference corner is inserted at most once, the first time an offset
						// passes its threshold; the flags start true when addReferencePoints is
						// false, so no corners are added then.
						if (-item > 0.0 && !flag)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							flag = true;
						}
						if (-item > profileBoundary.Bottom && !flag2)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
							flag2 = true;
						}
						// Negative-side rows are measured downward from the top edge: Top 200 with
						// offset 50 gives y = 150.
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top - item, 0.0)));
					}
					// If no offset passed the threshold, the reference corner is still appended
					// after the negative points, so the line always reaches both boundary edges
					// when reference points are requested.
					if (!flag)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						flag = true;
					}
					if (!flag2)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
						flag2 = true;
					}
					// Positive-side rows are measured upward from the bottom edge: Bottom 0 with
					// offset 50 gives y = 50.
					foreach (double item2 in fastening.Rows.ConvertToDoubles().OrderBy((double x) => x))
					{
						if (item2 > 0.0 && !flag)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0.0)));
							flag = true;
						}
						if (item2 > profileBoundary.Top && !flag2)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							flag2 = true;
						}
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom + item2, 0.0)));
					}
				}
				else
				{
					bool flag3 = !addReferencePoints;
					bool flag4 = !addReferencePoints;
					foreach (double item3 in (fastening.ColsSymmetry != Symmetry.Symmetry ? fastening.ColsNegative : fastening.Cols).ConvertToDoubles().OrderBy((double x) => x))
					{
						if (-item3 > 0.0 && !flag3)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							flag3 = true;
						}
						if (-item3 > profileBoundary.Right && !flag4)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
							flag4 = true;
						}
						// Negative-side columns are measured leftward from the left edge: Left 10
						// with offset 30 gives x = -20.
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left - item3, profileBoundary.Top, 0.0)));
					}
					if (!flag3)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						flag3 = true;
					}
					if (!flag4)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
						flag4 = true;
					}
					foreach (double item4 in fastening.Cols.ConvertToDoubles().OrderBy((double x) => x))
					{
						if (item4 > 0.0 && !flag3)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
							flag3 = true;
						}
						if (item4 > profileBoundary.Left && !flag4)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
							flag4 = true;
						}
						// Positive-side columns are measured rightward from the right edge.
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right + item4, profileBoundary.Top, 0.0)));
					}
					if (!flag3)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0.0)));
					}
					if (!flag4)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0.0)));
						flag4 = true;
					}
				}
			}
			else if (vertical)
			{
				// Without a boundary offset, positions are measured from the plate LCS origin, and
				// one origin point is added where the sorted offsets change sign.
				bool flag5 = !addReferencePoints;
				IEnumerable<double> enumerable = fastening.Rows.ConvertToDoubles().OrderBy((double x) => x);
				// With FromCenter the same rows are also mirrored to the negative side, so each
				// row appears at -d and +d around the origin.
				if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.FromCenter))
				{
					foreach (double item5 in enumerable)
					{
						if (-item5 > 0.0 && !flag5)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
							flag5 = true;
						}
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0 - item5, 0.0)));
					}
					if (!flag5)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag5 = true;
					}
				}
				enumerable = fastening.Rows.ConvertToDoubles().OrderBy((double x) => x);
				foreach (double item6 in enumerable)
				{
					if (item6 > 0.0 && !flag5)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag5 = true;
					}
					list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, item6, 0.0)));
				}
				// Adds the origin at the end when every offset was zero or negative, keeping the
				// origin in the chain.
				if (!flag5)
				{
					list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			else
			{
				bool flag6 = !addReferencePoints;
				IEnumerable<double> enumerable2 = fastening.Cols.ConvertToDoubles().OrderBy((double x) => x);
				if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.FromCenter))
				{
					foreach (double item7 in enumerable2)
					{
						if (-item7 > 0.0 && !flag6)
						{
							list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
							flag6 = true;
						}
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0 - item7, 0.0, 0.0)));
					}
					if (!flag6)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag6 = true;
					}
				}
				enumerable2 = fastening.Cols.ConvertToDoubles().OrderBy((double x) => x);
				foreach (double item8 in enumerable2)
				{
					if (item8 > 0.0 && !flag6)
					{
						list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag6 = true;
					}
					list.Add(plate.LCS.TransformToGCS(new Point3D(item8, 0.0, 0.0)));
				}
				if (!flag6)
				{
					list.Add(plate.LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			return list;
		}

		/// <summary>
		/// Builds a chain through the anchoring rows or columns around the LCS origin. Returns
		/// empty when the anchoring is exploded or its rows or columns are null.
		/// </summary>
		private List<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical, IMatrix44 LCS, IAnchoring anchoring)
		{
			List<IPoint3D> list = new List<IPoint3D>();
			if (IsFasteningExploded(anchoring))
			{
				return list;
			}
			List<double> list2 = new List<double>();
			if (vertical)
			{
				bool flag = false;
				if (anchoring.Rows == null)
				{
					return list;
				}
				string[] array = AnchoringDataHelper.ParseToGroups(anchoring.Rows);
				foreach (string pos in array)
				{
					// Each group string is expanded to absolute positions; the 1000.0 argument is
					// passed through unchanged to ParseToAbsPos.
					double[] array2 = AnchoringDataHelper.ParseToAbsPos(pos, 1000.0);
					foreach (double item in array2)
					{
						list2.Add(item);
					}
				}
				foreach (double item2 in from x in list2
				orderby x
				select x)
				{
					// The origin is inserted once, before the first positive position, so it falls
					// in sorted order among the points.
					if (item2 > 0.0 && !flag)
					{
						list.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag = true;
					}
					list.Add(LCS.TransformToGCS(new Point3D(0.0, item2, 0.0)));
				}
				if (!flag)
				{
					list.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			else
			{
				bool flag2 = false;
				if (anchoring.Cols == null)
				{
					return list;
				}
				string[] array = AnchoringDataHelper.ParseToGroups(anchoring.Cols);
				foreach (string pos2 in array)
				{
					double[] array3 = AnchoringDataHelper.ParseToAbsPos(pos2, 1000.0);
					foreach (double item3 in array3)
					{
						list2.Add(item3);
					}
				}
				foreach (double item4 in from x in list2
				orderby x
				select x)
				{
					if (item4 > 0.0 && !flag2)
					{
						list.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
						flag2 = true;
					}
					list.Add(LCS.TransformToGCS(new Point3D(item4, 0.0, 0.0)));
				}
				if (!flag2)
				{
					list.Add(LCS.TransformToGCS(new Point3D(0.0, 0.0, 0.0)));
				}
			}
			return list;
		}

		/// <summary>
		/// A fastening counts as exploded when any bolt grid in its editor data carries exactly the
		/// WasExploded flag; no editor data means not exploded.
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
		/// Unlike the anchoring overload, the origin is inserted as a value before sorting and only
		/// when absent, so a zero offset never yields a duplicate point.
		/// </summary>
		private IList<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			NumberGroups numberGroups = (vertical ? fastening.Rows : fastening.Cols);
			// Null, empty or exploded groups give an empty array rather than a single origin
			// point.
			if (numberGroups == null || numberGroups.Count == 0 || IsFasteningExploded(fastening))
			{
				return new IPoint3D[0];
			}
			List<double> list = numberGroups.ConvertToDoubles();
			if (!list.Contains(0.0))
			{
				list.Add(0.0);
			}
			list.Sort();
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return list.Select(createPoint).ToArray();
		}

		private IList<IPoint3D> GetDimensionLinePointsFromBegin(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			// Uses the actual rectangular bolt positions, so the dimension chain follows the real
			// grid instead of the row offsets.
			List<System.Windows.Point> list = ConnectionFactory.CreateRectangularPoints(fastening).ToList();
			if (list.Count == 0)
			{
				return new IPoint3D[0];
			}
			List<double> list2 = new List<double>();
			if (vertical)
			{
				list2.AddRange(list.Select((System.Windows.Point p) => p.Y));
			}
			else
			{
				list2.AddRange(list.Select((System.Windows.Point p) => p.X));
			}
			// Adding 0 when it is absent makes the chain start at the LCS origin, the begin point
			// the name refers to.
			if (!list2.Contains(0.0))
			{
				list2.Add(0.0);
			}
			list2.Sort();
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return list2.Select(createPoint).ToArray();
		}

		/// <summary>
		/// Same as GetDimensionLinePointsFromBegin, except the origin is not added; only bolt
		/// positions are dimensioned.
		/// </summary>
		private IList<IPoint3D> GetDimensionLinePointsWithoutBegin(bool vertical, IMatrix44 LCS, IFastening fastening)
		{
			List<System.Windows.Point> list = ConnectionFactory.CreateRectangularPoints(fastening).ToList();
			if (list.Count == 0)
			{
				return new IPoint3D[0];
			}
			List<double> list2 = new List<double>();
			if (vertical)
			{
				list2.AddRange(list.Select((System.Windows.Point p) => p.Y));
			}
			else
			{
				list2.AddRange(list.Select((System.Windows.Point p) => p.X));
			}
			list2.Sort();
			Func<double, IPoint3D> createPoint = delegate(double x)
			{
				if (vertical)
				{
					return LCS.TransformToGCS(new Point3D(0.0, x, 0.0));
				}
				return LCS.TransformToGCS(new Point3D(x, 0.0, 0.0));
			};
			return list2.Select(createPoint).ToArray();
		}

		/// <summary>
		/// Takes the first outline segment's start and the second segment's end in the plate LCS as
		/// opposite corners, then shrinks the rectangle by the given offsets on each side.
		/// </summary>
		private Rect GetProfileBoundary(IPlate plate, double offsetLeft, double offsetRight, double offsetTop, double offsetBottom)
		{
			IPoint3D iPoint3D = plate.LCS.TransformToLCS(plate.OriginalGeometry.Outline[0].StartPoint);
			iPoint3D.X += offsetLeft;
			iPoint3D.Y += offsetBottom;
			IPoint3D iPoint3D2 = plate.LCS.TransformToLCS(plate.OriginalGeometry.Outline[1].EndPoint);
			iPoint3D2.X -= offsetRight;
			iPoint3D2.Y -= offsetTop;
			return new Rect(new System.Windows.Point(iPoint3D.X, iPoint3D.Y), new System.Windows.Point(iPoint3D2.X, iPoint3D2.Y));
		}

		/// <summary>
		/// Dimensions the first supported area whose shape is a line, measuring along its first
		/// segment and, when the support is not full length, to the support position.
		/// </summary>
		private void DrawDimensionOfLineSupport(CI.DataModel.IDataModel target, ILineSupportParam lsup, IConnectionModel model, List<CI.DataModel.IModelItem> cache, ConSceneBuilderSetup setup)
		{
			ISupportedArea supportedArea = model.SupportedAreas.Values.FirstOrDefault((ISupportedArea sa) => sa.SupportedArea is ILine);
			IPlate supportedPlate = supportedArea.SupportedPlate;
			IPolyLine3D supportedLine = supportedArea.SupportedLine;
			// Stops silently when the plate or line is missing or the plate does not belong to a
			// connected beam.
			if (supportedPlate == null || supportedLine == null || !(supportedPlate.Assembly is IConnectedBeam connectedBeam))
			{
				return;
			}
			CI.DataModel.IDataModel visualObject = target;
			List<IPoint3D> list = new List<IPoint3D>();
			ISegment3D iSegment3D = supportedLine.Segments.First();
			list.Add(iSegment3D.StartPoint);
			list.Add(iSegment3D.EndPoint);
			IList<IPoint3D> list2 = new List<IPoint3D>();
			IList<IList<IPoint3D>> list3 = new List<IList<IPoint3D>>();
			IPoint3D startPoint = supportedLine[0].StartPoint;
			IPoint3D endPoint = supportedLine[0].EndPoint;
			IPoint3D iPoint3D = supportedPlate.LCS.TransformToLCS(startPoint);
			IPoint3D iPoint3D2 = supportedPlate.LCS.TransformToLCS(endPoint);
			IPoint3D item = supportedPlate.LCS.TransformToGCS(iPoint3D);
			IPoint3D item2 = supportedPlate.LCS.TransformToGCS(iPoint3D2);
			list2.Add(item);
			list2.Add(item2);
			double supportXPosition = lsup.SupportXposition;
			// A zero position or full member length needs only the segment end points.
			if (!lsup.FullMemberLength && !supportXPosition.IsZero())
			{
				// For a continuous member that was not added, the support is dimensioned to the
				// centre of the plate bounding box instead of the given X position.
				if (connectedBeam.IsContinuous() && !connectedBeam.IsAddedMember())
				{
					BoundingBox3D boundingBox = supportedPlate.GetBoundingBox();
					System.Windows.Media.Media3D.Point3D p = supportedPlate.LCS.TransformToGCS(boundingBox.MinimumValue).ToMediaPoint();
					System.Windows.Media.Media3D.Point3D p2 = supportedPlate.LCS.TransformToGCS(boundingBox.MaximumValue).ToMediaPoint();
					IPoint3D item3 = GeomOperation.GetMidPoint(ref p, ref p2).ToIndoPoint3D();
					list2.Add(item3);
				}
				else
				{
					Point3D point3D = new Point3D(startPoint);
					System.Windows.Media.Media3D.Vector3D vector3D = GeomOperation.GetDirection(iSegment3D);
					// Moves from the segment start against the segment direction by
					// SupportXposition.
					vector3D *= 0.0 - supportXPosition;
					point3D.Move(ref vector3D);
					list2.Add(point3D);
				}
			}
			list3.Add(list2);
			Matrix44 matrix = new Matrix44(supportedPlate.LCS);
			System.Windows.Media.Media3D.Point3D point3D2 = iSegment3D.StartPoint.ToMediaPoint();
			point3D2 = connectedBeam.LCS.TransformToLCS(point3D2);
			System.Windows.Media.Media3D.Point3D p3 = iSegment3D.EndPoint.ToMediaPoint();
			p3 = connectedBeam.LCS.TransformToLCS(p3);
			IPoint3D item4 = GeomOperation.GetMidPoint(ref point3D2, ref p3).ToIndoPoint3D();
			// The test point is the segment midpoint, pushed one plate thickness along the plate
			// normal, in member coordinates.
			Vector3D m = new Vector3D(supportedPlate.LCS.AxisZ).Normalize;
			m = connectedBeam.LCS.TransformToLCS(m);
			m *= supportedPlate.Thickness;
			item4.Move(m);
			BoundingBox3D boundingBox3D = new BoundingBox3D();
			foreach (IPlate value in connectedBeam.Plates.Values)
			{
				foreach (ISegment3D segment in value.Geometry.Outline.Segments)
				{
					IPoint3D point = connectedBeam.LCS.TransformToLCS(segment.StartPoint);
					boundingBox3D.Inflate(point);
					IPoint3D point2 = connectedBeam.LCS.TransformToLCS(segment.EndPoint);
					boundingBox3D.Inflate(point2);
				}
			}
			// If that point lies inside the box around all member plates, the dimension plane is
			// turned the other way about X, so the dimension lies on the outer side of the plates.
			if ((int)boundingBox3D.IsPointInside(item4) == 1)
			{
				matrix.Rotate(-(Math.PI / 2.0), matrix.AxisX);
			}
			else
			{
				matrix.Rotate(System.Math.PI / 2.0, matrix.AxisX);
			}
			DimLineVM dimLineVM = new DimLineVM(list3);
			dimLineVM.LCS = matrix;
			dimLineVM.OppositeSide = false;
			dimLineVM.CollisionPoints = list;
			dimLineVM.ExtensionLineOffset = 0.04;
			visualObject.AddDataElement(dimLineVM);
			cache.Add(dimLineVM);
		}
	}
}

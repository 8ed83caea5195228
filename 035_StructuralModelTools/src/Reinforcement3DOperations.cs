/*
 * Turns rebar polylines made only of straight segments into bent shapes, and tells how a
 * reinforced member's reinforcement was obtained. The public ConvertAndRounded walks the corners
 * from last to first. For each corner it calls the internal overload, which uses
 * GetConnectionPointsBend to pick three vertices and flattens them into a plane. It then fits an
 * arc of the bend radius, maps the arc's chord points back and splices them in place of the two
 * segments that meet there. AndHooks adds a start hook and then an end hook through the bend-hook
 * builders. Any segment that is not a line aborts with ArgumentException, while a corner whose arc
 * cannot be fitted stays sharp.
 */
using PrideZa.Diagnostics;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using CI.GiCL2D;
using System;
using System.Windows;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{
		/// <summary>
		/// Static, so one logger serves the whole class; it is created with default options when
		/// the class is first used.
		/// </summary>
		static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ReinforcementLogger", default(LoggerCreationOptions));

		/// <summary>
		/// Get reinforcement source type RDM
		/// </summary>
		/// <param name="rdm">RDM</param>
		/// <returns>reinforcement source type of the RDM</returns>
		public static ReinforcementSourceType GetReinforcementSourceTypeFromRDM(IReinforcedDesignMember rdm)
		{
			// A missing member has no defined source; a non-empty GenerateITestData means
			// internally generated, and a null or empty one means imported.
			if (rdm is null)
			{
				return ReinforcementSourceType.NotDefined;
			}

			if (rdm.GenerateITestData != null && rdm.GenerateITestData.Count > 0)
			{
				return ReinforcementSourceType.InternalGenerated;
			}

			return ReinforcementSourceType.ExternalImported;
		}

		/// <summary>
		/// Rounds corners with arc
		/// </summary>
		/// <param name="geometry">polyline</param>
		/// <param name="radiusBendAll">radius of round bent</param>
		/// <param name="arcStepAngleBendDeg">bend angle step in degrees to split bend into arcs for polyline</param>
		/// <returns>new polyline (if geometry has zero length of some connection segments the points are not removed)</returns>
		public static IPolyLine3D ConvertAndRounded(IPolyLine3D geometry, double radiusBendAll, double arcStepAngleBendDeg)
		{
			// Null or single-segment input has no corner to round and is returned itself, not a
			// new polyline.
			if (geometry is null || geometry.Count < 2)
			{
				return geometry;
			}

			IPolyLine3D PolyLineBend = new PolyLine3D();
			// copy valid lines
			for (int i = 0; i < geometry.Count; i++)
			{
				// Any segment that is not a straight line, such as an arc, aborts the whole
				// conversion.
				if (!(geometry[i] is ILineSegment3D line))
				{
					throw new ArgumentException();
				}

				PolyLineBend.Add(geometry[i]);
			}

			int pointIndex = 0;
			// inverseIndex runs from Count-1 down to 1, so corners are rounded back to front. Each
			// rounding replaces segments inverseIndex-1 and inverseIndex with more segments, and
			// the earlier indices of corners still to do stay valid. For Count = 3, corner 2 is
			// rounded, then corner 1.
			for (int lineSegmentIndex = 1; lineSegmentIndex < geometry.Count; lineSegmentIndex++)
			{
				int inverseIndex = geometry.Count - lineSegmentIndex;

				// A non-zero radiusBendAll applies to every corner. With zero, each corner uses
				// the BendingRadius of its vertex, read from the unmodified input, and a plain
				// point or a zero radius leaves the corner sharp.
				double radiusBend = radiusBendAll;
				if (MathF.IsZero(radiusBend))
				{
					var line = geometry[inverseIndex];
					pointIndex = 0;
					IPoint3D corner = line.Start;
					if (corner is IRebarPoint3D)
					{
						radiusBend = (corner as IRebarPoint3D).BendingRadius;
					}
				}

				if (!MathF.IsZero(radiusBend))
				{
					// pointIndex is always 0 here, so the corner is the start of segment
					// inverseIndex.
					PolyLineBend = ConvertAndRounded(PolyLineBend, radiusBend, inverseIndex, pointIndex, arcStepAngleBendDeg);
				}
			}

			return PolyLineBend;
		}

		internal static IPolyLine3D ConvertAndRounded(IPolyLine3D geometry, double radiusBend, int lineSegmentIndex, int pointIndex, double arcStepAngleBendDeg)
		{
			if (MathF.IsZero(radiusBend))
			{
				return geometry;
			}

			if (geometry is null || geometry.Count < 2)
			{
				return geometry;
			}

			// There is no corner before the first segment's start or after the last segment's end.
			if ((lineSegmentIndex == 0 && pointIndex == 0) || (lineSegmentIndex == geometry.Count - 1 && pointIndex == 1))
			{
				return geometry; // no bend at start bend. We need two lines segment at least to end bend
			}

			// get points
			IPoint3D ptPrev = null;
			IPoint3D ptCurr = null;
			IPoint3D ptNext = null;
			int idxPrev = lineSegmentIndex - 1;
            int idxCurr = lineSegmentIndex;
            int idxNext = lineSegmentIndex + 1;
			// If a neighbour index is out of range, the polyline is returned unchanged.
			if (!GetConnectionPointsBend(geometry, idxPrev, idxCurr, idxNext, pointIndex, ref ptPrev, ref ptCurr, ref ptNext))
			{
				return geometry;
			}

			// The three vertices span a plane, and the matrix maps them so the bend lies in x-y,
			// which lets the 2D arc routines work on x and y alone.
			IMatrix44 matrixFlatCurve = ModelTools.GetTransformMatrix(ptCurr, ptNext, ptPrev);
			IPoint3D ptPrev2d = matrixFlatCurve.transform(ptPrev);
			IPoint3D ptCurr2d = matrixFlatCurve.transform(ptCurr);
			IPoint3D ptNext2d = matrixFlatCurve.transform(ptNext);

			// create curve 
			Point2D pt_prev2d = new Point2D(ptPrev2d.x, ptPrev2d.y);
			Point2D pt_curr2d = new Point2D(ptCurr2d.x, ptCurr2d.y);
			Point2D pt_next2d = new Point2D(ptNext2d.x, ptNext2d.y);
			Arc2D arc = new Arc2D();
			MathBendHelper.CircleExtention(ref arc, Geom2DUtilities.ToPoint2D(pt_prev2d), Geom2DUtilities.ToPoint2D(pt_curr2d), Geom2DUtilities.ToPoint2D(pt_next2d), radiusBend, true);

			// A NaN arc means the fit failed, so the corner is left sharp.
			if (gcl.BaseType.IsNaN(ref arc))
			{
				return geometry;
			}

			// Only the first three curve points are used, as start, intermediate and end of an arc
			// in the z = 0 plane.
			System.Windows.Point[] points = LineArc2D.PointsOfCurve(ref arc, 0.5);

			// interpolate
			ArcSegment3D arcSegmentInterpolation = new ArcSegment3D(
				new Point3D(points[0].X, points[0].Y, 0), // start 
				new Point3D(points[1].X, points[1].Y, 0), // interpolate 
				new Point3D(points[2].X, points[2].Y, 0)); // end

			// points interpolation
			List<IRebarPoint3D> points3D;
			List<double> StepAngles;
			arcSegmentInterpolation.GetArcPointsInterpolatePointsAndStepAngleInRebarPoints(
				arcStepAngleBendDeg,
				out points3D,
				out StepAngles
				);

			// bend back, by the inverse of transform (IMatrix44.Transform is TransformToGCS)
			List<IRebarPoint3D> points3DBack = new List<IRebarPoint3D>();
			// Each interpolated point is mapped back into the polyline's own coordinates by the
			// inverse transform.
			for (int i = 0; i < points3D.Count; i++)
			{
				points3DBack.Add(
				 ModelTools.GetCopyPoint(matrixFlatCurve.TransformToLCS(points3D[i])));
			}

			// interpolated lines
			List<ISegment3D> interpolateLineSegms = new List<ISegment3D>();
			// n points give n-1 consecutive chords, which approximate the bend.
			for (int i = 0; i < points3DBack.Count - 1; i++)
			{
				interpolateLineSegms.Add(
				ModelTools.CreateTransformLineSegment3d(points3DBack[i], points3DBack[i + 1]));
			}

			// create new polyline 
			// with extention 
			PolyLine3D newPolyline = new PolyLine3D();

			// For a corner at the start of segment k, segments k-1 and k become: the start of k-1
			// to the arc start, then the chords, then the arc end to the end of k. Example: 3
			// segments, k = 2 and 4 arc points give seg0, trimmed seg1, 3 chords and trimmed seg2,
			// which is 6 segments. Segments before k-1 keep their indices.
			if (pointIndex == 0)
			{// starts extend
				for (int i = 0; i < lineSegmentIndex - 1; i++)
				{
					newPolyline.Add(geometry[i]);
				}

				newPolyline.Add(
				ModelTools.CreateTransformLineSegment3d(
					ModelTools.GetCopyPoint(geometry[lineSegmentIndex - 1].Start),
					points3DBack[0]));

				for (int i = 0; i < interpolateLineSegms.Count - 0; i++)
				{
					newPolyline.Add(interpolateLineSegms[i]);
				}

				newPolyline.Add(
				ModelTools.CreateTransformLineSegment3d(
					points3DBack[points3DBack.Count - 1],
					ModelTools.GetCopyPoint(geometry[lineSegmentIndex].End)));


				for (int i = lineSegmentIndex + 1; i < geometry.Count; i++)
				{
					newPolyline.Add(geometry[i]);
				}
			}
			else if (pointIndex == 1)
			{// end extend 
				// For a corner at the end of segment k, segments k and k+1 are replaced the same
				// way, and copying resumes at k+2.
				for (int i = 0; i < lineSegmentIndex; i++)
				{
					newPolyline.Add(geometry[i]);
				}

				newPolyline.Add(
				ModelTools.CreateTransformLineSegment3d(
					ModelTools.GetCopyPoint(geometry[lineSegmentIndex].Start),
					points3DBack[0]));

				for (int i = 0; i < interpolateLineSegms.Count - 0; i++)
				{
					newPolyline.Add(interpolateLineSegms[i]);
				}

				newPolyline.Add(
				ModelTools.CreateTransformLineSegment3d(
					points3DBack[points3DBack.Count - 1],
					ModelTools.GetCopyPoint(geometry[lineSegmentIndex + 1].End)));

				for (int i = lineSegmentIndex + 2; i < geometry.Count; i++)
				{
					newPolyline.Add(geometry[i]);
				}
			}
			else
			{// unknown
				// pointIndex must be 0 (segment start) or 1 (segment end).
				throw new ArgumentOutOfRangeException();
			}

			return newPolyline;
		}

		/// <summary>
		/// Picks the previous, corner and next vertices: the starts of the three segments for
		/// pointIndexCurrent 0, or their ends for 1. Returns false without touching the ref points
		/// when the corner is an open end or a neighbour is out of range.
		/// </summary>
		internal static bool GetConnectionPointsBend(IPolyLine3D geometry, int lineSegmentIndexPrvious, int lineSegmentIndexCurrent, int lineSegmentIndexNext, int pointIndexCurrent, ref IPoint3D ptPrev, ref IPoint3D ptCurr, ref IPoint3D ptNext)
		{
			if (lineSegmentIndexCurrent == 0)
			{
				if (pointIndexCurrent == 0)
				{
					return false; // no bend at start bend
				}
			}

			if (lineSegmentIndexCurrent == geometry.Count - 1 && pointIndexCurrent == 1)
			{
				return false; // no bend at end bend
			}

			if (lineSegmentIndexPrvious < 0)
			{
				return false;
			}

			// With pointIndexCurrent 0 a missing next segment is allowed, because the current
			// segment's end then serves as the next vertex.
			if (lineSegmentIndexNext >= geometry.Count && pointIndexCurrent != 0)
			{
				return false;
			}

			if (pointIndexCurrent == 0)
			{
				if (lineSegmentIndexPrvious >= 0)
				{
					ptPrev = (geometry[lineSegmentIndexPrvious]).Start;
				}

				ptCurr = (geometry[lineSegmentIndexCurrent]).Start;
				if (lineSegmentIndexNext >= geometry.Count)
				{
					ptNext = (geometry[lineSegmentIndexCurrent]).End;
				}
				else
				{
					ptNext = (geometry[lineSegmentIndexNext]).Start;
				}
			}
			else if (pointIndexCurrent == 1)
			{
				if (lineSegmentIndexPrvious >= 0)
				{
					ptPrev = (geometry[lineSegmentIndexPrvious]).End;
				}

				ptCurr = (geometry[lineSegmentIndexCurrent]).End;
				if (lineSegmentIndexNext >= geometry.Count)
				{
					ptNext = null;
				}
				else
				{
					ptNext = (geometry[lineSegmentIndexNext]).End;
				}
			}
			else
			{// unknown
				throw new ArgumentOutOfRangeException();
			}

			return true;

		}

		/// <summary>
		/// The start hook is applied before the end hook, each to the polyline the previous step
		/// returned. Only bend hooks are accepted, and any other hook type throws
		/// ArgumentException. Empty input, or no hooks at all, returns the input itself.
		/// </summary>
		internal static IPolyLine3D AndHooks(IPolyLine3D geometry, IRebarHookBase startHook, IRebarHookBase endHook, bool addBend, double arcStepAngleBendDeg)
		{

			if (geometry is null || geometry.Count < 1)
			{
				return geometry;
			}

			if ((startHook == null) && (endHook == null))
			{
				return geometry;
			}

			IPolyLine3D PolyLineBend = new PolyLine3D();
			// copy valid lines
			for (int i = 0; i < geometry.Count; i++)
			{
				if (!(geometry[i] is ILineSegment3D line))
				{
					throw new ArgumentException();
				}

				PolyLineBend.Add(geometry[i]);
			}
			if (startHook != null)
			{
				if (startHook is IRebarHookBend)
				{
					PolyLineBend = AndHookBendStart(PolyLineBend, startHook as IRebarHookBend, addBend, arcStepAngleBendDeg);
				}
				else
				{ // unknown
					throw new ArgumentException();
				}

			}

			if (endHook != null)
			{
				if (endHook is IRebarHookBend)
				{
					PolyLineBend = AndHookBendEnd(PolyLineBend, endHook as IRebarHookBend, addBend, arcStepAngleBendDeg);
				}
				else
				{ // unknown
					throw new ArgumentException();
				}
			}

			return PolyLineBend;
		}

		internal static IPolyLine3D AndHookBendStart(IPolyLine3D geometry, IRebarHookBend startHook, bool addBend, double arcStepAngleBendDeg)
		{

			if (geometry is null || geometry.Count < 1)
			{
				return geometry;
			}

			if (startHook == null)
			{
				return geometry;
			}

			// The hook needs an IRebarPoint3D at the rebar start, so a plain point is replaced on
			// the first segment object itself, which changes that segment in place.
			if (!((geometry[0]).Start is IRebarPoint3D))
			{// use start point if not exists
				(geometry[0]).Start = ModelTools.GetCopyPoint((geometry[0]).Start);
			}

			IRebarPoint3D start = (geometry[0]).Start as IRebarPoint3D;
			IPoint3D next = (geometry[0]).End;

			// The hook is built from the rebar's start point toward the first segment's end, and
			// the segments it returns are placed ahead of the main line.
			List<ISegment3D> interpolateLineSegmentsHookBend = CreateRebarPointsAndSegments(
							start,
							next,
							startHook,
							1,
							addBend,
							arcStepAngleBendDeg);

			PolyLine3D newPolyline = new PolyLine3D();
			// A null result adds no hook, so the output then holds only the main segments.
			if (interpolateLineSegmentsHookBend != null)
			{
				for (int i = 0; i < interpolateLineSegmentsHookBend.Count; i++)
				{
					if (!(interpolateLineSegmentsHookBend[i] is ILineSegment3D))
					{
						throw new ArgumentException();
					}
					else
					{
						newPolyline.Add(interpolateLineSegmentsHookBend[i]);
					}
				}
			}

			// add main line
			for (int i = 0; i < geometry.Count; i++)
			{
				// Main segments follow the hook in their original order, and each must be a line.
				if (!(geometry[i] is ILineSegment3D))
				{
					throw new ArgumentException();
				}
				else
				{
					newPolyline.Add(geometry[i]);
				}
			}

			return newPolyline;
		}

	}
}

using System;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// Base of the jigs that take a geometry from the user's clicks: each click adds a point, and a
	/// line (two points) or an arc (start, intermediate and end point) is handed to
	/// AddSegmentToGeometry as soon as its points are there. While the mouse moves, a rubber band
	/// runs from the last point to the cursor.
	/// </summary>
	public abstract class JigBase
	{
		private readonly List<IJigEntity> jigEntities = new List<IJigEntity>();
		private SegmentType jigSegmentType = SegmentType.Line;
		private LineJigEntity rubberBand;

		/// <summary>
		/// The index in SegmentPoints of the point the next segment starts at.
		/// </summary>
		private int segmentStart;

		protected JigBase(IViewport viewport)
		{
			Viewport = viewport;
			SegmentPoints = new List<IPoint3D>();
		}

		/// <summary>
		/// Raised when the kind of segment the next clicks make changes.
		/// </summary>
		public event Action<SegmentType> SegmentChanged;

		/// <summary>
		/// The number of points taken so far.
		/// </summary>
		public int PointCount
		{
			get { return SegmentPoints.Count; }
		}

		/// <summary>
		/// The kind of segment the next clicks make: a line or an arc.
		/// </summary>
		public SegmentType JIGSegmentType
		{
			get
			{
				return jigSegmentType;
			}
			set
			{
				if (jigSegmentType == value)
				{
					return;
				}
				jigSegmentType = value;
				// A segment of the new kind starts at the last point taken; an arc's intermediate
				// point taken so far is dropped.
				if (SegmentPoints.Count > segmentStart + 1)
				{
					SegmentPoints.RemoveRange(segmentStart + 1, SegmentPoints.Count - segmentStart - 1);
				}
				SegmentChanged?.Invoke(value);
			}
		}

		protected IViewport Viewport { get; private set; }

		/// <summary>
		/// The points taken so far, in the order they were clicked.
		/// </summary>
		protected List<IPoint3D> SegmentPoints { get; private set; }

		/// <summary>
		/// Takes a clicked point. Where it completes a segment, the segment is handed to
		/// AddSegmentToGeometry; a segment that is refused takes its point back and gives false.
		/// </summary>
		public virtual bool UpdateJigGeometry(IPoint3D screenPoint)
		{
			if (screenPoint == null)
			{
				return false;
			}
			SegmentPoints.Add(screenPoint);
			RemoveRubberBand();

			int taken = SegmentPoints.Count - segmentStart;
			int needed = IsArc(jigSegmentType) ? 3 : 2;
			if (taken < needed)
			{
				return true;
			}

			ISegment3D segment;
			if (needed == 3)
			{
				segment = new ArcSegment3D(SegmentPoints[segmentStart], SegmentPoints[segmentStart + 1], screenPoint);
			}
			else
			{
				segment = new LineSegment3D(SegmentPoints[segmentStart], screenPoint);
			}

			if (!AddSegmentToGeometry(segment))
			{
				SegmentPoints.RemoveAt(SegmentPoints.Count - 1);
				return false;
			}
			segmentStart = SegmentPoints.Count - 1;
			InvalidateViewport();
			return true;
		}

		/// <summary>
		/// Draws the rubber band from the last point taken to the cursor.
		/// </summary>
		public virtual void UpdateJigOnMove(IPoint3D screenPoint)
		{
			if (screenPoint == null || SegmentPoints.Count == 0)
			{
				return;
			}
			if (rubberBand == null)
			{
				rubberBand = new LineJigEntity(SegmentPoints[SegmentPoints.Count - 1], screenPoint);
				AddJigToViewport(rubberBand);
			}
			else
			{
				rubberBand.MoveEndPointTo(screenPoint);
			}
			InvalidateViewport();
		}

		/// <summary>
		/// Ends the jig: its previews leave the viewport and its points are dropped, so the next
		/// input starts afresh. False where no point had been taken.
		/// </summary>
		public virtual bool OnJigEnd()
		{
			bool hadInput = SegmentPoints.Count > 0;
			JigManipulater manipulater = JigManipulater.GetInstance();
			foreach (IJigEntity entity in jigEntities)
			{
				manipulater.RemoveJig(Viewport, entity);
			}
			jigEntities.Clear();
			rubberBand = null;
			SegmentPoints.Clear();
			segmentStart = 0;
			InvalidateViewport();
			return hadInput;
		}

		/// <summary>
		/// True where the points taken make at least one segment.
		/// </summary>
		public virtual bool IsValidInput()
		{
			return segmentStart > 0;
		}

		/// <summary>
		/// Adds a finished segment to the geometry the jig makes; false where the geometry refuses it.
		/// </summary>
		protected abstract bool AddSegmentToGeometry(ISegment3D segment);

		/// <summary>
		/// Shows a preview entity in the viewport until the jig ends.
		/// </summary>
		protected void AddJigToViewport(IJigEntity jigEntity)
		{
			if (jigEntity == null)
			{
				return;
			}
			jigEntities.Add(jigEntity);
			JigManipulater.GetInstance().AddJig(Viewport, jigEntity);
		}

		protected void InvalidateViewport()
		{
			Viewport?.Invalidate();
		}

		private void RemoveRubberBand()
		{
			if (rubberBand == null)
			{
				return;
			}
			jigEntities.Remove(rubberBand);
			JigManipulater.GetInstance().RemoveJig(Viewport, rubberBand);
			rubberBand = null;
		}

		private static bool IsArc(SegmentType segmentType)
		{
			return segmentType == SegmentType.Arc;
		}
	}
}

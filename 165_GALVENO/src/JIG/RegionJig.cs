using System.Windows.Forms;
using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// RegionJig
	/// </summary>
	public class RegionJig : JigBase
	{
		#region Constructors

		/// <summary>
		/// Parameterized Constructor to initialize RegionJig
		/// </summary>
		/// <param name="viewport"></param>
		public RegionJig(IViewport viewport) : base(viewport)
		{
			BaseRegion = new Region3D();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the region of the jig.
		/// </summary>
		public IRegion3D BaseRegion
		{
			get;
			protected set;
		}

		/// <summary>
		/// Gets or sets the closed jig.
		/// </summary>
		protected IJigEntity ClosedJig
		{
			get;
			set;
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Function to get Jig Entity
		/// </summary>
		/// <param name="screenPoint"></param>
		public virtual JigEntityBase GetJigEntity(IPoint3D screenPoint)
		{
			// The preview line runs from the outline's first start point to the cursor, so it
			// needs at least one outline segment.
			return new LineJigEntity(BaseRegion.Outline[0].StartPoint, screenPoint);
		}

		/// <summary>
		/// Updates the outline with a new point.
		/// </summary>
		/// <param name="screenPoint">New point</param>
		public override bool UpdateJigGeometry(IPoint3D screenPoint)
		{
			// When the base class rejects the point, the user is told the edge intersects and the
			// click reports failure.
			if (!base.UpdateJigGeometry(screenPoint))
			{
				MessageBox.Show("Region Edge Intersects");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Update Jig on mouse move.
		/// </summary>
		/// <param name="screenPoint">New point</param>
		public override void UpdateJigOnMove(IPoint3D screenPoint)
		{
			// With an empty outline there is no start point to close to, so only the base preview
			// is updated.
			if (BaseRegion.Outline.Count > 0)
			{
				if (ClosedJig == null)
				{
					JigEntityBase entity = GetJigEntity(screenPoint);
					if (entity != null)
					{
						ClosedJig = entity.JigEntity;
						AddJigToViewport(ClosedJig);
					}
				}
				else
				{
					ClosedJig.MoveEndPointTo(screenPoint);
				}
			}
			base.UpdateJigOnMove(screenPoint);
		}

		/// <summary>
		/// Function to implement all the operation when jig ends.
		/// </summary>
		public override bool OnJigEnd()
		{
			// Clearing the preview and starting a fresh region lets the next jig begin with an
			// empty outline.
			ClosedJig = null;
			BaseRegion = new Region3D();
			return base.OnJigEnd();
		}

		/// <summary>
		/// Checks if the Region outline is valid.
		/// </summary>
		public override bool IsValidInput()
		{
			int nCount = BaseRegion.Outline.Count;
			// A single segment closes into a region only if it is a circular arc; the chord back
			// to its start closes it.
			if (nCount < 2)
			{
				if (nCount == 0)
				{
					return false;
				}

				ISegment3D segm = BaseRegion.Outline[0];
				if (segm.SegmentType != SegmentType.CircularArc)
				{
					return false;
				}

				ISegment3D segment = new LineSegment3D(segm.EndPoint, segm.StartPoint);
				if (!AddSegmentToGeometry(segment))
				{
					return false;
				}

				return true;
			}
			ISegment3D startSegment = BaseRegion.Outline[0];
			// The closing edge runs from the last segment's end to the first segment's start.
			ISegment3D lastSegment = new LineSegment3D(BaseRegion.Outline[nCount - 1].EndPoint, startSegment.StartPoint);

			if (!AddSegmentToGeometry(lastSegment))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// To get response to prompt
		/// </summary>
		/// <returns></returns>
		public bool AcceptInput()
		{
			if(MessageBox.Show("Invalid Region. Do you want to continue", "Warning",MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds segment to geometry. Makes sure that the Segment is not self intersecting
		/// </summary>
		/// <param name="segment">Segment.</param>
		protected override bool AddSegmentToGeometry(ISegment3D segment)
		{
			// The check runs on a copy, so a rejected segment leaves BaseRegion unchanged.
			IPolyLine3D outline = new PolyLine3D(BaseRegion.Outline);
			if (outline.IsClosed == false)
			{
				outline.Add(segment);
			}

			if (GeomOperation.IsSelfIntersect(outline))
			{
				return false;
			}

			// Coplanarity is only tested from three segments up.
			if (outline.Count > 2)
			{
				if (GeomOperation.IsCoplanar(outline) == false)
				{
					return false;
				}
			}

			// A closed outline never gains the segment, yet the call still reports success.
			if (BaseRegion.Outline.IsClosed == false)
			{
				BaseRegion.Outline.Add(segment);
			}
			return true;
		}

		/// <returns>The transformation matrix.</returns>
		protected Matrix44 GetWorkingPlaneMatrix()
		{
			Matrix44 matrix44 = new Matrix44();
			return matrix44;
		}
		#endregion
	}
}

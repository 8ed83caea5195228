using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// A jig that makes a polyline from the user's clicks, segment by segment.
	/// </summary>
	public class PolylineJig : JigBase
	{
		public PolylineJig(IViewport viewport) : base(viewport)
		{
			Polyline = new PolyLine3D();
		}

		/// <summary>
		/// The polyline made so far. Ending the jig starts a new one, so a polyline handed on
		/// stays as it is.
		/// </summary>
		public IPolyLine3D Polyline { get; private set; }

		public override bool OnJigEnd()
		{
			Polyline = new PolyLine3D();
			return base.OnJigEnd();
		}

		/// <summary>
		/// Every finished segment goes on the polyline's end.
		/// </summary>
		protected override bool AddSegmentToGeometry(ISegment3D segment)
		{
			Polyline.Add(segment);
			return true;
		}
	}
}

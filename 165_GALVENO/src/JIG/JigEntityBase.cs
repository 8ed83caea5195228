using CI.Geometry3D;

namespace GALVENO.JIG
{
	/// <summary>
	/// Base of the preview entities a jig draws (a rubber band line, a rectangle): it keeps the
	/// preview's outline, which the viewport draws, and rebuilds it when its free end moves.
	/// </summary>
	public abstract class JigEntityBase : IJigEntity
	{
		/// <summary>
		/// The entity as the viewport receives it.
		/// </summary>
		public IJigEntity JigEntity
		{
			get { return this; }
		}

		/// <summary>
		/// The preview's outline as it is drawn now.
		/// </summary>
		public IPolyLine3D Geometry { get; protected set; }

		public abstract void MoveEndPointTo(IPoint3D point);
	}
}

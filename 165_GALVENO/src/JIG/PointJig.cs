using System.Windows.Media;
using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// A point marker shown in the viewport (a snap point under the cursor, a snap candidate) until
	/// it is cleared.
	/// </summary>
	public class PointJig
	{
		private readonly IViewport viewport;
		private bool shown;

		/// <summary>
		/// A marker in the default colour.
		/// </summary>
		public PointJig(IViewport viewport, IPoint3D point)
			: this(viewport, point, Colors.Yellow)
		{
		}

		public PointJig(IViewport viewport, IPoint3D point, Color color)
		{
			this.viewport = viewport;
			Point = point;
			Color = color;
			JigManipulater.GetInstance().AddJig(viewport, this);
			shown = true;
		}

		/// <summary>
		/// Where the marker stands.
		/// </summary>
		public IPoint3D Point { get; private set; }

		public Color Color { get; private set; }

		/// <summary>
		/// Takes the marker out of the viewport.
		/// </summary>
		public void ClearBlock()
		{
			if (!shown)
			{
				return;
			}
			JigManipulater.GetInstance().RemoveJig(viewport, this);
			shown = false;
		}
	}
}

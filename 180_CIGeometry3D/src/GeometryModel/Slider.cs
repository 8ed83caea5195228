using System.Windows.Media;
using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// The handle on a member's stationing line that the user drags to a position on that line:
	/// a point on the line, drawn with three heights at the scale of the drawing setup.
	/// </summary>
	public class Slider : ElementBase
	{
		public Slider(IDrawSetup drawSetup)
		{
			Scale = drawSetup.Scale;
		}

		/// <summary>The slider's point on its line.</summary>
		public IPointOnLine BasePointOnLine { get; set; }

		public double Height1 { get; set; }

		public double Height2 { get; set; }

		public double Height3 { get; set; }

		/// <summary>The scale the slider symbol is drawn at; from the drawing setup.</summary>
		public double Scale { get; set; }

		/// <summary>The radius of the slider symbol, before scaling.</summary>
		public double Radius { get; set; } = 0.05;

		public Color SliderColor { get; set; } = Colors.Red;

		/// <summary>
		/// The relative step the slider snaps to when dragged along its line; 0 (or 1 and above)
		/// moves it freely.
		/// </summary>
		public double StepValue { get; set; }
	}
}

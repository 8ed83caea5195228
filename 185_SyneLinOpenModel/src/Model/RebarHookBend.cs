using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class RebarHookBend : RebarHookBase
	{
		public double Radius { get; set; }
		public Vector3D AxisY { get; set; }
		public double Angle { get; set; }
		public double BendRadius { get; set; }
	}
}

using System.Runtime.InteropServices;

namespace AxisVM
{
	/// <summary>
	/// Plain stand-in for the AxisVM host's native IAxisVMMaterial interface (the host program is
	/// not rebuilt): the strengths the host fills in for one material, read by the material factory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct IAxisVMMaterial
	{
		private double fy;
		private double fu;
		private double fy40;
		private double fu40;
		private double fc;

		/// <summary>The values as the host fills them in (in kN/m²).</summary>
		public IAxisVMMaterial(double fy, double fu, double fy40, double fu40, double fc)
		{
			this.fy = fy; this.fu = fu; this.fy40 = fy40; this.fu40 = fu40; this.fc = fc;
		}

		public double GetFy() { return fy; }
		public double GetFu() { return fu; }
		public double GetFy40() { return fy40; }
		public double GetFu40() { return fu40; }
		public double GetFc() { return fc; }
	}
}

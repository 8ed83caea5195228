using System;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The coefficients of the nodes at a member's ends for one direction of buckling: about y and
	/// z, for both (yz) and for warping (w), in the member's y and z directions, and whether the
	/// node support is to change (sway).
	/// </summary>
	[Serializable]
	public class CoordinantCoefficients
	{
		public double kyY { get; set; } = 1.0;

		public double kyZ { get; set; } = 1.0;

		public double kzY { get; set; } = 1.0;

		public double kzZ { get; set; } = 1.0;

		public double kzYZ { get; set; } = 1.0;

		public double kWY { get; set; }

		public double kWZ { get; set; }

		public bool Lambda_s { get; set; }
	}
}

/*
 * Plain property bag for one load case, with no logic of its own: callers set and read each value
 * directly, and nothing here checks ranges, units or whether LoadCase and LoadCaseId agree.
 */
namespace ConModeler.ConnectionPlugIn
{
	public class BearingData
	{
		public string LoadCase { get; set; }

		public int LoadCaseId { get; set; }

		public double Fbrd { get; set; }

		public double D_fbrd { get; set; }

		public double d0 { get; set; }

		public double Th_fbrd { get; set; }

		public double K1 { get; set; }

		public double Kt { get; set; }

		public double Alpha_b { get; set; }

		public double Alpha_b1 { get; set; }

		public double Fu { get; set; }

		/// <summary>
		/// Both flags default to false until a caller sets them.
		/// </summary>
		public bool SlottedHole { get; set; }

		public double BearingForce { get; set; }

		public double BearingEdgeDist_e1_EN { get; set; }

		public double BearingEdgeDist_e2_EN { get; set; }

		public double BearingInterDist_p1_EN { get; set; }

		public double BearingInterDist_p2_EN { get; set; }

		public bool ApplyBearingCheck { get; set; }
	}
}

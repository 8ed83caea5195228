using CI.Geometry2D;

namespace GALVENO.Analysis
{
	/// <summary>
	/// The stiffnesses of a section; a new one is all zero.
	/// </summary>
	public class SectStiffnesses : ISectStiffnesses
	{
		public double EAx { get; set; }

		public double EIy { get; set; }

		public double EIz { get; set; }

		/// <summary>The stiffnesses of a section of the given characteristics and modulus E.</summary>
		public static SectStiffnesses Stiffnesses(ISectModelCalcChar chars)
		{
			return new SectStiffnesses
			{
				EAx = chars.E * chars.A,
				EIy = chars.E * chars.Iy,
				EIz = chars.E * chars.Iz,
			};
		}
	}
}

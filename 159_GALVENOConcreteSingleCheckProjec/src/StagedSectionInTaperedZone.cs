using System.Windows;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A staged section that lies in a member's tapered zone: its reinforced section is the zone's,
	/// taken at the relative position in the zone, and the window can explode it into a plain section.
	/// </summary>
	public class StagedSectionInTaperedZone : StagedSection
	{
		/// <summary>Gets or sets the section's relative position in the tapered zone.</summary>
		public double PositionInZone { get; set; }

		/// <summary>Gets or sets the gradient of the section's normal in the zone (y, z).</summary>
		public Vector NormalGradient { get; set; }
	}
}

using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A bar where it passes a cross-section of its member.
	/// </summary>
	public interface IRebarSingleInSection
	{
		/// <summary>Gets or sets the bar.</summary>
		IRebarSingle RebarSingle { get; set; }

		/// <summary>Gets or sets where the section is along the member.</summary>
		double Position { get; set; }

		/// <summary>Gets or sets the bar's point in the section.</summary>
		IPoint3D Point { get; set; }

		/// <summary>Gets or sets the plasticity factor of the bar in the section.</summary>
		double PlasticityFactorI { get; set; }
	}
}

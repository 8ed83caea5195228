using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A set of stirrups of one diameter at one spacing.
	/// </summary>
	public interface IOneStirrup
	{
		int Id { get; set; }

		double Diameter { get; set; }

		/// <summary>The spacing of the stirrups along the member.</summary>
		double Distance { get; set; }

		/// <summary>The spacing the stirrups were designed for.</summary>
		double BaseDistance { get; set; }

		IMaterial Material { get; set; }
	}
}

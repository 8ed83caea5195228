using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The duct of a bonded tendon: its diameter and what it is made of.</summary>
	public interface ITendonDuct
	{
		/// <summary>Gets or sets the duct's diameter.</summary>
		double Diameter { get; set; }

		/// <summary>Gets or sets the duct's material.</summary>
		MaterialDuct Material { get; set; }
	}
}

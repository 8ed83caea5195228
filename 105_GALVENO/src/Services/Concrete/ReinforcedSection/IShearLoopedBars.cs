using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Looped bars (links) of a section's shear reinforcement.
	/// </summary>
	public interface IShearLoopedBars
	{
		IMaterial Material { get; set; }
	}
}

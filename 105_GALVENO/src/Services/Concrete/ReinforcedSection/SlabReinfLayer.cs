namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Where a slab's layer of bars lies: at the upper or the lower face of a slab in a beam's
	/// section; in a two-way slab, among the main layers (the first group) or the shear
	/// reinforcement's, or (ShearReinf2) at a given height.
	/// </summary>
	public enum SlabReinfLayer
	{
		LayerReinfUpperSide,
		LayerReinfUnderside,
		LayersOf1stGr,
		ShearReinf,
		ShearReinf2,
	}
}

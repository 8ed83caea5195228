namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The kinds of prestressing steel whose S-N curve the fatigue check takes (EN 1992-1-1
	/// Table 6.4N), in the order the tendon layer's list shows them.
	/// </summary>
	public enum FatigueTypeOfPrestressingSteel
	{
		PreTensioning,
		PostTensioningSingleStrandsInPlasticDucts,
		PostTensioningStraightOrCurvedTendonsInPlasticDucts,
		PostTensioningCurvedTendonsInSteelDucts,
		SplicingDevices,
	}
}

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The class of the cement of a concrete of SIA 262 (slow, normal, rapid hardening).
	/// ClassS and ClassN are the names some callers give to ConcCementClassS and ConcCementClassN.
	/// </summary>
	public enum ConcCementClassSIA
	{
		ConcCementClassS,
		ConcCementClassN,
		ConcCementClassR,
		ClassS = ConcCementClassS,
		ClassN = ConcCementClassN,
	}
}

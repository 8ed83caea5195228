namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>The method of EN 1993-1-1, 6.3.3 (5) for the interaction factors of members in bending and compression (Annex A or Annex B).</summary>
	public enum InteractionMethod
	{
		Method1,
		Method2,
	}
}

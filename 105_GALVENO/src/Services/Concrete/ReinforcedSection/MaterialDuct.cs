namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>The material of a tendon's duct.</summary>
	public enum MaterialDuct
	{
		Steel,
		CORRUGATED,
		Corrugated,
		DuctMetal,
		DuctPlastic,
		GFRP,
		Metal,
		PLASTIC,
		Plastic,
		Plastics,
		Rubber,
		SMOOTH,
		STEEL,
		Smooth,
		Steel128,
		concrete,
		steel
	}
}

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// How a column's geometric imperfections and second order effects are taken into account
	/// (EN 1992-1-1, 5.2 and 5.8).
	/// </summary>
	public enum EffectConsideredType
	{
		NoEffect,
		AccordingToEC,
		IsolatedMemeber,
		BracingSystem,
		ResultantMoment,
		TwoOrderAnalisys,
	}
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA torsion check of a section over its combinations (SIA 262).
	/// </summary>
	public interface IResULSTorsionSIA : IResListChecks
	{
		/// <summary>Gets the decisive combination's result.</summary>
		IResULSTorsionOneCombiSIA TorsionExtremeCombi { get; }
	}
}

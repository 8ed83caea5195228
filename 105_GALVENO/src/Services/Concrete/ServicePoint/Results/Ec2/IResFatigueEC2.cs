namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fatigue check of a section over its fatigue combinations (EN 1992-1-1 6.8; with the
	/// bridge annex NN of EN 1992-2 where the project asks for it).
	/// </summary>
	public interface IResFatigueEC2 : IResListChecks
	{
		/// <summary>Gets whether the check was made by annex NN (the damage equivalent stress ranges).</summary>
		bool AnnexNN { get; }
	}
}

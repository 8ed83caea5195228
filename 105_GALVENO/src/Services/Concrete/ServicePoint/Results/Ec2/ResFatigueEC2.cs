namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fatigue check of a section: the result in each fatigue combination
	/// (<see cref="ResFatigueOneCombiEC2"/>) and whether annex NN was applied.
	/// </summary>
	public class ResFatigueEC2 : ResListChecks, IResFatigueEC2
	{
		/// <summary>Gets or sets whether the check was made by annex NN of EN 1992-2.</summary>
		public bool AnnexNN { get; set; }
	}
}

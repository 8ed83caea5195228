namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// Creep or shrinkage of the section's concrete over one time interval.
	/// </summary>
	public interface IResCreepAndShrinkageOneTimeInterval
	{
		/// <summary>Gets a value indicating whether the coefficient is worked out by the code (else given by the user).</summary>
		bool Automatic { get; }
	}
}

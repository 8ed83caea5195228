namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a tendon.
	/// </summary>
	public interface IResultTendonComponent : IResultReinforcementComponent
	{
		/// <summary>Gets the tendon's own checked point (the component itself).</summary>
		new IResultTendonComponent Bar { get; }

		/// <summary>Gets the additional strain of the concrete at the tendon.</summary>
		double Epsc { get; }

		/// <summary>Gets the initial strain of the concrete at the tendon.</summary>
		double Epsci { get; }

		/// <summary>Gets the tendon's distance from the decompressed zone, or null where none was found.</summary>
		double? DistDecomp { get; }
	}
}

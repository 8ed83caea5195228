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

		/// <summary>Gets the national annex the check was made under.</summary>
		GALVENO.Services.Setup.NationalAnnexCode AnnexCode { get; }

		/// <summary>The combinations of the calculation kind and combination kind that the filter keeps, checked at the angle (all angles where none is given).</summary>
		ResListChecks GetCombiAccAngle(double? checkAngle, GALVENO.Results.Checks.CalculationType type, GALVENO.Analysis.CombinationType combiType, System.Func<IResOneCombiBase, bool> combiFilter = null);
	}
}

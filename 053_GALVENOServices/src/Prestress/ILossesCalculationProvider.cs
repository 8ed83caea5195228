using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Calculates the short-term losses of prestress along a tendon into its result object.
	/// </summary>
	public interface ILossesCalculationProvider
	{
		/// <summary>Creates an empty result of the tendon.</summary>
		ITendonResult CreateTendonResultObject(ITendon tendon);

		/// <summary>
		/// Calculates the tendon's short-term losses into the result; a null result is created
		/// first. The pretensioned data is null for a post-tensioned tendon.
		/// </summary>
		void CalculateShorttermLosses(ITendonCalculationData tendonData, IPretensionedCalculationData pretensionedData, ILossesCalculationSetup setup, ref ITendonResult result);
	}
}

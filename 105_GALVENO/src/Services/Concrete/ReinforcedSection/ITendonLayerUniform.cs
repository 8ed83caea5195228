using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A uniform row of tendons: its bars are tendons of one material and number of strands, with
	/// the row's prestressing order, installation time and inclinations, and the duct row that
	/// holds them (an id above zero for a post-tensioned row).
	/// </summary>
	public interface ITendonLayerUniform : IReinfBarsGroupUniform
	{
		int NumStrandsInTendon { get; set; }

		int PrestressingOrder { get; set; }

		double TendonsTimeInstallation { get; set; }

		double InclinationXY { get; set; }

		double InclinationXZ { get; set; }

		FatigueTypeOfPrestressingSteel PrestressReinforcementType { get; set; }

		int IdTendonDuctLayer { get; set; }
	}
}

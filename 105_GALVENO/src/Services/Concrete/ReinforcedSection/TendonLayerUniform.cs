using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A uniform row of tendons of one prestressing steel and number of strands, spread by its input
	/// position; the duct row that holds them is named by its id (above zero for a post-tensioned row).
	/// </summary>
	public class TendonLayerUniform : ReinfBarsGroupUniform, ITendonLayerUniform
	{
		public TendonLayerUniform(IBarTypePos typeInputPosition, IMaterial material, int numStrandsInTendon, int prestressingOrder, double inclinationXZ, double inclinationXY, int idTendonDuctLayer, IReinforcedSectionObserver observer)
			: base(typeInputPosition, TendonBar.DiameterOf(material, numStrandsInTendon), material, observer, 0)
		{
			this.NumStrandsInTendon = numStrandsInTendon;
			this.PrestressingOrder = prestressingOrder;
			this.InclinationXZ = inclinationXZ;
			this.InclinationXY = inclinationXY;
			this.IdTendonDuctLayer = idTendonDuctLayer;
		}

		public int NumStrandsInTendon { get; set; }

		public int PrestressingOrder { get; set; }

		public double TendonsTimeInstallation { get; set; }

		public double InclinationXY { get; set; }

		public double InclinationXZ { get; set; }

		public FatigueTypeOfPrestressingSteel PrestressReinforcementType { get; set; }

		public int IdTendonDuctLayer { get; set; }
	}
}

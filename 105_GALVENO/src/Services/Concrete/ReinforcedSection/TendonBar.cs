using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A prestressing tendon of a number of strands of its prestressing steel: its bar's diameter is
	/// that of the tendon's steel area, and it is post-tensioned where it lies in a duct.
	/// </summary>
	public class TendonBar : ReinfBarInGroup, ITendonBar
	{
		private int numStrandsInTendon;

		public TendonBar(IMaterial material, int numStrandsInTendon, int prestressingOrder, double inclinationXZ, double inclinationXY, bool isPostTensioned, IReinforcedSectionObserver observer)
			: base(0.0, material, observer)
		{
			this.PrestressingOrder = prestressingOrder;
			this.BarInclXZ = inclinationXZ;
			this.BarInclXY = inclinationXY;
			this.IsPostTensioned = isPostTensioned;
			this.SetNumStrandsInTendon(numStrandsInTendon);
		}

		public int NumStrandsInTendon
		{
			get => this.numStrandsInTendon;
			set => this.SetNumStrandsInTendon(value);
		}

		/// <summary>Takes the number of strands and sets the bar's diameter to that of their area.</summary>
		public void SetNumStrandsInTendon(int numStrands)
		{
			this.numStrandsInTendon = numStrands;
			this.Diameter = DiameterOf(this.Material, numStrands);
		}

		/// <summary>The diameter of a bar of the area of the strands of the prestressing steel.</summary>
		internal static double DiameterOf(IMaterial material, int numStrands)
		{
			return System.Math.Sqrt(4.0 * numStrands * ((material as IMatPrestressSteel)?.Area ?? 0.0) / System.Math.PI);
		}

		/// <summary>The strands' area: their number times the area of one unit of the steel.</summary>
		public double TendonArea => this.numStrandsInTendon * ((this.Material as IMatPrestressSteel)?.Area ?? 0.0);

		public double Area => this.TendonArea;

		public bool IsPostTensioned { get; set; }

		public double TimeInstallation { get; set; }

		public double BarInclXY { get; set; }

		public int PrestressingOrder { get; set; }

		public FatigueTypeOfPrestressingSteel PrestressReinforcementType { get; set; }

		public bool UseNumberOfStrands => true;

		public int NumberOfStrands => this.numStrandsInTendon;

		public bool HasTendonNumber => false;

		public int TendonNumber => 1;
	}
}

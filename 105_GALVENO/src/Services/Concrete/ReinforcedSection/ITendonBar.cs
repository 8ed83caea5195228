using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A prestressing tendon of a reinforced section: a bar made of strands, with its prestressing data.
	/// </summary>
	public interface ITendonBar : IReinfBarBase
	{
		/// <summary>The number of strands in the tendon.</summary>
		int NumStrandsInTendon { get; set; }

		/// <summary>Gives the tendon the number of strands.</summary>
		void SetNumStrandsInTendon(int numStrands);

		/// <summary>The area of the tendon's steel.</summary>
		double TendonArea { get; }

		double Area { get; }

		/// <summary>True for a post-tensioned tendon, false for a pre-tensioned one.</summary>
		bool IsPostTensioned { get; set; }

		/// <summary>The time at which the tendon is installed.</summary>
		double TimeInstallation { get; set; }

		/// <summary>The tendon's inclination in the plane XY.</summary>
		double BarInclXY { get; set; }

		/// <summary>The order in which the tendon is prestressed.</summary>
		int PrestressingOrder { get; set; }

		FatigueTypeOfPrestressingSteel PrestressReinforcementType { get; set; }

		/// <summary>True where NumberOfStrands gives the strand count.</summary>
		bool UseNumberOfStrands { get; }

		int NumberOfStrands { get; }

		/// <summary>True where TendonNumber gives the number of tendons the bar stands for.</summary>
		bool HasTendonNumber { get; }

		int TendonNumber { get; }
	}
}

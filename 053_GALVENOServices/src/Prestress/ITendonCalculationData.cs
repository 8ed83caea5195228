using GALVENO.StructModel.Libraries.Prestress;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The data a tendon's losses are calculated from: where and how it is stressed, its friction,
	/// anchorage set, stresses and the durations of stressing and relaxation.
	/// </summary>
	public interface ITendonCalculationData
	{
		/// <summary>Gets or sets where the tendon is stressed.</summary>
		TendonIndication Indication { get; set; }

		/// <summary>Gets or sets the stressing procedure.</summary>
		IStressingProcedureType StressingProcedure { get; set; }

		/// <summary>Gets or sets the coefficient of friction between the tendon and its duct.</summary>
		double FrictionCoefficient { get; set; }

		/// <summary>Gets or sets the unintended angular change per unit length [rad/m].</summary>
		double UnintendedAngularChangePerUnit { get; set; }

		/// <summary>Gets or sets the initial stress at the begin.</summary>
		double InitialStressBegin { get; set; }

		/// <summary>Gets or sets the initial stress at the end.</summary>
		double InitialStressEnd { get; set; }

		/// <summary>Gets or sets the stress during correcting at the begin.</summary>
		double StressDuringCorrectingBegin { get; set; }

		/// <summary>Gets or sets the stress during correcting at the end.</summary>
		double StressDuringCorrectingEnd { get; set; }

		/// <summary>Gets or sets the anchorage set at the begin [m].</summary>
		double AnchorageSetBegin { get; set; }

		/// <summary>Gets or sets the anchorage set at the end [m].</summary>
		double AnchorageSetEnd { get; set; }

		/// <summary>Gets or sets how long the stress is kept before anchoring.</summary>
		double DurationOfKeepingStress { get; set; }

		/// <summary>Gets or sets the duration of the short-term relaxation.</summary>
		double DurationOfShortTermRelaxation { get; set; }

		/// <summary>Gets the stress at the anchorage, which the tendon grids show (and the anchorage force, it times the area).</summary>
		double MaxAnchorageStress { get; }
	}
}

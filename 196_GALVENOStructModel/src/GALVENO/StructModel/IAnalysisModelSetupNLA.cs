namespace GALVENO.StructModel
{
	/// <summary>
	/// The setup of the nonlinear analysis of a frame: the division of its members into elements and the
	/// concrete strains that the creep is taken over.
	/// </summary>
	public interface IAnalysisModelSetupNLA
	{
		/// <summary>
		/// The smallest number of elements at each end of a member.
		/// </summary>
		int LargestDiscretizationBothEnds { get; set; }

		/// <summary>
		/// The size of the elements at the ends of a member.
		/// </summary>
		double TargetedEndmemberSize { get; set; }

		double MaxConcreteStrainZ { get; set; }

		double MinConcreteStrainZ { get; set; }

		/// <summary>
		/// The duration of the concrete strain, as a factor of the creep.
		/// </summary>
		double ConcreteStrainDuration { get; set; }
	}
}

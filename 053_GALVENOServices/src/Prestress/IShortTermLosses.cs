namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The short-term losses of prestress at a point of a tendon, and the stresses they leave.
	/// </summary>
	public interface IShortTermLosses
	{
		/// <summary>Gets the point of the tendon.</summary>
		ITendonPoint3D Point { get; }

		/// <summary>Gets the largest total angle change of the tangent within three diameters of the tendon [deg].</summary>
		double TotalAngleChange { get; }

		/// <summary>Gets the loss by friction.</summary>
		double Friction { get; }

		/// <summary>Gets the change of stress by the anchorage set (negative where the set draws in), which the stress at transfer already holds.</summary>
		double AnchorageSet { get; }

		/// <summary>Gets the loss by relaxation.</summary>
		double Relaxation { get; }

		/// <summary>Gets the loss by the deformation of the stressing bed.</summary>
		double DeforStressingBed { get; }

		/// <summary>Gets the loss by the change of temperature.</summary>
		double ChangeTemperature { get; }

		/// <summary>Gets the stress after relaxation.</summary>
		double SigmaAfterRelaxation { get; }

		/// <summary>Gets the stress at transfer.</summary>
		double SigmaTransfer { get; }

		/// <summary>Gets the stress after the long-term losses.</summary>
		double SigmaLTL { get; }

		/// <summary>Gets the strain at transfer.</summary>
		double EpsilonTransfer { get; }

		/// <summary>Gets the relaxation that has passed.</summary>
		double SigmaRelaxationPassed { get; }

		/// <summary>Gets the strain of the relaxation still to pass.</summary>
		double EpsilonRelaxationToBePassed { get; }

		/// <summary>Gets the relaxation still to pass.</summary>
		double SigmaRelaxationToBePassed { get; }

		/// <summary>Gets or sets the stress after transfer, when it is known.</summary>
		double? SigmaAfterTransfer { get; set; }

		/// <summary>Gets the id of the element the point lies on.</summary>
		int ElementId { get; }

		/// <summary>Gets the stress after transfer.</summary>
		double GetSigmaAfterTransfer();
	}
}

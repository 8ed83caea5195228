namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The prestress of a tendon as the user gives it (a component load's impulse): its greatest
	/// stress, its short-term and long-term losses (as percentages and as the stresses after them),
	/// its stress after transfer and that with the relaxation passed.
	/// </summary>
	public class InputLoadLosses
	{
		/// <summary>Gets or sets the greatest stress of the tendon at stressing.</summary>
		public double Sigmapmax { get; set; }

		/// <summary>Gets or sets the short-term losses, in percent.</summary>
		public double ShortTermLossesPerc { get; set; }

		/// <summary>Gets or sets the stress after the short-term losses.</summary>
		public double Sigmastl { get; set; }

		/// <summary>Gets or sets the long-term losses, in percent.</summary>
		public double LongTermLossesPerc { get; set; }

		/// <summary>Gets or sets the stress after the long-term losses.</summary>
		public double Sigmaltl { get; set; }

		/// <summary>Gets or sets the stress after transfer of the prestress.</summary>
		public double SigmaAfterTransfer { get; set; }

		/// <summary>Gets or sets the stress with the relaxation passed.</summary>
		public double SigmaRelaxationPassed { get; set; }
	}
}

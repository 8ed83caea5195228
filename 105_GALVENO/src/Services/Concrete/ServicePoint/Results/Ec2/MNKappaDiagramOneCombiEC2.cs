namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The M-N-kappa diagram of a section checked to EN 1992 in one combination and direction.
	/// </summary>
	public class MNKappaDiagramOneCombiEC2 : ResOneCombiBase
	{
		/// <summary>Gets or sets the point of the diagram where the section cracks (the cracking moment).</summary>
		public IResOneCombiExtended Mr { get; set; }

		/// <summary>Gets or sets the diagram's point Mc (the window draws it where its Mc switch is on).</summary>
		public IResOneCombiExtended Mc { get; set; }

		/// <summary>Gets or sets the diagram's point Ms (the window draws it where its Ms switch is on).</summary>
		public IResOneCombiExtended Ms { get; set; }

		/// <summary>Gets or sets the ultimate point of the diagram.</summary>
		public IResOneCombiExtended Mu { get; set; }

		/// <summary>Gets or sets the direction of the moments the diagram is worked out for.</summary>
		public CalculatedDirection Direction { get; set; }
	}
}

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The short-term losses at one point of a tendon and the stresses they leave, as the losses
	/// provider calculates them.
	/// </summary>
	public class ShortTermLosses : IShortTermLosses, System.ICloneable
	{
		public ShortTermLosses(ITendonPoint3D point)
		{
			this.Point = point;
		}

		public ITendonPoint3D Point { get; set; }

		public double TotalAngleChange { get; set; }

		public double Friction { get; set; }

		public double AnchorageSet { get; set; }

		public double Relaxation { get; set; }

		public double DeforStressingBed { get; set; }

		public double ChangeTemperature { get; set; }

		public double SigmaAfterRelaxation { get; set; }

		public double SigmaTransfer { get; set; }

		public double SigmaLTL { get; set; } = double.NaN;

		public double EpsilonTransfer { get; set; }

		public double SigmaRelaxationPassed { get; set; }

		public double EpsilonRelaxationToBePassed { get; set; }

		public double SigmaRelaxationToBePassed { get; set; }

		public double? SigmaAfterTransfer { get; set; }

		public int ElementId { get; set; }

		/// <summary>The stress after transfer where it is known, else the stress at transfer.</summary>
		public double GetSigmaAfterTransfer()
		{
			return this.SigmaAfterTransfer ?? this.SigmaTransfer;
		}

		/// <summary>Returns a copy of the losses that shares their point.</summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}

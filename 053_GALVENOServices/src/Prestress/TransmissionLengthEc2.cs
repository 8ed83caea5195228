namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The transmission length of a pretensioned tendon by EN 1992-1-1, 8.10.2.2: the bond
	/// stress at release fbpt = etap1 * eta1 * fctd(t) and lpt = alpha1 * alpha2 * diameter *
	/// sigmapm0 / fbpt, with its design values lpt1 = 0.8 lpt and lpt2 = 1.2 lpt; and the bond
	/// stress of the anchorage in the ultimate limit state, fbpd (8.10.2.3).
	/// </summary>
	public class TransmissionLengthEc2 : ITransmissionLength
	{
		/// <summary>Gets or sets the design tensile strength of the concrete at release [Pa].</summary>
		public double Fctdt { get; set; }

		/// <summary>Gets or sets the coefficient of the tendon type at release.</summary>
		public double Etap1 { get; set; }

		/// <summary>Gets or sets the coefficient of the bond conditions.</summary>
		public double Eta1 { get; set; }

		/// <summary>Gets or sets the coefficient of the release (1.0 gradual, 1.25 sudden).</summary>
		public double Alpha1 { get; set; }

		/// <summary>Gets or sets the coefficient of the tendon's shape (0.25 circular, 0.19 strands).</summary>
		public double Alpha2 { get; set; }

		/// <summary>Gets or sets the nominal diameter of the tendon [m].</summary>
		public double Diameter { get; set; }

		/// <summary>Gets or sets the tendon's stress just after release [Pa].</summary>
		public double Sigmapm0 { get; set; }

		/// <summary>Gets or sets the bond stress of the anchorage in the ultimate limit state [Pa].</summary>
		public double Fbpd { get; set; }

		/// <summary>Gets the bond stress at release [Pa].</summary>
		public double Fbpt => this.Etap1 * this.Eta1 * this.Fctdt;

		/// <summary>Gets the transmission length [m].</summary>
		public double Lpt => this.Fbpt > 0.0 ? this.Alpha1 * this.Alpha2 * this.Diameter * this.Sigmapm0 / this.Fbpt : 0.0;

		/// <summary>Gets the lower design value of the transmission length [m].</summary>
		public double Lpt1 => 0.8 * this.Lpt;

		/// <summary>Gets the upper design value of the transmission length [m].</summary>
		public double Lpt2 => 1.2 * this.Lpt;

		/// <inheritdoc/>
		public double Length => this.Lpt;
	}
}

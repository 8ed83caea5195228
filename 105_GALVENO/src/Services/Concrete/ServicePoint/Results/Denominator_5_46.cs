namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The denominator of EN 1992-1-1 (5.46) for the time-dependent losses of prestress, with the
	/// section and material values it is worked out from.
	/// </summary>
	public class Denominator_5_46
	{
		/// <summary>Gets or sets the modulus of the prestressing steel.</summary>
		public double Ep { get; set; }

		/// <summary>Gets or sets the modulus of the concrete.</summary>
		public double Ecm { get; set; }

		/// <summary>Gets or sets the area of the tendons.</summary>
		public double Ap { get; set; }

		/// <summary>Gets or sets the area of the concrete section.</summary>
		public double Ac { get; set; }

		/// <summary>Gets or sets the second moment of area of the concrete section about y.</summary>
		public double Iyc { get; set; }

		/// <summary>Gets or sets the second moment of area of the concrete section about z.</summary>
		public double Izc { get; set; }

		/// <summary>Gets or sets the distance of the tendons from the centroid in z.</summary>
		public double Zcp { get; set; }

		/// <summary>Gets or sets the distance of the tendons from the centroid in y.</summary>
		public double Ycp { get; set; }

		/// <summary>Gets or sets the denominator itself.</summary>
		public double Den { get; set; }
	}
}

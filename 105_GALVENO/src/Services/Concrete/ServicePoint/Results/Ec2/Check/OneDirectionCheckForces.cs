namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Check
{
	/// <summary>
	/// The forces a slab is checked for in one direction: its angle, whether it is the direction of
	/// the (virtual) concrete strut, the membrane forces of the upper and lower surfaces, and the
	/// design forces nd, md and vd per unit length.
	/// </summary>
	public class OneDirectionCheckForces
	{
		/// <summary>Gets or sets the angle of the direction.</summary>
		public double Angle { get; set; }

		/// <summary>Gets or sets a value indicating whether the direction is that of the concrete strut.</summary>
		public bool DirectionConcreteStruct { get; set; }

		/// <summary>Gets or sets the membrane force of the upper surface.</summary>
		public double NdUpper { get; set; }

		/// <summary>Gets or sets the membrane force of the lower surface.</summary>
		public double NdLower { get; set; }

		/// <summary>Gets or sets the design normal force per unit length.</summary>
		public double Nd { get; set; }

		/// <summary>Gets or sets the design moment per unit length.</summary>
		public double Md { get; set; }

		/// <summary>Gets or sets the design shear force per unit length.</summary>
		public double Vd { get; set; }
	}
}

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The dimensioning force of a slab's surface in one direction: the surface, the kind of
	/// direction (main or second check direction, the user's, the concrete strut's), its angle and
	/// the design membrane force nd in it.
	/// </summary>
	public class OneDirectionResult
	{
		/// <summary>Gets or sets the surface the force is given for.</summary>
		public LayerResultType Surface { get; set; }

		/// <summary>Gets or sets the kind of direction.</summary>
		public TypeDirection TypeDir { get; set; }

		/// <summary>Gets or sets the angle of the direction.</summary>
		public double Angle { get; set; }

		/// <summary>Gets or sets the design force per unit length in the direction.</summary>
		public double Nd { get; set; }
	}
}

namespace CI.Common.Units
{
	/// <summary>
	/// The sign convention of the internal forces as the results show them: each coefficient
	/// multiplies the solver's value (1 keeps its sign, -1 turns it).
	/// </summary>
	public class InternalForcesConvention
	{
		/// <summary>Gets the convention the program uses.</summary>
		public static InternalForcesConvention Instance { get; } = new InternalForcesConvention();

		/// <summary>Gets or sets the coefficient of the axial force.</summary>
		public double NCoefficient { get; set; } = 1;

		/// <summary>Gets or sets the coefficient of the shear force along y.</summary>
		public double VyCoefficient { get; set; } = 1;

		/// <summary>Gets or sets the coefficient of the shear force along z.</summary>
		public double VzCoefficient { get; set; } = 1;

		/// <summary>Gets or sets the coefficient of the torsional moment.</summary>
		public double MxCoefficient { get; set; } = 1;

		/// <summary>Gets or sets the coefficient of the bending moment about y.</summary>
		public double MyCoefficient { get; set; } = 1;

		/// <summary>Gets or sets the coefficient of the bending moment about z.</summary>
		public double MzCoefficient { get; set; } = 1;
	}
}

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of a system length between two of its nodes: the stretch of one member it covers and
	/// the buckling values the user gave for it.
	/// </summary>
	public interface ISystemLengthPart
	{
		/// <summary>Gets or sets the member the part lies on.</summary>
		IMember1D Member { get; set; }

		/// <summary>Gets or sets the position on the member where the part begins.</summary>
		double BeginPosOnBeam { get; set; }

		/// <summary>Gets or sets the position on the member where the part ends; less than the begin on a turned member.</summary>
		double EndPosOnBeam { get; set; }

		/// <summary>Gets the position on the member halfway along the part.</summary>
		double MidlePosition { get; }

		INodeOnSystemLength BeginNode { get; set; }

		INodeOnSystemLength EndNode { get; set; }

		/// <summary>Gets or sets whether the worked-out yy buckling values of the part are still valid.</summary>
		bool IsValidYY { get; set; }

		/// <summary>Gets or sets whether the worked-out zz buckling values of the part are still valid.</summary>
		bool IsValidZZ { get; set; }

		/// <summary>Gets the buckling coefficients and lengths given for the part.</summary>
		GALVENO.Services.Common.ServiceOne.IBucklingCoefficients Coefficients { get; }
	}
}

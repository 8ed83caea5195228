namespace GALVENO.Services.Setup.Concrete
{
	/// <summary>
	/// The direction in which a column's geometric imperfection acts: in the direction of the bigger
	/// slenderness, with the resultant of the moments, as the code setup says, or by the axis named.
	/// The versions of the parts name the first two in several ways; the other names are the same values.
	/// </summary>
	public enum ImperfectionDirection
	{
		/// <summary>In the direction of the bigger slenderness.</summary>
		Max,
		BiggerSlenderness = Max,
		BiggerSlend = Max,

		/// <summary>With the resultant of the bending moments.</summary>
		Sum,
		MomResultant = Sum,

		/// <summary>As the code setup gives it.</summary>
		FromSetup,

		// The axis names the member data's property grid offers (051's column data).
		Y,
		Z,
		YZ,
		ZY,
		___,
	}
}

namespace GALVENO.Services.Prestress
{
	/// <summary>Where the zero line of a tendon losses graph lies.</summary>
	public enum GraphZeroLevel
	{
		/// <summary>At the value 0.</summary>
		Absolute,
		/// <summary>Relative to the values drawn.</summary>
		Relative,
	}
}

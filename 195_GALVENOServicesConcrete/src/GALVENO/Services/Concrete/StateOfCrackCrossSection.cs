namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The cracking state a section is found in.
	/// </summary>
	public enum StateOfCrackCrossSection
	{
		/// <summary>Not worked out yet.</summary>
		Calculate,

		UnCracked,

		Cracked,

		/// <summary>No fibre of the section is in tension.</summary>
		NoTension,

		/// <summary>The calculation failed.</summary>
		ApplicationError,
	}
}

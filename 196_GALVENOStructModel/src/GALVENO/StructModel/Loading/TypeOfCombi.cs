namespace GALVENO.StructModel.Loading
{
	/// <summary>The kind of a combination: its limit state, or how it was made (by the code's rules, by the user, stand-alone).</summary>
	public enum TypeOfCombi
	{
		undef,
		ULS,
		SLS,
		ACCIDENTAL,
		GENERAL,
		StandAlone,
		TypeCombiEC,
		TypeCombiUSER
	}
}

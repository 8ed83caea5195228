namespace GALVENO.Results
{
	/// <summary>Where a checked section lies on its member or zone: at the start, at the end, or neither.</summary>
	public enum SectionLocation
	{
		Neutral,
		Start,
		End
	}
}

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a support or a restraint holds one direction. FIX and FLEXIBLE are the names some callers give
	/// to Fixed and Spring.
	/// </summary>
	public enum SupportTypeInDirrection
	{
		Free,
		Rigid,
		Spring,
		Fixed,
		Pinned,
		Support,
		StiffSpring,
		SpringSoftnessError,
		ContinuousOrFree,
		Nothing,
		FIX = Fixed,
		FLEXIBLE = Spring,
	}
}

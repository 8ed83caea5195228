namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Where the stirrups of a run are put when its length is not a whole number of steps.
	/// </summary>
	public enum RebarStirrupPatternAlignment
	{
		Start,
		End,
		Middle,
		Both,
		CenterCenter,
	}
}

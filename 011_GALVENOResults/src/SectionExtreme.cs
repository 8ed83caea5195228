namespace GALVENO.Results
{
	/// <summary>
	/// Which results a section picked in the 2D scene shows: all components or the 1D results of the section.
	/// </summary>
	public enum SectionExtreme
	{
		All,
		Section1D
	}
}

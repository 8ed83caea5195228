namespace CI.BasicTypes
{
	/// <summary>
	/// Gives the axes of the program's own convention; the program sets it at its start.
	/// </summary>
	public class IdeaConventionAxisProvider
	{
	}
}

namespace PrideZa
{
	/// <summary>
	/// The kind of program a project's model came from.
	/// </summary>
	public enum SourceAppType
	{
		None,
		IdeaConnection,
		CAD,
		FEA,
	}
}

namespace PrideZa
{
	/// <summary>
	/// How a project's model came about.
	/// </summary>
	public enum OriginType
	{
		Bim,
		Checkbot,
	}
}

namespace CI.Math.Basic
{
	/// <summary>
	/// The basic constants that the report tables import with <c>using static</c>.
	/// </summary>
	public static class BasicConstants
	{
	}
}

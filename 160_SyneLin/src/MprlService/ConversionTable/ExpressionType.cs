namespace SyneLin.MprlService.ConversionTable
{
	/// <summary>
	/// How a conversion row's expression matches a name: as a regular expression, or as the
	/// exact name.
	/// </summary>
	public enum ExpressionType
	{
		RegExp,
		Static,
	}
}

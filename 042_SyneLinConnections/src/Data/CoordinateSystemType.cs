namespace SyneLin.Connections.Data
{
	/// <summary>
	/// ParentCss is zero and is the default when no system is set.
	/// </summary>
	public enum CoordinateSystemType
	{
		ParentCss,
		GlobalCss,
		Global = GlobalCss,
		ParentPlate = ParentCss,
	}
}

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// The kinds of a parameter; each one's name is the text that <see cref="ParameterData.ParameterType"/>
	/// and <see cref="ParameterTypeData.TypeId"/> hold.
	/// </summary>
	public enum ParameterDataType
	{
		Int,
		Float,
		Bool,
		String,
		Expression,
		Material,
		Css,
		Bolt,
		Anchor,
		Weld,
		Enum,
		Diagram,
		NumberGroups,
	}
}

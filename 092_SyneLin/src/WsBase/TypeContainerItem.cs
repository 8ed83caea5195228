namespace SyneLin.WsBase
{
	/// <summary>
	/// What a node of the load tree stands for.
	/// </summary>
	public enum TypeContainerItem
	{
		All,
		LoadCase,
		LoadCases,
		load,
		casegroup,
		LoadGroup,
		LoadGroupGeneral,
		group,
		LoadCombinations,
		combigroup,
		combi,
		ResultClass,
		ResultClasses,
	}
}

namespace RobotToIdeaOpenModelBase
{
	/// <summary>
	/// Maps the unique ids of Robot's bars and material labels to the ids of the open model, so one
	/// Robot object keeps its id from one export to the next.
	/// </summary>
	[System.Serializable]
	public class ConversionTable
	{
		public PrideZa.Plugin.ConversionDictionaryInt TableMembers { get; set; } = new PrideZa.Plugin.ConversionDictionaryInt();
		public PrideZa.Plugin.ConversionDictionaryInt TableMaterials { get; set; } = new PrideZa.Plugin.ConversionDictionaryInt();
	}
}

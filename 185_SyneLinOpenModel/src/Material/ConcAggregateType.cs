namespace SyneLin.OpenModel.Material
{
	public enum ConcAggregateType
	{
		Quartzite,
		Limestone,
		Sandstone,
		Basalt
	}
}

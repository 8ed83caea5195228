namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The kind of aggregate of a concrete (EN 1992-1-1 3.1.3(2)).
	/// </summary>
	public enum ConcAggregateType
	{
		Quartz_Granite,
		Limestone,
		Sandstone,
		Basalt,
	}
}

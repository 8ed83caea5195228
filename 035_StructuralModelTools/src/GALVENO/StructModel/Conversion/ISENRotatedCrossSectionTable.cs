namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A table kept in the model's object storage whose rows hold, by cross-section id, the data
	/// the import made for that section.
	/// </summary>
	public interface ISENRotatedCrossSectionTable
	{
		object this[int id] { get; set; }

		bool TryGetValue(int id, out object value);
	}
}

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A table that converts the ids of one program's items to the ids of the model's items.
	/// </summary>
	public interface ISimpleConversionTableID
	{
		/// <summary>Gets the number of rows.</summary>
		int Count { get; }

		/// <summary>Adds a row; a key already in the table keeps its row. Gives back the key's value.</summary>
		object Add(int key, int value);

		bool TryGetValue(int key, out int value);

		/// <summary>Gets the highest key, or zero for an empty table.</summary>
		int MaxKey();
	}
}

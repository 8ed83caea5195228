using System.Collections.Generic;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A table that converts the names of one program's items to the model's items (their ids or
	/// other stored values).
	/// </summary>
	public interface ISimpleConversionTableString
	{
		/// <summary>Adds a row; a name already in the table keeps its row. Gives back the name's value.</summary>
		object Add(string name, object value);

		bool TryGetValue(string name, out object value);

		/// <summary>Gets the rows in the order they were added.</summary>
		IEnumerable<KeyValuePair<string, object>> GetEntities();
	}
}

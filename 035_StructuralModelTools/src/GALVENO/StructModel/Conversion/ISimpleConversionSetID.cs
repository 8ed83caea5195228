namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// The ids of the items an import made, so that the next import can find and remove them.
	/// </summary>
	public interface ISimpleConversionSetID
	{
		/// <summary>Adds an id; an id already in the set stays once.</summary>
		void Add(int id);

		bool Contains(int id);

		void Clear();
	}
}

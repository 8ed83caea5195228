using Perst;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A set of ids kept in the model's object storage.
	/// </summary>
	public class SimpleConversionSetID : ConversionTableBase<int, int>, ISimpleConversionSetID
	{
		public SimpleConversionSetID(Storage storage)
			: base(storage)
		{
		}

		void ISimpleConversionSetID.Add(int id) => Add(id, id);

		public bool Contains(int id) => TryGetValue(id, out _);
	}
}

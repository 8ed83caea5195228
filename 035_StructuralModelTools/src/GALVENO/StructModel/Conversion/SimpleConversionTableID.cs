using System.Linq;
using Perst;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A table of id conversions kept in the model's object storage.
	/// </summary>
	public class SimpleConversionTableID : ConversionTableBase<int, int>, ISimpleConversionTableID
	{
		public SimpleConversionTableID(Storage storage)
			: base(storage)
		{
		}

		public int MaxKey() => Keys.DefaultIfEmpty(0).Max();
	}
}

using Perst;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A table of name conversions kept in the model's object storage.
	/// </summary>
	public class SimpleConversionTableString : ConversionTableBase<string, object>, ISimpleConversionTableString
	{
		public SimpleConversionTableString(Storage storage)
			: base(storage)
		{
		}
	}
}

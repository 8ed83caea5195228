/*
 * GFRP item view model that reads every value from SetupValueBase.ValueObject and formats it with
 * the item's own ValueConverter array. It offers no nested table: IsItemTableInTable is false and
 * GetTableInTable is empty.
 */
namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public class ItemConcreteSetupGFRPVM : ItemConcreteSetupVM
	{
		public ItemConcreteSetupGFRPVM(GALVENO.Services.Setup.SetupValueBase setupValueBase)
			: base(setupValueBase)
		{
		}

		internal override bool IsItemTableInTable()
		{
			return false;
		}

		internal override string GetTableInTable()
		{
			return string.Empty;
		}

		internal override int GetNumberOfValues()
		{			
			return GetNumberOfValues(this.SetupValueBase.ValueObject);
		}

		internal override string GetBaseValue()
		{
			// The base value is the one at position 0, formatted with the same converters.
			return ValueToString(this.SetupValueBase.ValueObject, 0, this.ValueConverter);
		}

		internal override string GetValue(int inx)
		{
			return GetValue(this.SetupValueBase.ValueObject, inx, this.ValueConverter);
		}
	}
}

namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an imported item of the tree.</summary>
	internal static class ZincHolder
	{
		internal static GALVENO.StructModel.Conversion.ImportedItem Create(object item, string name, bool isSelected)
		{
			return new GALVENO.StructModel.Conversion.ImportedItem(item, name, isSelected);
		}
	}
}

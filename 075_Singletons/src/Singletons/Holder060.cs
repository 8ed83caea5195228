namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an imported item's children.</summary>
	internal static class Holder060
	{
		internal static System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem> Invoke(GALVENO.StructModel.Conversion.ImportedItem item)
		{
			return item.Children;
		}
	}
}

namespace Singletons
{
	/// <summary>Holder of 075's start-up program: adds an imported item to a tree.</summary>
	internal static class TimberHolder
	{
		internal static void Invoke(System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem> items, GALVENO.StructModel.Conversion.ImportedItem item)
		{
			items.Add(item);
		}
	}
}

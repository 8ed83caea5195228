namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the tree of imported items.</summary>
	internal static class ServiceHolder039
	{
		internal static System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem> Create()
		{
			return new System.Collections.ObjectModel.ObservableCollection<GALVENO.StructModel.Conversion.IImportedItem>();
		}
	}
}

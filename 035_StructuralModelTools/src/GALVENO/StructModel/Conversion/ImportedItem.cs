using System.Collections.ObjectModel;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A node of the imported items' tree (see IImportedItem): made with its model object (none
	/// for the root), its name and whether it starts chosen.
	/// </summary>
	public class ImportedItem : IImportedItem
	{
		private readonly ObservableCollection<IImportedItem> children = new ObservableCollection<IImportedItem>();

		public ImportedItem(object item, string name, bool isSelected)
		{
			Item = item;
			Name = name;
			IsSelected = isSelected;
		}

		public object Item { get; }

		public string Name { get; }

		public bool IsSelected { get; set; }

		public ObservableCollection<IImportedItem> Children
		{
			get { return children; }
		}
	}
}

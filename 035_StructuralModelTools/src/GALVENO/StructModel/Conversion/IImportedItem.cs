using System.Collections.ObjectModel;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A node of the tree of what an import brings in (075's ImportMembersCommand: the sections,
	/// each with the members under it): the model object, the name it is shown by, whether it is
	/// chosen, and the nodes under it.
	/// </summary>
	public interface IImportedItem
	{
		object Item { get; }

		string Name { get; }

		bool IsSelected { get; set; }

		ObservableCollection<IImportedItem> Children { get; }
	}
}

using System;
using System.Collections.Generic;
using System.Windows;
using CI.DataModel;

namespace GALVENO.StructModel.Libraries
{
	/// <summary>
	/// Shows the project's library of materials and cross-sections and lets the user pick an item.
	/// </summary>
	public interface ILibraryController
	{
		/// <summary>
		/// Shows the project library of items of the given type (narrowed by the filter's types) and
		/// gives back the item the user picked, or null.
		/// </summary>
		object ShowProjectLibraryDialog(Type type, IContainerStorage contStorage, object selectedItem = null, IEnumerable<Type> filter = null, Window owner = null);
	}
}

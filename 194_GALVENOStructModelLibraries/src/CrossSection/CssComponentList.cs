using System.Collections;
using System.Collections.CI.Common;
using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The components of a cross-section; they are kept in an observable list, so that an editor
	/// showing them hears when one is added or removed.
	/// </summary>
	public class CssComponentList : IEnumerable<ICssComponent>
	{
		public IList<ICssComponent> Items { get; } = new ObservableList<ICssComponent>();

		public int Count => Items.Count;

		/// <summary>The component at the index, in the order they were added.</summary>
		public ICssComponent this[int index] => Items[index];

		/// <summary>The components under the name of the builders' pieces.</summary>
		public IList<ICssComponent> Components => Items;

		public void Add(ICssComponent component)
		{
			Items.Add(component);
		}

		public IEnumerator<ICssComponent> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

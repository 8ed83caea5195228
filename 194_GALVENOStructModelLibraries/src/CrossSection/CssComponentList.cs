using System.Collections;
using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The components of a cross-section.
	/// </summary>
	public class CssComponentList : IEnumerable<ICssComponent>
	{
		public IList<ICssComponent> Items { get; } = new List<ICssComponent>();

		public int Count => Items.Count;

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

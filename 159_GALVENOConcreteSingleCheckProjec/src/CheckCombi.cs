using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// A combination a section is checked for: the combination item (a combination description or
	/// a load case) and the load cases it takes.
	/// </summary>
	public class CheckCombi
	{
		public CheckCombi(IModelItem combiItem)
		{
			this.CombiItem = combiItem;
		}

		/// <summary>Gets the combination item.</summary>
		public IModelItem CombiItem { get; }

		/// <summary>Gets the combination item (the name its callers also read it under).</summary>
		public IModelItem Combi => this.CombiItem;

		/// <summary>Gets whether there is a combination to check.</summary>
		public bool IsValid => this.CombiItem != null;

		/// <summary>Gets the load cases of a combination description's rule (none for another item).</summary>
		public IList<IModelItem> Loads => (this.CombiItem as CombiDescription)?.CombiRule.Select(c => c.Lc).OfType<IModelItem>().ToList();
	}
}

using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The items of a structural model that were added, changed or deleted since the changes were
	/// last taken over (<see cref="Clear"/>), so that a project built on the model knows what to
	/// synchronize.
	/// </summary>
	public class ModelChanges : IModelChanges
	{
		private readonly List<IModelItem> items = new List<IModelItem>();

		public void NotifyItemAdd(IModelItem item)
		{
			items.Add(item);
		}

		public void NotifyItemChange(IModelItem item)
		{
			items.Add(item);
		}

		public void NotifyItemDelete(IModelItem item)
		{
			items.Add(item);
		}

		/// <summary>Tells whether a member, an element or a connection point of the structure changed.</summary>
		public bool IsGeometryChanged()
		{
			return items.Any(i => i is IMember1D || i is IMember2D || i is IElement1D || i is IElement2D || i is IConnectionPoint);
		}

		/// <summary>Forgets the changes, once they are taken over.</summary>
		public void Clear()
		{
			items.Clear();
		}
	}
}

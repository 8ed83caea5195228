using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.OpenModel;

namespace StructuralModelTools.Creator
{
	public sealed class ReferenceElementMap : Dictionary<OpenElementId, IModelItem>
	{
		public OpenElementId GetKey(IModelItem modelItem)
		{
			var f = this.FirstOrDefault(x => x.Value == modelItem); // reference equals
			// A missing item gives a default pair with a null Value, so null is returned.
			return f.Value == null ? null : f.Key;
		}

		/// <summary>
		/// The open model object that was converted to the item (its key), or null.
		/// </summary>
		public object GetOpenObject(IModelItem modelItem)
		{
			return this.GetKey(modelItem);
		}

		/// <summary>
		/// The item the open object was converted to; false (and null) where it was not converted yet.
		/// </summary>
		public bool TryGetFromRef(OpenElementId openObject, out IModelItem modelItem)
		{
			modelItem = null;
			if (openObject == null)
			{
				return false;
			}

			return this.TryGetValue(openObject, out modelItem);
		}

		/// <summary>
		/// The item already kept for the open object, or the given one, kept for it now.
		/// </summary>
		public IModelItem GetOrAdd(OpenElementId openObject, IModelItem modelItem)
		{
			if (this.TryGetValue(openObject, out IModelItem existing))
			{
				return existing;
			}

			this.Add(openObject, modelItem);
			return modelItem;
		}

		internal ReferenceElementMap() : base(new KeyComparer())
		{
		}

		private class KeyComparer : IEqualityComparer<OpenElementId>
		{
			public bool Equals(OpenElementId x, OpenElementId y)
			{
				// A null id never equals anything, even another null.
				if (x == null || y == null) return false;

				// Ids are compared only when the key ids match; object.Equals keeps number or
				// boxed ids equal by value.
				if (x.KeyId == y.KeyId)
					return object.Equals(x.Id, y.Id);

				return false;
			}

			public int GetHashCode(OpenElementId obj)
			{
				const int p = 17;
				return (obj.KeyId.GetHashCode() ^ obj.Id.GetHashCode()) * p;
			}
		}
	}
}

using System;
using System.Collections.Generic;

namespace GALVENO.HandlerBase
{
	/// <summary>
	/// Keeps one default item per type: the item last given for the type replaces the one before.
	/// </summary>
	public class DefaultItemsContainer : IDefaultItemContainer
	{
		private readonly Dictionary<Type, object> items = new Dictionary<Type, object>();

		public bool IsDefaultItemAvailable(Type type)
		{
			return type != null && items.ContainsKey(type);
		}

		/// <summary>The default item of the type, or null when none was given.</summary>
		public object GetDefaultItem(Type type)
		{
			return type != null && items.TryGetValue(type, out object item) ? item : null;
		}

		/// <summary>Makes the item the default of the type; a null item forgets the type's default.</summary>
		public void UpdateDefaultItem(Type type, object item)
		{
			if (type == null)
			{
				return;
			}

			if (item == null)
			{
				items.Remove(type);
			}
			else
			{
				items[type] = item;
			}
		}
	}
}

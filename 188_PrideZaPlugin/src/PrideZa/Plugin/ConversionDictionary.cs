namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Maps the keys of a host program's items (names, handles) to the ids of the open model and
	/// back. A new key gets the next free id; the table is kept beside the host's project as XML,
	/// so the same item gets the same id in every export.
	/// </summary>
	[System.Serializable]
	public abstract class ConversionDictionary<TKey>
	{
		private readonly Dictionary<TKey, int> ids = new Dictionary<TKey, int>();
		private readonly Dictionary<int, TKey> keys = new Dictionary<int, TKey>();
		private List<ConversionItem<TKey>> indexed;
		private int maxId;
		private int reserved;

		/// <summary>
		/// The pairs as they are saved; the XML reader fills this list.
		/// </summary>
		public List<ConversionItem<TKey>> Items { get; set; } = new List<ConversionItem<TKey>>();

		public int Count => Index().Count;

		public bool ContainsKey(TKey key) => Index().ContainsKey(key);

		public bool TryGetValue(TKey key, out int id) => Index().TryGetValue(key, out id);

		/// <summary>
		/// The id of the key; a key met for the first time gets the next id above all ids in use
		/// and all ids of the project items merged.
		/// </summary>
		public int MapId(TKey key)
		{
			if (!Index().TryGetValue(key, out int id))
			{
				id = System.Math.Max(maxId, reserved) + 1;
				Set(key, id);
			}

			return id;
		}

		/// <summary>
		/// The host's key of an open model id (the last one set where several share it), or the
		/// default where the id isn't in the table.
		/// </summary>
		public TKey GetSaveKey(int id)
		{
			Index();
			return keys.TryGetValue(id, out TKey key) ? key : default(TKey);
		}

		/// <summary>
		/// Takes the application's project items as they are: each item's key gets the item's id.
		/// Other keys may keep the same id (several host materials converted to one of the project).
		/// </summary>
		public void InitMerge(List<ProjectItem> items)
		{
			foreach (ProjectItem item in items ?? new List<ProjectItem>())
			{
				if (TryGetKey(item, out TKey key))
				{
					Set(key, item.Identifier);
				}
			}
		}

		/// <summary>
		/// Adds the project items whose key and id are both new; the mappings already made stay.
		/// No new key takes the id of a project item, whether it is added or not.
		/// </summary>
		public void Merge(List<ProjectItem> items)
		{
			foreach (ProjectItem item in items ?? new List<ProjectItem>())
			{
				reserved = System.Math.Max(reserved, item.Identifier);
				if (TryGetKey(item, out TKey key) && !Index().ContainsKey(key) && !keys.ContainsKey(item.Identifier))
				{
					Set(key, item.Identifier);
				}
			}
		}

		/// <summary>
		/// The key under which a project item stands in this table.
		/// </summary>
		protected abstract bool TryGetKey(ProjectItem item, out TKey key);

		private void Set(TKey key, int id)
		{
			Index();
			if (ids.ContainsKey(key))
			{
				Items.RemoveAll(item => EqualityComparer<TKey>.Default.Equals(item.Key, key));
				indexed = null;
			}

			ids[key] = id;
			keys[id] = key;
			maxId = System.Math.Max(maxId, id);
			Items.Add(new ConversionItem<TKey> { Key = key, Id = id });
		}

		private Dictionary<TKey, int> Index()
		{
			if (indexed != Items || ids.Count != Items.Count)
			{
				indexed = Items;
				ids.Clear();
				keys.Clear();
				foreach (ConversionItem<TKey> item in Items)
				{
					ids[item.Key] = item.Id;
					keys[item.Id] = item.Key;
				}

				maxId = keys.Count == 0 ? 0 : keys.Keys.Max();
			}

			return ids;
		}
	}
}

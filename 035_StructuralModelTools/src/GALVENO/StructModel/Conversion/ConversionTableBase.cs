using System.Collections.Generic;
using System.Linq;
using Perst;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A conversion table kept in the model's object storage: the rows, each a key and the value
	/// it converts to.
	/// </summary>
	public class ConversionTableBase<TKey, TValue> : Persistent
	{
		private readonly Dictionary<TKey, TValue> rows = new Dictionary<TKey, TValue>();

		public ConversionTableBase(Storage storage)
		{
			Storage = storage;
		}

		/// <summary>Gets the storage the table is kept in.</summary>
		public Storage Storage { get; }

		/// <summary>Gets the number of rows.</summary>
		public int Count => this.rows.Count;

		/// <summary>Gets the keys of the rows.</summary>
		public IEnumerable<TKey> Keys => this.rows.Keys;

		/// <summary>Gets or sets the value a key converts to; setting adds the row or replaces its value.</summary>
		public TValue this[TKey key]
		{
			get => this.rows[key];
			set => this.rows[key] = value;
		}

		/// <summary>Adds a row and gives back its value; a key already in the table keeps its row.</summary>
		public object Add(TKey key, TValue value)
		{
			if (!this.rows.ContainsKey(key))
			{
				this.rows.Add(key, value);
			}

			return this.rows[key];
		}

		public bool TryGetValue(TKey key, out TValue value) => this.rows.TryGetValue(key, out value);

		public bool Remove(TKey key) => this.rows.Remove(key);

		public void Clear() => this.rows.Clear();

		/// <summary>Gets the rows in the order they were added.</summary>
		public IEnumerable<KeyValuePair<TKey, TValue>> GetEntities() => this.rows.ToList();
	}
}

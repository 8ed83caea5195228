using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CI.DataModel
{
	/// <summary>
	/// Keeps model items of type T under their ids, and tells its listeners what changes.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public class Container<T> : IContainer<T>
		where T : class
	{
		private readonly SortedDictionary<int, T> items = new SortedDictionary<int, T>();

		/// <inheritdoc/>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <inheritdoc/>
		public Guid ContainerId => ContainerStorage.GetContainerId(typeof(T));

		/// <inheritdoc/>
		public int Count => this.items.Count;

		/// <inheritdoc/>
		public object SyncRoot => this.items;

		/// <inheritdoc/>
		public bool IsSynchronized => false;

		/// <inheritdoc/>
		public int Add(T item)
		{
			int id = (this.items.Count > 0 ? this.items.Keys.Max() : 0) + 1;
			this.AddWithId(item, id);
			return id;
		}

		/// <inheritdoc/>
		public int Add(object item)
		{
			return this.Add((T)item);
		}

		/// <inheritdoc/>
		public bool AddWithId(T item, int id)
		{
			if (item is ElementBase element)
			{
				element.ContainerID = this.ContainerId;
			}

			if (item is IModelItem modelItem)
			{
				modelItem.Id = id;
			}

			bool replaced = this.items.TryGetValue(id, out T old);
			this.items[id] = item;
			this.CollectionChanged?.Invoke(this, replaced
				? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old)
				: new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
			return true;
		}

		/// <inheritdoc/>
		public bool AddWithId(object item, int id)
		{
			return this.AddWithId((T)item, id);
		}

		/// <inheritdoc/>
		public void Clear()
		{
			this.items.Clear();
			this.Refresh();
		}

		/// <inheritdoc/>
		public void Copy(IContainer source)
		{
			foreach (int id in source.OfType<IModelItem>().Select(i => i.Id).ToList())
			{
				source.TryGetValue(id, out object item);
				this.AddWithId((T)item, id);
			}
		}

		/// <inheritdoc/>
		public IReadOnlyDictionary<int, T> GetElements()
		{
			return new Dictionary<int, T>(this.items);
		}

		/// <inheritdoc/>
		public T this[int id] => this.GetValue(id);

		/// <inheritdoc/>
		public IReadOnlyDictionary<int, T> Items => this.GetElements();

		/// <inheritdoc/>
		public T GetValue(int id)
		{
			return this.items[id];
		}

		/// <inheritdoc/>
		public Type GetContItemType()
		{
			return typeof(T);
		}

		/// <inheritdoc/>
		public void Refresh(bool completeRefresh = false)
		{
			this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <inheritdoc/>
		public void Remove(T item)
		{
			foreach (var id in this.items.Where(p => Equals(p.Value, item)).Select(p => p.Key).ToList())
			{
				this.Remove(id);
			}
		}

		/// <inheritdoc/>
		public bool Remove(int id)
		{
			if (!this.items.TryGetValue(id, out T item))
			{
				return false;
			}

			this.items.Remove(id);
			this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
			return true;
		}

		/// <inheritdoc/>
		public bool TryGetValue(int id, out T value)
		{
			return this.items.TryGetValue(id, out value);
		}

		/// <inheritdoc/>
		public bool TryGetValue(int id, out object value)
		{
			bool found = this.items.TryGetValue(id, out T item);
			value = item;
			return found;
		}

		/// <inheritdoc/>
		public string GetXmlName<TObject>(string name)
			where TObject : class
		{
			return name ?? typeof(TObject).Name + "Container";
		}

		/// <inheritdoc/>
		public XElement WriteXElement<TObject>(XmlSerializer ser = null, string customName = null)
			where TObject : class
		{
			return GALVENO.DictionaryExtension.WriteXElement<int, T, TObject>(this.items, ser, this.GetXmlName<TObject>(customName));
		}

		/// <inheritdoc/>
		public void ReadXElement<TObject>(XElement source, XmlSerializer ser = null, string customName = null, bool clear = true)
			where TObject : class
		{
			ser = ser ?? new XmlSerializer(typeof(TObject));
			var root = source.Name.LocalName == this.GetXmlName<TObject>(customName) ? source : source.Element(this.GetXmlName<TObject>(customName));
			if (clear)
			{
				this.items.Clear();
			}

			foreach (var element in root?.Elements("Item") ?? Enumerable.Empty<XElement>())
			{
				using (var reader = element.Elements().First().CreateReader())
				{
					this.AddWithId((T)ser.Deserialize(reader), (int)element.Attribute("Id"));
				}
			}

			this.Refresh(true);
		}

		/// <inheritdoc/>
		public void CopyTo(Array array, int index)
		{
			this.items.Values.ToArray().CopyTo(array, index);
		}

		/// <inheritdoc/>
		public IEnumerator<T> GetEnumerator()
		{
			return this.items.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}

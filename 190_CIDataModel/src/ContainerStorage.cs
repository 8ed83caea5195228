using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace CI.DataModel
{
	/// <summary>
	/// Holds one container for each type of model item.
	/// </summary>
	public class ContainerStorage : IContainerStorage, IEnumerable<IContainer>
	{
		private readonly Dictionary<Type, IContainer> containers = new Dictionary<Type, IContainer>();

		private readonly Stack<TransactionType> transactions = new Stack<TransactionType>();

		/// <summary>
		/// Gets or sets whether several clients use storages in one process, as in a service. Each
		/// storage keeps its containers to itself, so storages stay apart whatever it is set to.
		/// </summary>
		public static bool MultiClientSupport { get; set; }

		/// <inheritdoc/>
		public IDictionary<string, object> NamedInstanceMap { get; } = new Dictionary<string, object>();

		/// <summary>
		/// The id of the container of the type's items: the type's GUID, or, where the runtime gives
		/// it none (Mono's is empty for a type without a GuidAttribute), one made from its full name,
		/// so that each type's container keeps an id of its own.
		/// </summary>
		public static Guid GetContainerId(Type type)
		{
			if (type.GUID != Guid.Empty)
			{
				return type.GUID;
			}

			using (var md5 = System.Security.Cryptography.MD5.Create())
			{
				return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(type.FullName ?? type.Name)));
			}
		}

		/// <inheritdoc/>
		public IContainer<T> GetContainer<T>()
			where T : class
		{
			return (IContainer<T>)this.GetContainer(typeof(T));
		}

		/// <inheritdoc/>
		public IContainer GetContainer(Type type)
		{
			if (!this.containers.TryGetValue(type, out IContainer container))
			{
				container = (IContainer)Activator.CreateInstance(typeof(Container<>).MakeGenericType(type));
				this.containers.Add(type, container);
			}

			return container;
		}

		/// <inheritdoc/>
		public bool TryGetContainer<T>(out IContainer<T> container)
			where T : class
		{
			container = this.containers.TryGetValue(typeof(T), out IContainer found) ? (IContainer<T>)found : null;
			return container != null;
		}

		/// <inheritdoc/>
		public bool IsContainer<T>()
			where T : class
		{
			return this.containers.ContainsKey(typeof(T));
		}

		/// <inheritdoc/>
		public void BeginTransaction(TransactionType transactionType = TransactionType.ReadWrite)
		{
			this.transactions.Push(transactionType);
		}

		/// <inheritdoc/>
		public void EndTransaction()
		{
			if (this.transactions.Count > 0)
			{
				this.transactions.Pop();
			}
		}

		/// <inheritdoc/>
		public void Commit()
		{
			foreach (var item in this.containers.Values.SelectMany(c => c.OfType<PersistentBase>()).Where(i => i.IsModified))
			{
				item.OnStore();
			}
		}

		/// <inheritdoc/>
		public IContainer GetContainer(Guid containerId)
		{
			return this.containers.Values.FirstOrDefault(c => c.ContainerId == containerId);
		}

		/// <inheritdoc/>
		public void CopyTo(Stream stream)
		{
			var image = this.containers.ToDictionary(pair => pair.Key.AssemblyQualifiedName, pair => pair.Value.Cast<object>().ToArray());
			new BinaryFormatter().Serialize(stream, image);
		}

		/// <summary>Gets the containers made so far.</summary>
		public IEnumerator<IContainer> GetEnumerator()
		{
			return this.containers.Values.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace CI.DataModel
{
	/// <summary>
	/// A storage over another one: each container, when first asked for, is a container of its
	/// own filled with the source's items of that type, so what is added to or removed from it
	/// leaves the source as it is.
	/// </summary>
	public class ContainerStorageProxy : IContainerStorage, IEnumerable<IContainer>
	{
		private readonly IContainerStorage source;

		private readonly bool copyItems;

		private readonly bool commitToSource;

		private readonly ContainerStorage containers = new ContainerStorage();

		/// <summary>
		/// Initializes a new instance of the <see cref="ContainerStorageProxy"/> class.
		/// </summary>
		/// <param name="source">The storage whose items the containers start with.</param>
		/// <param name="copyItems">Whether the containers hold shallow copies of the source's items (those that can copy themselves) in place of the items.</param>
		/// <param name="commitToSource">Whether <see cref="Commit"/> also puts the containers' items into the source.</param>
		public ContainerStorageProxy(IContainerStorage source, bool copyItems, bool commitToSource)
		{
			this.source = source;
			this.copyItems = copyItems;
			this.commitToSource = commitToSource;
		}

		/// <summary>The source's named objects (the proxy's own where it has no source).</summary>
		public IDictionary<string, object> NamedInstanceMap => this.source != null ? this.source.NamedInstanceMap : this.containers.NamedInstanceMap;

		/// <inheritdoc/>
		public IContainer<T> GetContainer<T>()
			where T : class
		{
			return (IContainer<T>)this.GetContainer(typeof(T));
		}

		/// <inheritdoc/>
		public IContainer GetContainer(Type type)
		{
			if (this.containers.GetContainer(ContainerStorage.GetContainerId(type)) is IContainer container)
			{
				return container;
			}

			container = this.containers.GetContainer(type);
			IContainer sourceContainer = this.source?.GetContainer(ContainerStorage.GetContainerId(type));
			if (sourceContainer != null)
			{
				foreach (IModelItem item in sourceContainer.OfType<IModelItem>().ToList())
				{
					object value = this.copyItems && item is ICopyable copyable ? copyable.GetShallowCopy() : item;
					container.AddWithId(value, item.Id);
				}
			}

			return container;
		}

		/// <inheritdoc/>
		public bool TryGetContainer<T>(out IContainer<T> container)
			where T : class
		{
			container = this.IsContainer<T>() ? this.GetContainer<T>() : null;
			return container != null;
		}

		/// <inheritdoc/>
		public bool IsContainer<T>()
			where T : class
		{
			return this.containers.IsContainer<T>() || this.source?.GetContainer(ContainerStorage.GetContainerId(typeof(T))) != null;
		}

		/// <inheritdoc/>
		public void BeginTransaction(TransactionType transactionType = TransactionType.ReadWrite)
		{
			this.containers.BeginTransaction(transactionType);
		}

		/// <inheritdoc/>
		public void EndTransaction()
		{
			this.containers.EndTransaction();
		}

		/// <inheritdoc/>
		public void Commit()
		{
			this.containers.Commit();
			if (this.commitToSource)
			{
				foreach (IContainer container in this.containers)
				{
					IContainer sourceContainer = this.source.GetContainer(container.GetContItemType());
					sourceContainer.Clear();
					sourceContainer.Copy(container);
				}
			}
		}

		/// <inheritdoc/>
		public IContainer GetContainer(Guid containerId)
		{
			IContainer container = this.containers.GetContainer(containerId) ?? this.source?.GetContainer(containerId);
			return container == null ? null : this.GetContainer(container.GetContItemType());
		}

		/// <inheritdoc/>
		public void CopyTo(Stream stream)
		{
			var image = this.ToDictionary(c => c.GetContItemType().AssemblyQualifiedName, c => c.Cast<object>().ToArray());
			new BinaryFormatter().Serialize(stream, image);
		}

		/// <summary>Gets the containers of the source's types and of those added here.</summary>
		public IEnumerator<IContainer> GetEnumerator()
		{
			var ids = this.containers.Select(c => c.ContainerId);
			if (this.source is IEnumerable<IContainer> sourceContainers)
			{
				ids = sourceContainers.Select(c => c.ContainerId).Union(ids);
			}

			return ids.ToList().Select(this.GetContainer).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}

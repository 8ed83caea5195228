using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace PrideZa.Store.Model
{
	/// <summary>
	/// Model items by type and id, held in immutable dictionaries. A copy shares every dictionary
	/// with its source; a change through a container replaces that type's dictionary in the
	/// storage that made the change only, so earlier states (undo/redo) stay intact.
	/// </summary>
	public class ContainerStorageImmutable : IContainerStorage, IEnumerable<IContainer>
	{
		/// <summary>Each type's dictionary (ImmutableDictionary&lt;int, T&gt;), keyed by the type's container id (ContainerStorage.GetContainerId).</summary>
		private ImmutableDictionary<Guid, IDictionary> dictionaries;

		/// <summary>The named objects; a snapshot takes a copy of its source's.</summary>
		public IDictionary<string, object> NamedInstanceMap { get; private set; } = new ImmutableNamedInstanceMap();

		public ContainerStorageImmutable()
		{
			dictionaries = ImmutableDictionary<Guid, IDictionary>.Empty;
		}

		/// <summary>
		/// Takes a snapshot of the source: an immutable source's dictionaries are shared, the
		/// containers of a storage that lists them are copied item by item, and a null source gives
		/// an empty storage.
		/// </summary>
		public ContainerStorageImmutable(IContainerStorage source)
			: this()
		{
			if (source is ContainerStorageImmutable immutable)
			{
				dictionaries = immutable.dictionaries;
				NamedInstanceMap = ImmutableNamedInstanceMap.CreateRange(immutable.NamedInstanceMap);
			}
			else if (source is IEnumerable<IContainer> containers)
			{
				NamedInstanceMap = ImmutableNamedInstanceMap.CreateRange(source.NamedInstanceMap);
				foreach (IContainer container in containers)
				{
					var copy = (IContainer)Activator.CreateInstance(typeof(ImmutableContainer<>).MakeGenericType(container.GetContItemType()), this);
					foreach (object item in container)
					{
						copy.AddWithId(item, (item as IModelItem)?.Id ?? copy.Count + 1);
					}
				}
			}
			else if (source != null)
			{
				// Like ImmutableContainer, only a storage whose containers can be read is taken.
				throw new InvalidOperationException();
			}
		}

		/// <summary>The storage that the items put into this one are bound to: this storage.</summary>
		public IContainerStorage StorageProvider => this;

		/// <summary>This storage, under the name that the store's other version gives the storage of its state (026's information tab reads it).</summary>
		public ContainerStorageImmutable ContainerStorage => this;

		/// <summary>The project's data: the item of the project data container with the lowest id, or null where there is none.</summary>
		public CI.ProjectData.IProjectData ProjectData
		{
			get
			{
				ImmutableDictionary<int, CI.ProjectData.IProjectData> projectData = GetImmutableDict<CI.ProjectData.IProjectData>();
				return projectData == null || projectData.Count == 0 ? null : projectData[projectData.Keys.Min()];
			}
		}

		/// <summary>The project's data (<see cref="ProjectData"/>), under the name 051's information tab reads it by.</summary>
		public CI.ProjectData.IProjectData ToProjectData() => ProjectData;

		/// <summary>The storage itself where it is immutable already, else a snapshot of it.</summary>
		public static ContainerStorageImmutable Create(IContainerStorage storage)
		{
			return storage as ContainerStorageImmutable ?? new ContainerStorageImmutable(storage);
		}

		/// <summary>A new storage that shares every dictionary with this one.</summary>
		public ContainerStorageImmutable ShallowCopy()
		{
			return new ContainerStorageImmutable(this);
		}

		public ImmutableDictionary<int, IConnectionPoint> ConnectionPoints => GetImmutableDict<IConnectionPoint>();

		public ImmutableDictionary<int, ISubStructure> SubStructures => GetImmutableDict<ISubStructure>();

		public ImmutableDictionary<int, IMember1D> Members1D => GetImmutableDict<IMember1D>();

		public ImmutableDictionary<int, IDesignMember> DesignMembers => GetImmutableDict<IDesignMember>();

		public ImmutableDictionary<int, IDesignMemberInSubStructure> DesignMembersInSubStructure => GetImmutableDict<IDesignMemberInSubStructure>();

		public ImmutableDictionary<int, ICrossSection> CrossSections
		{
			get => GetImmutableDict<ICrossSection>();
			set => SetDictionary(value);
		}

		public ImmutableDictionary<int, IMaterial> Materials
		{
			get => GetImmutableDict<IMaterial>();
			set => SetDictionary(value);
		}

		public ImmutableDictionary<int, IElement1D> Elements1D => GetImmutableDict<IElement1D>();

		public ImmutableDictionary<int, ILoadCase> LoadCases => GetImmutableDict<ILoadCase>();

		public ImmutableDictionary<int, ICombiInput> CombiInputs => GetImmutableDict<ICombiInput>();

		public ImmutableDictionary<int, IResultClass> ResultClasses => GetImmutableDict<IResultClass>();

		public ImmutableDictionary<int, IBoltAssembly> BoltAssemblies
		{
			get => GetImmutableDict<IBoltAssembly>();
			set => SetDictionary(value);
		}

		/// <summary>A copy whose materials are the given ones, by their ids; this storage stays as it is.</summary>
		public ContainerStorageImmutable SetMaterials(IEnumerable<IMaterial> materials)
		{
			var copy = ShallowCopy();
			copy.Materials = materials.ToImmutableDictionary(material => material.Id);
			return copy;
		}

		/// <summary>
		/// The ids of the containers whose items this storage holds in another dictionary than the
		/// other storage: the types changed or added since the two parted.
		/// </summary>
		public IEnumerable<Guid> GetChangedContainers(ContainerStorageImmutable other)
		{
			return dictionaries.Where(pair => other?.GetDictionary(pair.Key) != pair.Value).Select(pair => pair.Key).ToList();
		}

		/// <summary>The containers that differ from the other storage's, as a list (051's ProjectService).</summary>
		public List<Guid> GetChangedKeys(ContainerStorageImmutable other) => GetChangedContainers(other).ToList();

		/// <summary>The container whose dictionary is stored under the id, or null where there is none.</summary>
		public IContainer GetContainer(Guid containerId)
		{
			IDictionary dictionary = GetDictionary(containerId);
			return dictionary == null ? null : GetContainer(dictionary.GetType().GetGenericArguments()[1]);
		}

		public ImmutableDictionary<int, T> GetImmutableDict<T>()
		{
			return GetImmutableDict<T>(CI.DataModel.ContainerStorage.GetContainerId(typeof(T)));
		}

		public ImmutableDictionary<int, T> GetImmutableDict<T>(Guid containerId)
		{
			return GetDictionary(containerId) as ImmutableDictionary<int, T>;
		}

		/// <summary>The dictionary stored under the container id, or null.</summary>
		public IDictionary GetDictionary(Guid containerId)
		{
			return dictionaries.TryGetValue(containerId, out IDictionary dictionary) ? dictionary : null;
		}

		/// <summary>Puts the type's new dictionary in place of the one that this storage held.</summary>
		public void SetDictionary<T>(ImmutableDictionary<int, T> dictionary)
		{
			dictionaries = dictionaries.SetItem(CI.DataModel.ContainerStorage.GetContainerId(typeof(T)), dictionary);
		}

		public IContainer<T> GetContainer<T>()
			where T : class
		{
			return new ImmutableContainer<T>(this);
		}

		public IContainer GetContainer(Type type)
		{
			return (IContainer)Activator.CreateInstance(typeof(ImmutableContainer<>).MakeGenericType(type), this);
		}

		/// <summary>Gives the type's container where the storage holds a dictionary for it.</summary>
		public bool TryGetContainer<T>(out IContainer<T> container)
			where T : class
		{
			container = IsContainer<T>() ? GetContainer<T>() : null;
			return container != null;
		}

		public bool IsContainer<T>()
			where T : class
		{
			return dictionaries.ContainsKey(CI.DataModel.ContainerStorage.GetContainerId(typeof(T)));
		}

		// Every change makes a new dictionary, so there is nothing to lock, roll back or store.
		public void BeginTransaction(TransactionType transactionType = TransactionType.ReadWrite)
		{
		}

		public void EndTransaction()
		{
		}

		public void Commit()
		{
		}

		/// <summary>Writes the items of every dictionary, by item type, into the stream, as ContainerStorage does.</summary>
		public void CopyTo(Stream stream)
		{
			var image = dictionaries.Values.ToDictionary(d => d.GetType().GetGenericArguments()[1].AssemblyQualifiedName, d => d.Values.Cast<object>().ToArray());
			new BinaryFormatter().Serialize(stream, image);
		}

		public ImmutableDictionary<int, IConnectedMember> ConnectedMembers => GetImmutableDict<IConnectedMember>();

		/// <summary>The containers of the types whose dictionaries this storage holds.</summary>
		public IEnumerator<IContainer> GetEnumerator()
		{
			return dictionaries.Keys.ToList().Select(GetContainer).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>A copy to set containers of (051's ContainerStorageService): this storage stays as it is.</summary>
		public ContainerStorageImmutable ToImmutable() => ShallowCopy();
	}
}

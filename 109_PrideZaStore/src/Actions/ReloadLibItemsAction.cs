/*
 * Builds a new ContainerStorageImmutable from the current storage and replaces its materials,
 * cross-sections and bolt assemblies with those held by the library repository. The rest of the
 * current storage is carried over as that constructor provides. The action itself only keeps the
 * repository it was given.
 */
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;
using Redux;
using System.Collections.Immutable;

namespace PrideZa.Store.Actions
{
	public class ReloadLibItemsAction : IAction
	{
		public ReloadLibItemsAction(ILibEntityRepository libEntityRepository)
		{
			LibEntityRepository = libEntityRepository;
		}

		public ILibEntityRepository LibEntityRepository { get; }

		public override string ToString()
		{
			return string.Empty;
		}

		public ContainerStorageImmutable ReloadLibraryItems(IContainerStorage currentStorage)
		{
			ContainerStorageImmutable newStorage = new ContainerStorageImmutable(currentStorage);

			var materialsContainer = (LibEntityRepository as IContainerStorage).GetContainer<IMaterial>();
			var materials = ImmutableDictionary.CreateBuilder<int, IMaterial>();
			materials.AddRange(materialsContainer.GetElements());
			// The whole dictionary is assigned, so a material of the current storage that the
			// repository lacks is not kept. The same holds for cross-sections and bolt assemblies
			// below.
			newStorage.Materials = materials.ToImmutable();

			var crossSectionContainer = (LibEntityRepository as IContainerStorage).GetContainer<ICrossSection>();
			var crossSections = ImmutableDictionary.CreateBuilder<int, ICrossSection>();
			crossSections.AddRange(crossSectionContainer.GetElements());
			newStorage.CrossSections = crossSections.ToImmutable();

			var boltAssembliesContainer = (LibEntityRepository as IContainerStorage).GetContainer<IBoltAssembly>();
			var boltAssemblies = ImmutableDictionary.CreateBuilder<int, IBoltAssembly>();
			boltAssemblies.AddRange(boltAssembliesContainer.GetElements());
			newStorage.BoltAssemblies = boltAssemblies.ToImmutable();

			return newStorage;
		}
	}
}

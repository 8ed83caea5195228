/*
 * Builds edited copies of the structural model storage. Each delete or configure operation works
 * on a Clone of the given storage and returns it, while the bulk deletes return the input itself
 * when the relevant container is missing. Removing or unconfiguring connection points also asks
 * the connection module, found through the module service, to drop its item, and any failure there
 * is ignored. Deleting a single substructure likewise notifies the member module.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.IdeaProject;
using PrideZa.AppAutomation;
using PrideZa.Store;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using System.Linq;

namespace PrideZa.Services
{
	public class StructuralModelService : IStructuralModelService
	{
		private readonly PrideZa.AppAutomation.IModuleService moduleService;

		public StructuralModelService(PrideZa.AppAutomation.IModuleService moduleService)
		{
			this.moduleService = moduleService;
		}

		public ContainerStorageImmutable DeleteAllConnections(ContainerStorageImmutable currentStorage, ProjectLocationInfo location)
		{
			if (!currentStorage.IsContainer<IConnectionPoint>())
			{
				return currentStorage;
			}
			ContainerStorageImmutable newStorage = currentStorage.Clone();
			IContainer<IConnectionPoint> connectionPoints = newStorage.GetContainer<IConnectionPoint>();
			IContainer<ISubStructure> substructuresContainer = newStorage.GetContainer<ISubStructure>();
			// Free connections are those whose Id appears in no substructure geometry's
			// ConnectionPoints. With connections A and B and a substructure listing B, only A is
			// removed. ToArray fixes the list before the loop removes items from the same
			// container.
			IConnectionPoint[] freeConnections = connectionPoints
				.Where(cp => !substructuresContainer.Any(substructure => substructure.Geometry.ConnectionPoints.Any(subCp => subCp.Id == cp.Id)))
				.ToArray();
			foreach (IConnectionPoint connectionPoint in freeConnections)
			{
				RemoveConnectionModuleItem(connectionPoint, location);
				connectionPoints.Remove(connectionPoint.Id);
			}
			return newStorage;
		}

		public ContainerStorageImmutable DeleteAllSubStructures(ContainerStorageImmutable currentStorage)
		{
			if (currentStorage.IsContainer<ISubStructure>())
			{
				ContainerStorageImmutable newStorage = currentStorage.Clone();
				IContainer<ISubStructure> substructures = newStorage.GetContainer<ISubStructure>();
				IContainer<ISubStructureGeometry> geometries = newStorage.GetContainer<ISubStructureGeometry>();
				IContainer<ISubStructureLoading> loadings = newStorage.GetContainer<ISubStructureLoading>();
				IContainer<IDesignMemberInSubStructure> designMembers = newStorage.GetContainer<IDesignMemberInSubStructure>();
				// Only the substructure, geometry, loading and design member containers are
				// emptied. Connection points stay, and no module is notified.
				substructures.Clear();
				geometries.Clear();
				loadings.Clear();
				designMembers.Clear();
				return newStorage;
			}
			return currentStorage;
		}

		public ContainerStorageImmutable DeleteConnection(ContainerStorageImmutable currentStorage, IConnectionPoint cp, ProjectLocationInfo location)
		{
			ContainerStorageImmutable newStorage = currentStorage.Clone();
			// Unlike DeleteAllConnections, this removes the connection point even when a
			// substructure still refers to it.
			RemoveConnectionModuleItem(cp, location);
			newStorage.GetContainer<IConnectionPoint>().Remove(cp.Id);
			return newStorage;
		}

		private void RemoveConnectionModuleItem(IConnectionPoint connectionPoint, ProjectLocationInfo location)
		{
			// Any exception from looking up the module is swallowed, including the one raised when
			// the cast gives null, and so is any exception from RemoveItem. The storage edit goes
			// ahead regardless.
			try
			{
				IConnectionModule connectionModule = moduleService.GetModule(EncryptedStrings.Get(4152)) as IConnectionModule;
				connectionModule.RemoveItem(connectionPoint);
			}
			catch
			{
			}
		}

		public ContainerStorageImmutable DeleteSubStructure(ContainerStorageImmutable currentStorage, ISubStructure substructure)
		{
			ContainerStorageImmutable newStorage = currentStorage.Clone();
			IContainer<ISubStructure> substructures = newStorage.GetContainer<ISubStructure>();
			IContainer<ISubStructureGeometry> geometries = newStorage.GetContainer<ISubStructureGeometry>();
			IContainer<ISubStructureLoading> loadings = newStorage.GetContainer<ISubStructureLoading>();
			IContainer<IDesignMemberInSubStructure> designMembers = newStorage.GetContainer<IDesignMemberInSubStructure>();
			substructures.Remove(substructure.Id);
			// The geometry is removed by its IModelItem Id. Design members listed in either
			// Members or SupportingMembers are removed with it, and null entries are skipped.
			geometries.Remove(((IModelItem)substructure.Geometry).Id);
			loadings.Remove(substructure.Loading.Id);
			foreach (IDesignMemberInSubStructure member in substructure.Geometry.Members.Concat(substructure.Geometry.SupportingMembers))
			{
				if (member != null)
				{
					designMembers.Remove(member.Id);
				}
			}
			IMemberModule memberModule = moduleService.GetModule(EncryptedStrings.Get(8203)) as IMemberModule;
			// This member module call is not inside a try block, so an exception here reaches the
			// caller and the new storage is not returned.
			memberModule.RemoveItem(substructure);
			return newStorage;
		}

		public ContainerStorageImmutable SetIsConfigured(ContainerStorageImmutable currentStorage, IModelItem item, bool isConfigured, ProjectLocationInfo location)
		{
			ContainerStorageImmutable newStorage = currentStorage.Clone();
			// The flag is set on a shallow copy, which then replaces the stored item by Id in the
			// cloned storage. Item types other than connection points and substructures leave the
			// clone as it was.
			IModelItem itemCopy = ModelItemHelper.CreateShallowCopy2<IModelItem>(item);
			if (itemCopy is IConnectionPoint connectionPoint)
			{
				connectionPoint.IsConfigured = isConfigured;
				newStorage.GetContainer<IConnectionPoint>().Replace(connectionPoint, connectionPoint.Id);
				if (!isConfigured)
				{
					// Unconfiguring a connection point also drops the connection module's item,
					// which deletes its working folders if the item was cached.
					RemoveConnectionModuleItem(connectionPoint, location);
				}
			}
			else if (itemCopy is ISubStructure substructure)
			{
				substructure.IsConfigured = isConfigured;
				newStorage.GetContainer<ISubStructure>().Replace(substructure, substructure.Id);
			}
			return newStorage;
		}
	}
}

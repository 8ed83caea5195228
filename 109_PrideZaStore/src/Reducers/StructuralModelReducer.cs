/*
 * Builds the structural model for each action. Create and open actions supply a finished model,
 * while storage actions and library reloads wrap the resulting storage in an in-memory model.
 * Editing a connection point builds a new storage from the current one and puts the edited point
 * in under its own id.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using Redux;

namespace PrideZa.Store.Reducers
{
	internal static class StructuralModelReducer
	{
		public static IStructuralModel Invoke(IStructuralModel structuralModel, IAction action)
		{
			ContainerStorageImmutable newStorage;

			switch (action)
			{
				case CreateProjectAction a:
					return a.StructuralModel;
				case OpenProjectAction a:
					return a.StructuralModel;
				case SetStorageAction a:
					newStorage = a.Storage;
					break;
				case BimAction a:
					newStorage = a.Storage;
					break;
				case ReloadLibItemsAction a:
					newStorage = a.ReloadLibraryItems(structuralModel.ContainerStorage);
					break;
				case EditConnectionPointAction a:
					var Id = a.ConnectionPoint.Id;
					newStorage = new ContainerStorageImmutable(structuralModel.ContainerStorage);
					var cont = newStorage.GetContainer<IConnectionPoint>();
					// In both cases the point ends up stored under its own id; an existing entry
					// with that id is removed first.
					if (cont.GetElements().ContainsKey(a.ConnectionPoint.Id))
					{
						cont.Remove(Id);
						cont.AddWithId(a.ConnectionPoint, Id);
					}
					else
					{
						cont.AddWithId(a.ConnectionPoint, Id);
					}
					break;
				default:
					return structuralModel;
			}

			// Every branch that breaks out of the switch reaches here, so those actions always
			// produce a new model object.
			return new StructuralModelInMemory(newStorage);
		}
	}
}

using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Presentation;
using System.Collections.Generic;
using System;
using System.Linq;
using SyneLin.WsLibCssService;

namespace PrideZa.Store.States
{
    using CI.Common.CheckMember;

	public static class StateHelper
	{
		/// <summary>
		/// Default startup application state
		/// </summary>
		/// <returns></returns>
		public static State CreateInitialState()
		{
			// Only the not-persistent part is filled in; the persistent part, project and storage
			// stay null.
			return new State
			{
				AppStateNotPersistent = new AppStateNotPersistent
				{
					DrawingSetup = new DrawingSetup(),
					ResultsDrawingSetup = new ResultsDrawingSetup(),
                    ProjectSettingsCBT = new ProjectSettingsCBT(),
                    AppViewProfile = (MaterialType)2
                }
			};
		}

		/// <summary>
		/// Gets all data for presentation logic
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public static IPresentationData GetPresentationData(this State state)
		{
			var data = new PresentationData
			{
				Project = state.Project,
				DrawingSetup = state.AppStateNotPersistent.DrawingSetup,
				ResultsDrawingSetup = state.AppStateNotPersistent.ResultsDrawingSetup,
				StructuralModel = state.StructuralModel,
                SelectedItems = new List<SelectedItem>(state.SelectedItems)
			};

			return data;
		}

		/// <summary>
		/// Gets the model item of the active storage which corresponds to the selected item
		/// </summary>
		/// <param name="state"></param>
		/// <param name="selectedItem"></param>
		/// <returns></returns>
		public static object GetModelItem(this State state, SelectedItem selectedItem)
		{
			return GetModelItem(state.Storage, selectedItem);
		}

		/// <summary>
		/// Gets the model items of the storage which correspond to the selected items
		/// </summary>
		/// <param name="storage"></param>
		/// <param name="selectedItems"></param>
		/// <returns></returns>
		public static IEnumerable<IModelItem> GetModelItems(this IContainerStorage storage, IEnumerable<SelectedItem> selectedItems)
		{
			return selectedItems.Select(i => GetModelItem(storage, i));
		}

		/// <summary>
		/// Gets the model item of the storage which corresponds to the selected item
		/// </summary>
		/// <param name="storage"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public static IModelItem GetModelItem(this IContainerStorage storage, SelectedItem item)
		{
			// The None sentinel maps to no model item.
			if (item.Type == typeof(SelectedItem))
				return null;

			Type containerType;
			// Order matters: the first matching interface picks the container, so a type
			// implementing several resolves to the earliest one.
			if (typeof(IConnectionPoint).IsAssignableFrom(item.Type))
				containerType = typeof(IConnectionPoint);
			else if (typeof(ISubStructure).IsAssignableFrom(item.Type))
				containerType = typeof(ISubStructure);
			else if (typeof(CI.Geometry3D.IPoint3D).IsAssignableFrom(item.Type))
				containerType = typeof(CI.Geometry3D.IPoint3D);
			else if (typeof(IMember1D).IsAssignableFrom(item.Type))
				containerType = typeof(IMember1D);
			else if (typeof(IDesignMember).IsAssignableFrom(item.Type))
				containerType = typeof(IDesignMember);
			else if (typeof(IStructurePointSupportNode).IsAssignableFrom(item.Type))
				containerType = typeof(IStructurePointSupportNode);
			else
				throw new NotImplementedException();

			// A missing id gives null, as does an item that is not an IModelItem.
			storage.GetContainer(containerType, false).TryGetValue(item.Id, out object modelItem);
			return modelItem as IModelItem;
		}
	}
}

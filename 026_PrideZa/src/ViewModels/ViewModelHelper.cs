/*
 * Static helpers: one maps project items to selection records, and the other checks whether each
 * connection point of a substructure loads as a connection that has user modifications.
 */
using GALVENO;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using ConModeler.Data;
using SyneLin;
using SyneLin.IdeaProject;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using PrideZa.Store.States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PrideZa.ViewModels
{
	internal static class ViewModelHelper
	{
		public static IEnumerable<SelectedItem> GetSelectedItems(IEnumerable<ProjectItem> items)
		{
			// Lazy projection; the type string is the full type name from GetType().ToString().
			return from pi in items
				select new SelectedItem(pi.GetType().ToString(), pi.Guid, pi.Name);
		}

		public static bool InitSubStructureItem(IModuleService moduleService, IIdeaProject project, ISubStructure subStructure)
		{
			bool result = false;
			if (subStructure.GetGeometry()?.GetConnectionPoints() != null)
			{
				// All returns true for an empty point list, so a geometry with no points gives
				// true. A point whose item does not load as ProjItemConnectionData, or whose count
				// is null or zero, gives false and ends the check. The ?? false covers GetGeometry
				// returning null on this second call.
				result = subStructure.GetGeometry()?.GetConnectionPoints().All(delegate(IConnectionPoint cp)
				{
					ProjItemConnectionData projItemConnectionData = moduleService.LoadCheckedItem(project, cp, false) as ProjItemConnectionData;
					if (projItemConnectionData == null)
					{
						return false;
					}
					ConnData connModelData = projItemConnectionData.ModelData.ConnModelData;
					int? userModifiedCount = connModelData?.GetUserModifiedCountNoLocked();
					int num = 0;
					// A null count compares as false under the lifted comparison.
					return userModifiedCount > num;
				}) ?? false;
			}
			return result;
		}
	}
}

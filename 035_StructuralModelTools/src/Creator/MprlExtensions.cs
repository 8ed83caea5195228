using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel;
using SyneLin.MprlModel;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// The library's and the model's members as the open model conversion names them.
	/// </summary>
	public static class MprlExtensions
	{
		extension(IStructuralModel structuralModel)
		{
			/// <summary>The storage that holds the model's cross-sections: the model's storage.</summary>
			public IContainerStorage CrossSectionStorage => structuralModel.Storage;

			/// <summary>The storage that holds the model's design sections: the model's storage.</summary>
			public IContainerStorage DesignCrossSectionStorage => structuralModel.Storage;
		}

		/// <summary>
		/// The cross-section with the given profile GUID in the storage's section tables, the tables of
		/// the excluded groups left out; null where none (or where no storage is open).
		/// </summary>
		public static IMprlElementHeader GetCss(this IStorage storage, string name, Guid profileGuid, string[] excludedGroups)
		{
			return FindCss(storage, CssFilter(), excludedGroups, h => h.UniqueElementId == profileGuid);
		}

		/// <summary>
		/// The cross-section of the given name in the tables that the filter lets through, the tables
		/// of the excluded groups left out (names compared as the storage's search compares them); null where
		/// none (or where no storage is open).
		/// </summary>
		public static IMprlElementHeader GetCss(this IStorage storage, IMprlFilter filter, string name, string[] excludedGroups)
		{
			return FindCss(storage, filter, excludedGroups, h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The name under which the model keeps a catalogue section: its name in the library.
		/// </summary>
		public static string GetIdeaCssOrName(this IMprlElementHeader header)
		{
			return header?.Name;
		}

		private static MprlFilter CssFilter()
		{
			MprlFilter filter = new MprlFilter();
			filter.SetOneTableTypes(TableContainerType.Css);
			return filter;
		}

		private static IMprlElementHeader FindCss(IStorage storage, IMprlFilter filter, string[] excludedGroups, Func<IMprlElementHeader, bool> match)
		{
			if (storage == null)
			{
				return null;
			}

			IEnumerable<DatabaseTableDescription> tables = storage.GetDatabaseTree(filter) ?? new List<DatabaseTableDescription>();
			foreach (DatabaseTableDescription table in tables)
			{
				if (excludedGroups != null && excludedGroups.Contains(table.GroupName))
				{
					continue;
				}

				IMprlElementHeader found = storage.GetTable(table.TableUniqueID)?.FirstOrDefault(match);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}
	}
}

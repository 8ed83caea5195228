using System;
using System.Linq;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
	/// <summary>
	/// Reads and writes the elements of a file storage.
	/// </summary>
	public static class QueryTools
	{
		/// <summary>
		/// Puts the element and its header into the table the header names; an element of the same
		/// id that the table holds already is replaced.
		/// </summary>
		public static void AddMprlElementData(MprlDatabase database, MprlElementData element, IMprlElementHeader header)
		{
			MprlTable table = database.Tables.FirstOrDefault(t => t.UniqueId == header.DatabaseTableUniqueId);
			if (table == null)
			{
				throw new ArgumentException($"The storage has no table {header.DatabaseTableUniqueId}.", nameof(header));
			}

			table.Headers.RemoveAll(h => h.UniqueElementId == header.UniqueElementId);
			table.Elements.RemoveAll(e => e.UniqueElementId == element.UniqueElementId);
			table.Headers.Add(new MprlElementHeader
			{
				Name = header.Name,
				UniqueElementId = header.UniqueElementId,
				DatabaseTableUniqueId = header.DatabaseTableUniqueId,
				ElementTableType = header.ElementTableType,
			});
			table.Elements.Add(element);
		}

		/// <summary>Gets the element of the header, or null when the database has none.</summary>
		public static MprlElementData GetMprlElementData(MprlDatabase database, IMprlElementHeader header)
		{
			return database.Tables.Where(t => t.UniqueId == header.DatabaseTableUniqueId)
				.SelectMany(t => t.Elements)
				.FirstOrDefault(e => e.UniqueElementId == header.UniqueElementId);
		}
	}
}

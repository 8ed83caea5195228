using System;
using System.Linq;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
	/// <summary>
	/// Makes the tables of a file storage.
	/// </summary>
	public static class MprlDBFactory
	{
		/// <summary>
		/// Gets the id of the table for elements of a kind: the table of the given id, else the
		/// table of that kind, group and name, else a new table (with the given id, or a new one
		/// when it is empty) added to the database.
		/// </summary>
		public static Guid CreateElementHeaderTable(MprlDatabase database, TableContainerType containerType, string tableGroupName, string tableName, Guid tableUniqueID)
		{
			MprlTable table = (tableUniqueID != Guid.Empty ? database.Tables.FirstOrDefault(t => t.UniqueId == tableUniqueID) : null)
				?? database.Tables.FirstOrDefault(t => t.ContainerType == containerType && t.GroupName == tableGroupName && t.Name == tableName);
			if (table == null)
			{
				table = new MprlTable
				{
					UniqueId = tableUniqueID != Guid.Empty ? tableUniqueID : Guid.NewGuid(),
					ContainerType = containerType,
					GroupName = tableGroupName,
					Name = tableName,
				};
				database.Tables.Add(table);
			}

			return table.UniqueId;
		}
	}
}

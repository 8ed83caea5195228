using System;
using System.Collections.Generic;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel
{
	/// <summary>
	/// A storage of MPRL tables and their elements, kept in one file.
	/// </summary>
	public interface IStorage
	{
		/// <summary>Gets or sets the file the storage is kept in.</summary>
		string Path { get; set; }

		/// <summary>Gets or sets the tables by which an element is found under its other names.</summary>
		IMprlConversionTablesIndex ConversionTables { get; set; }

		/// <summary>Gets the technology the storage is kept in.</summary>
		StorageType StorageType { get; }

		/// <summary>Gets the headers of the elements of the table, in their order; empty when the storage has no such table.</summary>
		IList<IMprlElementHeader> GetTable(Guid tableUniqueId);

		/// <summary>Gets the element of the header, or null when the storage has none.</summary>
		IMprlElement GetElement(IMprlElementHeader header);

		/// <summary>
		/// Gets the header of the element named name (in any case) in the tables the filter lets through, only in the
		/// tables of the groups given (all when null); null when there is none.
		/// </summary>
		IMprlElementHeader SearchElement(IMprlFilter filter, string name, string[] groups = null);

		/// <summary>Gets the tables that the filter lets through (their ids and names), in their order.</summary>
		IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter);

		/// <summary>Closes the storage; it is opened again by loading it.</summary>
		void Close();
	}
}

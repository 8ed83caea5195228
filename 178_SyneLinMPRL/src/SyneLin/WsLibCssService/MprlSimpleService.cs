using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using CI.Common;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The program's one MPRL data storage: opened at the start (InitializeDataStorage), read by
	/// table and element, released at the end.
	/// </summary>
	public static class MprlSimpleService
	{
		/// <summary>The open storage; null before InitializeDataStorage and after ReleaseDataStorage.</summary>
		public static IStorage MprlStorage { get; private set; }

		/// <summary>Opens the storage of the type (from the file, or the type's default file when null).</summary>
		public static void InitializeDataStorage(StorageType storageType, string dbFileName = null)
		{
			MprlStorage = StorageManager.Instance.GetStorageByType(storageType, dbFileName);
		}

		/// <summary>Closes the open storages, so that the next InitializeDataStorage opens them again.</summary>
		public static void ReleaseDataStorage()
		{
			StorageManager.Instance.CloseAll();
			MprlStorage = null;
		}

		/// <summary>The headers of the table's elements.</summary>
		public static IList<IMprlElementHeader> GetMprlElements(Guid tableId)
		{
			return MprlStorage?.GetTable(tableId);
		}

		/// <summary>
		/// The tables of the fastener kind named (a <see cref="FastenerType"/>, "BoltAssembly"), each
		/// with its design code; none before the storage is opened.
		/// </summary>
		public static MprlTableList GetFastenerTables(string fastenerType)
		{
			MprlTableList list = new MprlTableList();
			MprlFilter filter = new MprlFilter { FastenerTypeFilter = (FastenerType)Enum.Parse(typeof(FastenerType), fastenerType) };
			if (MprlStorage == null)
			{
				return list;
			}

			foreach (DatabaseTableDescription table in MprlStorage.GetDatabaseTree(filter))
			{
				list.Tables.Add(new MprlCodeTableInfo { Id = table.TableUniqueID, Name = table.TableName, CountryCode = table.CountryCode.GetCodeType() });
			}

			return list;
		}

		/// <summary>The element of the table with the unique id, or null when the table has none.</summary>
		public static IMprlElement GetMprlElement(Guid tableId, Guid uniqueElementId)
		{
			var header = GetMprlElements(tableId)?.FirstOrDefault(h => h.UniqueElementId == uniqueElementId);
			return header == null ? null : MprlStorage.GetElement(header);
		}
	}
}

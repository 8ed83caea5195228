using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlManager
{
	/// <summary>
	/// The library manager: keeps the MPRL elements of each table and finds them by name, table
	/// and header. An empty table id searches every table.
	/// </summary>
	public class MprlManager : IMprlManager
	{
		private readonly Dictionary<Guid, List<KeyValuePair<IMprlElementHeader, IMprlElement>>> tables =
			new Dictionary<Guid, List<KeyValuePair<IMprlElementHeader, IMprlElement>>>();

		public MprlManager()
			: this(StorageType.PERST)
		{
		}

		public MprlManager(StorageType storageType)
		{
			TypeOfMprlStorage = storageType;
		}

		private static readonly object instanceLock = new object();
		private static MprlManager instance;

		/// <summary>The library shared by the application's parts, made on first use.</summary>
		public static MprlManager GetInstance()
		{
			lock (instanceLock)
			{
				if (instance == null)
				{
					instance = new MprlManager();
				}

				return instance;
			}
		}

		public StorageType TypeOfMprlStorage { get; set; }

		/// <summary>The library's opened storage; null until one is opened.</summary>
		public IStorage Storage { get; set; }

		public IMprlElementHeader GetMprlElementHeader(string name, Guid tableId, IMprlFilter filter)
		{
			return Find(name, tableId)?.Key;
		}

		public IMprlElement GetMprlElement(IMprlElementHeader header)
		{
			if (header == null)
			{
				return null;
			}
			return Search(header.DatabaseTableUniqueId)
				.FirstOrDefault(e => e.Key.UniqueElementId == header.UniqueElementId && e.Key.Name == header.Name).Value;
		}

		public IMprlElement GetMprlElement(string name, Guid tableId, IMprlFilter filter)
		{
			return Find(name, tableId)?.Value;
		}

		public IList<IMprlElementHeader> GetMprlElementsFromTable(Guid tableId)
		{
			return tables.TryGetValue(tableId, out var table) ? table.Select(e => e.Key).ToList() : new List<IMprlElementHeader>();
		}

		private KeyValuePair<IMprlElementHeader, IMprlElement>? Find(string name, Guid tableId)
		{
			foreach (var e in Search(tableId))
			{
				if (string.Equals(e.Key.Name, name, StringComparison.Ordinal))
				{
					return e;
				}
			}
			return null;
		}

		private IEnumerable<KeyValuePair<IMprlElementHeader, IMprlElement>> Search(Guid tableId)
		{
			if (tableId == Guid.Empty)
			{
				return tables.Values.SelectMany(t => t);
			}
			return tables.TryGetValue(tableId, out var table) ? table : Enumerable.Empty<KeyValuePair<IMprlElementHeader, IMprlElement>>();
		}
	}
}

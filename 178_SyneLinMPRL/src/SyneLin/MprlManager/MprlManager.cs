using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlManager
{
	/// <summary>
	/// The library manager: finds the MPRL elements of its opened storage by name, table and
	/// header. An empty table id searches every table. Its storage is the storage manager's one of its
	/// type (the program's default type where none is given), unless one is set.
	/// </summary>
	public class MprlManager : IMprlManager
	{
		public MprlManager()
			: this(StorageManager.DefaultStorageType)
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

		private IStorage storage;

		/// <summary>
		/// The library's storage: the one set, else the storage of the library's type that the
		/// storage manager opens (and keeps) on first use.
		/// </summary>
		public IStorage Storage
		{
			get { return this.storage ?? (this.storage = StorageManager.Instance.GetStorageByType(TypeOfMprlStorage)); }
			set { this.storage = value; }
		}

		public IMprlElementHeader GetMprlElementHeader(string name, Guid tableId, IMprlFilter filter)
		{
			if (Storage == null)
			{
				return null;
			}

			if (tableId == Guid.Empty)
			{
				return Storage.SearchElement(filter ?? new MprlFilter(), name);
			}

			return Storage.GetTable(tableId).FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.Ordinal));
		}

		/// <summary>
		/// The element of the header; a plate of the plate tables is given as a steel plate of the
		/// thickness [m] its data keep, as the MPRL client (022's DalMprl) reads it.
		/// </summary>
		public IMprlElement GetMprlElement(IMprlElementHeader header)
		{
			IMprlElement element = header == null ? null : Storage?.GetElement(header);
			object thickness = (element as MprlElementData)?.Data.FirstOrDefault(p => p.Name == "Thickness")?.Value;
			if (thickness == null || !Storage.GetDatabaseTree(new MprlFilter { ContainerType = TableContainerType.Plate }).Any(t => t.TableUniqueID == header.DatabaseTableUniqueId))
			{
				return element;
			}

			return new SteelPlateThickness(element.Name, Convert.ToDouble(thickness, System.Globalization.CultureInfo.InvariantCulture)) { DatabaseTableUniqueId = header.DatabaseTableUniqueId };
		}

		public IMprlElement GetMprlElement(string name, Guid tableId, IMprlFilter filter)
		{
			return GetMprlElement(GetMprlElementHeader(name, tableId, filter));
		}

		public IList<IMprlElementHeader> GetMprlElementsFromTable(Guid tableId)
		{
			return Storage?.GetTable(tableId) ?? new List<IMprlElementHeader>();
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel.StorageManager
{
	/// <summary>
	/// A storage of MPRL tables kept in an XML file: it is read whole by Load and written whole by
	/// Save.
	/// </summary>
	public class XamlStorage : IStorage
	{
		/// <inheritdoc/>
		public string Path { get; set; }

		/// <inheritdoc/>
		public IMprlConversionTablesIndex ConversionTables { get; set; }

		/// <inheritdoc/>
		public StorageType StorageType => StorageType.XAML;

		/// <summary>Gets the tables of the storage; empty until the storage is loaded.</summary>
		public MprlDatabase StorageData { get; private set; } = new MprlDatabase();

		/// <summary>
		/// Reads the storage's file. A file that is not there yet gives an empty storage when
		/// suglimlKbase is set (it is made by the first Save), otherwise it is an error.
		/// </summary>
		public void Load(bool suglimlKbase)
		{
			if (!File.Exists(this.Path))
			{
				if (!suglimlKbase)
				{
					throw new FileNotFoundException("The MPRL storage file is missing.", this.Path);
				}

				this.StorageData = new MprlDatabase();
				return;
			}

			using (FileStream stream = File.OpenRead(this.Path))
			{
				this.StorageData = (MprlDatabase)new DataContractSerializer(typeof(MprlDatabase)).ReadObject(stream);
			}
		}

		/// <summary>Writes the tables into the storage's file, making its folder when there is none.</summary>
		public void Save()
		{
			string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(this.Path));
			Directory.CreateDirectory(folder);
			using (FileStream stream = File.Create(this.Path))
			{
				new DataContractSerializer(typeof(MprlDatabase)).WriteObject(stream, this.StorageData);
			}
		}

		/// <inheritdoc/>
		public IList<IMprlElementHeader> GetTable(Guid tableUniqueId)
		{
			return this.StorageData.Tables.Where(t => t.UniqueId == tableUniqueId)
				.SelectMany(t => t.Headers)
				.Cast<IMprlElementHeader>()
				.ToList();
		}

		/// <inheritdoc/>
		public IMprlElement GetElement(IMprlElementHeader header)
		{
			return QueryTools.GetMprlElementData(this.StorageData, header);
		}

		/// <inheritdoc/>
		public IMprlElementHeader SearchElement(IMprlFilter filter, string name, string[] groups = null)
		{
			HashSet<Guid> tables = new HashSet<Guid>(this.GetDatabaseTree(filter).Select(t => t.TableUniqueID));
			return this.StorageData.Tables
				.Where(t => tables.Contains(t.UniqueId) && (groups == null || groups.Contains(t.GroupName)))
				.SelectMany(t => t.Headers)
				.FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <inheritdoc/>
		public IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter)
		{
			MprlFilter mprlFilter = filter as MprlFilter ?? new MprlFilter();
			return this.StorageData.Tables
				.Where(t => mprlFilter.ContainerType == TableContainerType.Unknown || t.ContainerType == mprlFilter.ContainerType)
				.Where(t => mprlFilter.CountryCodeFilter == GALVENO.CountryCode.None || t.CountryCode == GALVENO.CountryCode.None || t.CountryCode == mprlFilter.CountryCodeFilter)
				.Where(t => mprlFilter.CrossSectionTypeFilter == CssType.All || t.CrossSectionType == CssType.All || t.CrossSectionType == mprlFilter.CrossSectionTypeFilter || (t.CrossSectionType >= CssType.IPE && (mprlFilter.CrossSectionTypeFilter & t.CrossSectionType) == t.CrossSectionType))
				.Where(t => mprlFilter.MaterialFilter == null || t.MaterialType == mprlFilter.MaterialFilter)
				.Where(t => mprlFilter.FastenerTypeFilter == null || t.FastenerType == mprlFilter.FastenerTypeFilter)
				.Where(t => mprlFilter.UnitSystemFilter == CI.Units.EUnitSystem.None || t.UnitSystem == CI.Units.EUnitSystem.None || t.UnitSystem == mprlFilter.UnitSystemFilter)
				.Select(t => new DatabaseTableDescription { TableUniqueID = t.UniqueId, TableName = t.Name, GroupName = t.GroupName, CountryCode = t.CountryCode })
				.ToList();
		}

		/// <inheritdoc/>
		public void Close()
		{
			this.StorageData = new MprlDatabase();
		}
	}
}

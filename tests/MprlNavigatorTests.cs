using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 022's MprlNavigator (which 101 calls to pick a material): the tables its client lists under
	/// the navigator's filter, and the material it makes of the table and element picked.
	/// </summary>
	public class MprlNavigatorTests
	{
		private static MprlTable Table(string name, MaterialType kind, params string[] items)
		{
			var table = new MprlTable { UniqueId = Guid.NewGuid(), Name = name, ContainerType = TableContainerType.Database, CountryCode = GALVENO.CountryCode.ECEN, MaterialType = kind };
			foreach (string item in items)
			{
				var header = new MprlElementHeader { Name = item, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table.UniqueId };
				table.Headers.Add(header);
				table.Elements.Add(new MprlElementData { Name = item, UniqueElementId = header.UniqueElementId, DatabaseTableUniqueId = table.UniqueId });
			}

			return table;
		}

		[Fact]
		public void AMaterialPickListsTheCodesTablesOfTheKindAndGivesThePickedElement()
		{
			var steels = Table("Steels", MaterialType.Steel, "S 235", "S 355");
			var concretes = Table("Concretes", MaterialType.Concrete, "C 30/37");
			// A table of the code that holds no material (sections) is no steel table.
			var sections = new MprlTable { UniqueId = Guid.NewGuid(), Name = "Sections", ContainerType = TableContainerType.CrossSection, CountryCode = GALVENO.CountryCode.ECEN };
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(new[] { concretes, sections, steels });
			try
			{
				// As MprlNavigator.MaterialTypeDialog lists and preselects the tables.
				var data = new MaterialMprlData { CountryCode = CodeType.ECEN, MaterialType = MaterialType.Steel, GUID = steels.UniqueId, Version = "S 235" };
				IDalMprl service = MprlService.DalMprl();
				string filter = DalMprlFilterName.StringOpt(data.CountryCode.ToString(), "CodeType", data.MaterialType.ToString());
				List<MprlTableInfo> listed = null;
				service.GetTableInfoListAsync(filter, tbl => listed = tbl);
				var list = new MaterialListTableVM(service, listed, filter);
				list.SelectTable(data.GUID, data.Version);

				TableVM picked = Assert.Single(list.Tables);
				Assert.Same(picked, list.SelectedTable);
				Assert.Equal(new[] { "S 235", "S 355" }, picked.Elements);
				Assert.Equal("S 235", picked.TableVersion);

				// The user picks the other steel; the navigator's result is made of it.
				picked.TableVersion = "S 355";
				byte[] record = null;
				service.GetTableFileAsync(picked.MprlId, picked.TableVersion, bytes => record = bytes);
				Assert.Equal(MaterialType.Steel, (MaterialType)Enum.Parse(typeof(MaterialType), picked.Filter, false));
				Assert.Equal(CodeType.ECEN, picked.CountryCode);
				Assert.Equal(steels.UniqueId, picked.MprlId);
				Assert.Contains("S 355", System.Text.Encoding.UTF8.GetString(record));
			}
			finally
			{
				storage.StorageData.Tables.Remove(steels);
				storage.StorageData.Tables.Remove(sections);
				storage.StorageData.Tables.Remove(concretes);
			}
		}

		// The navigator names the project's code by its library name: a pick for the Russian code
		// (SP) lists the Russian code's tables, not another country's.
		[Fact]
		public void ARussianCodesPickListsTheRussianTables()
		{
			var russian = Table("SP steels", MaterialType.Steel, "C255");
			russian.CountryCode = GALVENO.CountryCode.RUS;
			var spanish = Table("Spanish steels", MaterialType.Steel, "S 275");
			spanish.CountryCode = GALVENO.CountryCode.ESP;
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(new[] { russian, spanish });
			try
			{
				var data = new MaterialMprlData { CountryCode = CodeType.SP, MaterialType = MaterialType.Steel };
				List<MprlTableInfo> listed = null;
				MprlService.DalMprl().GetTableInfoListAsync(DalMprlFilterName.StringOpt(data.CountryCode.ToString(), "CodeType", data.MaterialType.ToString()), tbl => listed = tbl);
				Assert.Equal(russian.UniqueId, Assert.Single(listed).Id);
			}
			finally
			{
				storage.StorageData.Tables.Remove(russian);
				storage.StorageData.Tables.Remove(spanish);
			}
		}

		// A bolt pick (MprlNavigator.FastenerTypeDialog) lists the bolt tables, not the bolt grades:
		// Bolt also names the bolt grades' material kind.
		[Fact]
		public void ABoltPickListsTheBoltTables()
		{
			var bolts = Table("Bolts", MaterialType.Undefined, "M16", "M20");
			bolts.MaterialType = null;
			bolts.FastenerType = FastenerType.Bolt;
			var grades = Table("Bolt grades", MaterialType.BoltGrade, "8.8");
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(new[] { grades, bolts });
			try
			{
				var data = new FastenerMprlData { CountryCode = CodeType.ECEN, FastToolType = FastenerType.Bolt };
				List<MprlTableInfo> listed = null;
				MprlService.DalMprl().GetTableInfoListAsync(DalMprlFilterName.StringOpt(data.CountryCode.ToString(), "CodeType", data.FastToolType.ToString()), tbl => listed = tbl);
				Assert.Equal(bolts.UniqueId, Assert.Single(listed).Id);
			}
			finally
			{
				storage.StorageData.Tables.Remove(bolts);
				storage.StorageData.Tables.Remove(grades);
			}
		}
	}
}

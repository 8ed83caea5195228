using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners.Perst;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI.Services;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The cost settings' lists (097's CostDataProviderService) read from the MPRL library's tables.
	/// </summary>
	public class CostSettingsTests
	{
		private static MprlTable BoltTable(CI.Units.EUnitSystem units, params (string name, double diameter)[] bolts)
		{
			var table = new MprlTable
			{
				UniqueId = Guid.NewGuid(),
				Name = "Bolts " + units,
				ContainerType = TableContainerType.Screws,
				CountryCode = GALVENO.CountryCode.ECEN,
				MaterialType = MaterialType.Screw,
				FastenerType = FastenerType.Bolt,
				UnitSystem = units,
			};
			foreach (var (name, diameter) in bolts)
			{
				var bolt = new BoltAssembly { Name = name, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table.UniqueId, Diameter = diameter };
				table.Elements.Add(bolt);
				table.Headers.Add(new MprlElementHeader { Name = name, UniqueElementId = bolt.UniqueElementId, DatabaseTableUniqueId = table.UniqueId });
			}

			return table;
		}

		private static T WithTables<T>(MprlTable[] tables, Func<T> read)
		{
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(tables);
			try
			{
				return read();
			}
			finally
			{
				storage.StorageData.Tables.RemoveAll(t => tables.Contains(t));
			}
		}

		[Fact]
		public void BoltDiametersComeFromTheCodesMetricBoltTableByGrade()
		{
			var metric = BoltTable(CI.Units.EUnitSystem.Eurocodes, ("Grade 8.8 M16", 0.016), ("Grade 8.8 M20", 0.020), ("Grade 10.9 M20", 0.020));
			var imperial = BoltTable(CI.Units.EUnitSystem.Imperial, ("Grade A325 3/4", 0.01905));

			IDictionary<string, double> diameters = WithTables(new[] { imperial, metric }, () => new CostDataProviderService(CodeType.ECEN).GetBoltDiameters());

			Assert.Equal(new[] { "Grade 10.9=0.02", "Grade 8.8=0.016" }, diameters.Select(d => d.Key + "=" + d.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)).OrderBy(d => d, StringComparer.Ordinal));
		}
	}
}

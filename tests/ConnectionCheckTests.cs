using System;
using System.IO;
using ConModeler.ConnectionPlugIn.Service.Tools;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.WsLibCssService;
using Xunit;
using MprlBoltAssembly = SyneLin.MprlModel.Fasteners.Perst.BoltAssembly;

namespace Tests
{
	public class ConnectionCheckTests
	{
		// A project's bolt assembly is read from the library: its grade is the code's bolt grade
		// material, made by the fastener's code's material factory from the grade table it names.
		[Fact]
		public void BoltAssemblyOfTheLibraryGetsItsGradeFromTheCodesMaterialFactory()
		{
			string folder = Path.Combine(Path.GetTempPath(), "conn-mprl-" + Guid.NewGuid().ToString("N"));
			var storage = new XamlStorage { Path = Path.Combine(folder, "MprlData.xml") };
			var grades = Table(storage, TableContainerType.BoltGrade);
			var grade = new MprlElementData { Name = "A325", UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = grades.UniqueId };
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.MaterialType", Value = "BoltGrade", Type = "String" });
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.E", Value = 2.0e11, Type = "Double" });
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMatBoltGrade.Fu", Value = 830e6, Type = "Double" });
			Add(grades, grade);
			var bolt = new MprlBoltAssembly { Name = "M20 A325", CountryCode = GALVENO.CountryCode.American, BoltGradeTableID = grades.UniqueId, BoltGradeID = grade.UniqueElementId, Diameter = 0.02, BoreHole = 0.022 };
			Add(Table(storage, TableContainerType.BoltAssembly), bolt);
			storage.Save();
			try
			{
				MprlSimpleService.InitializeDataStorage(StorageType.XAML, storage.Path);

				BoltAssembly converted = bolt.ConvertBoltAssembly();

				Assert.Equal(("M20 A325", 0.02, 0.022), (converted.Name, converted.Diameter, converted.BoreHole));
				var boltGrade = Assert.IsType<MaterialBoltGrade>(converted.BoltGrade);
				Assert.Equal(("A325", 830e6, 2.0e11), (boltGrade.Name, boltGrade.Fu, boltGrade.E));
			}
			finally
			{
				MprlSimpleService.ReleaseDataStorage();
				Directory.Delete(folder, true);
			}
		}

		private static MprlTable Table(XamlStorage storage, TableContainerType kind)
		{
			var table = new MprlTable { UniqueId = Guid.NewGuid(), ContainerType = kind, CountryCode = GALVENO.CountryCode.American };
			storage.StorageData.Tables.Add(table);
			return table;
		}

		private static void Add(MprlTable table, MprlElementData element)
		{
			element.UniqueElementId = element.UniqueElementId == Guid.Empty ? Guid.NewGuid() : element.UniqueElementId;
			element.DatabaseTableUniqueId = table.UniqueId;
			table.Headers.Add(new MprlElementHeader { Name = element.Name, UniqueElementId = element.UniqueElementId, DatabaseTableUniqueId = table.UniqueId });
			table.Elements.Add(element);
		}
	}
}

using System;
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
			var grades = Table(TableContainerType.BoltGrade);
			var grade = new MprlElementData { Name = "A325" };
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.MaterialType", Value = "BoltGrade", Type = "String" });
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.E", Value = 2.0e11, Type = "Double" });
			grade.Data.Add(new PropertyDescriptor { Name = "IMprlMatBoltGrade.Fu", Value = 830e6, Type = "Double" });
			Add(grades, grade);
			var bolt = new MprlBoltAssembly { Name = "M20 A325", CountryCode = GALVENO.CountryCode.American, BoltGradeTableID = grades.UniqueId, BoltGradeID = grade.UniqueElementId, Diameter = 0.02, BoreHole = 0.022 };
			var bolts = Table(TableContainerType.BoltAssembly);
			Add(bolts, bolt);
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(new[] { grades, bolts });
			BoltAssembly converted;
			try
			{
				MprlSimpleService.InitializeDataStorage(StorageType.XAML);
				converted = bolt.ConvertBoltAssembly();
			}
			finally
			{
				storage.StorageData.Tables.Remove(grades);
				storage.StorageData.Tables.Remove(bolts);
			}

			Assert.Equal(("M20 A325", 0.02, 0.022), (converted.Name, converted.Diameter, converted.BoreHole));
			var boltGrade = Assert.IsType<MaterialBoltGrade>(converted.BoltGrade);
			Assert.Equal(("A325", 830e6, 2.0e11), (boltGrade.Name, boltGrade.Fu, boltGrade.E));
		}

		private static MprlTable Table(TableContainerType kind)
		{
			return new MprlTable { UniqueId = Guid.NewGuid(), ContainerType = kind, CountryCode = GALVENO.CountryCode.American };
		}

		private static void Add(MprlTable table, MprlElementData element)
		{
			element.UniqueElementId = Guid.NewGuid();
			element.DatabaseTableUniqueId = table.UniqueId;
			table.Headers.Add(new MprlElementHeader { Name = element.Name, UniqueElementId = element.UniqueElementId, DatabaseTableUniqueId = table.UniqueId });
			table.Elements.Add(element);
		}
	}
}

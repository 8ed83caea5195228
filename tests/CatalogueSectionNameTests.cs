using System;
using System.Linq;
using StructuralModelTools.Creator;
using SyneLin.MprlManager;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 035's ObjectsFactory.ConvertToIdeaCSSName: an imported section's name mapped to the library's
	/// section, by its profile GUID or by its name, leaving out the groups the conversion option excludes.
	/// </summary>
	public class CatalogueSectionNameTests : IDisposable
	{
		private static readonly Guid ProfileId = Guid.NewGuid();

		public CatalogueSectionNameTests()
		{
			XamlStorage storage = new XamlStorage();
			storage.StorageData.Tables.Add(Table(MprlCssHeader.CII_Standard_EN1993Types, "IPE 200", Guid.NewGuid()));
			storage.StorageData.Tables.Add(Table("Catalogue", "HEA 300", ProfileId));
			MprlManager.GetInstance().Storage = storage;
		}

		public void Dispose()
		{
			MprlManager.GetInstance().Storage = null;
		}

		private static MprlTable Table(string group, string section, Guid sectionId)
		{
			MprlTable table = new MprlTable { UniqueId = Guid.NewGuid(), ContainerType = TableContainerType.CrossSection, GroupName = group, Name = group };
			table.Headers.Add(new MprlElementHeader { Name = section, UniqueElementId = sectionId, DatabaseTableUniqueId = table.UniqueId, ElementTableType = TableContainerType.CrossSection });
			return table;
		}

		private static OpenModel Model(CrossSectionConversionTable method)
		{
			return new OpenModel { OriginSettings = new OriginSettings { CrossSectionConversionTable = method } };
		}

		[Fact]
		public void SectionIsFoundByItsProfileGuidWhateverItsImportedName()
		{
			CrossSectionParameter css = new CrossSectionParameter { Name = "HE300A" };
			css.Parameters.Add(new ParameterString { Name = CrossSectionParameter.ProfileGuid, Value = ProfileId.ToString() });

			Assert.Equal("HEA 300", ObjectsFactory.ConvertToIdeaCSSName(Model(CrossSectionConversionTable.None), css, "HE300A"));
		}

		[Fact]
		public void ExcludedGroupIsNotSearched()
		{
			CrossSectionParameter css = new CrossSectionParameter { Name = "IPE 200" };

			Assert.Equal("IPE 200", ObjectsFactory.ConvertToIdeaCSSName(Model(CrossSectionConversionTable.None), css, "IPE 200"));
			Assert.Null(ObjectsFactory.ConvertToIdeaCSSName(Model(CrossSectionConversionTable.StandardOnly), css, "IPE 200"));
			Assert.Null(ObjectsFactory.ConvertToIdeaCSSName(Model(CrossSectionConversionTable.StandardAndDirect), css, "IPE 200"));
		}

		[Fact]
		public void ManagerWithoutStorageReadsTheStorageOfTheProgramsType()
		{
			// A manager made with no storage, as the links make it, reads the storage that the storage
			// manager opens for the program's default type.
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			MprlTable table = Table("Catalogue", "HEB 300", Guid.NewGuid());
			storage.StorageData.Tables.Add(table);
			try
			{
				Assert.Equal("HEB 300", new MprlManager().GetMprlElementsFromTable(table.UniqueId).Single().Name);
			}
			finally
			{
				storage.StorageData.Tables.Remove(table);
			}
		}
	}
}

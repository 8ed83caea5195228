using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI.Services;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 178's MaterialType holds one value per kind; the names other versions give a kind are that
	/// kind, so what one part sets under one name another finds under its own.
	/// </summary>
	public class MaterialKindTests
	{
		private static MprlTable Table(string name, MaterialType kind, params string[] items)
		{
			var table = new MprlTable { UniqueId = Guid.NewGuid(), Name = name, ContainerType = TableContainerType.Database, CountryCode = GALVENO.CountryCode.ECEN, MaterialType = kind };
			foreach (string item in items)
			{
				table.Headers.Add(new MprlElementHeader { Name = item, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table.UniqueId });
			}

			return table;
		}

		[Fact]
		public void CostSettingsListTheBoltGradesTheLibraryKeepsAsBoltGrades()
		{
			// The library's bolt grade table has the kind that 178's bolt assembly gives its grade
			// (BoltGrade); 097's cost settings ask the library for Screw.
			var grades = Table("Bolt grades", MaterialType.BoltGrade, "8.8", "10.9");
			var steels = Table("Steels", MaterialType.Steel, "S 355");
			StorageManager.DefaultStorageType = StorageType.XAML;
			var storage = (XamlStorage)StorageManager.Instance.GetStorage();
			storage.StorageData.Tables.AddRange(new[] { steels, grades });
			IList<string> listed;
			try
			{
				listed = new CostDataProviderService(CodeType.ECEN).GetBoltGrades();
			}
			finally
			{
				storage.StorageData.Tables.Remove(steels);
				storage.StorageData.Tables.Remove(grades);
			}

			Assert.Equal(new[] { "8.8", "10.9" }, listed);
		}

		[Fact]
		public void TheMemberAppStartsInTheSteelProfile()
		{
			// 109's StateHelper starts the application in view profile 2: steel, the kind every
			// new project defaults to (it was reinforcement, which no profile reads).
			var state = PrideZa.Store.States.StateHelper.CreateInitialState();

			Assert.Equal(MaterialType.Steel, state.AppStateNotPersistent.AppViewProfile);
		}
	}
}

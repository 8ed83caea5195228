using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.MPRL;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace Tests
{
	// The connection editor item's persistence (ConnItemPersitence) and the script context that the
	// model building reads it through (ConnEditorScriptContext), over a project made here and the
	// data manager that the editor commits to. The editor (031's ConnectionEditor, the owner) is
	// pending, so the owner here hands on what the editor holds: its container and data manager.
	public class ConnEditorPersistenceTests
	{
		private readonly ConnectionDataManagerWS manager;

		private readonly ConnItemPersitence persistence;

		public ConnEditorPersistenceTests()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IMprlManager>(new SyneLin.MprlManager.MprlManager());
			manager = new ConnectionDataManagerWS(container, ConnectionDataManagerData.Default);
			persistence = new ConnItemPersitence(new Owner(container, manager), ConnectionDataContract.Default);
			ConnectionDataContract project = ConnectionDataContract.Default;
			project.CodeSetup.Add(1, new WsLibData { LibData = new LibItemData() });
			project.Materials.Add(2, new MaterialData { Id = 2, IdMprl = new MaterialMprlData { Name = "S 355", Type = MaterialType.Steel, CountryCode = CodeType.ECEN } });
			persistence.SetWsData(project);
		}

		// What the editor records of a change goes with the data to the data manager on commit, and
		// the recording starts afresh after it.
		[Fact]
		public void CommitHandsTheDataAndItsRecordsToTheDataManager()
		{
			persistence.DataRecorderUpdate(new List<WsDataRecord> { new WsDataRecord { Type = "Plate", Id = 5, Action = WsDataRecordAction.Add } });
			Assert.True(persistence.Commit());
			Assert.Same(persistence.DataWs, manager.ResultData.Data);
			Assert.Equal(("Plate", 5), (manager.ResultData.RecorderInfo.Records[0].Type, manager.ResultData.RecorderInfo.Records[0].Id));

			persistence.Commit();
			Assert.Empty(manager.ResultData.RecorderInfo.Records);
		}

		// The script context finds the project's materials by their "#id" names, gives an unknown
		// connector name empty properties (kept for the next look-up) and an unknown section none,
		// and numbers the parts of each operation from 1.
		[Fact]
		public void ScriptContextFindsTheProjectsItemsAndNumbersPartsPerOperation()
		{
			var context = new ConnEditorScriptContext(persistence, null);
			Assert.IsType<GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN>(context.GetMaterialByName("#2"));
			Assert.Equal("S 355", context.GetMaterialByType(MaterialType.Steel).Name);
			Assert.Same(context.GetConnectorByName("M16 8.8"), context.GetConnectorByName("M16 8.8"));
			Assert.Null(context.GetCrossSectionByName("#9", "#2"));

			context.BeginOperation(3);
			Assert.Equal((1, 2), (context.GetPartId(), context.GetPartId()));
			context.BeginOperation(4);
			Assert.Equal(1, context.GetPartId());
			Assert.Equal(4, context.CurrentOperationId);
		}

		private class Owner : IConnEditorItemOwner
		{
			public Owner(IUnityContainer container, IConnectionIO io)
			{
				Container = container;
				InputOutputManager = io;
			}

			public IUnityContainer Container { get; }

			public IUnitsProvider UnitsProvider => null;

			public LibCommandFactory LibCmdFactory => null;

			public IConnectionIO InputOutputManager { get; }

			public PaletteSettingData PaletteSettings => null;
		}
	}
}

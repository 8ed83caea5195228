using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using CI.Common;
using CI.WSTransmitter;
using FrameModeler;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using FrameModeler.Tools;
using FrameModeler.ViewModels;
using FrameModeler.Wizard.Column;
using Prism.Events;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace Tests
{
	// The Ws modelers' main region controller (086's MainRegionControllerBase) and their ribbon
	// (WsToolBarController), as a modeler joins them: the ribbon's project buttons go through the
	// toolbar to the controller, the service makes the project, and the toolbar follows it.
	public class FrameModelerTests
	{
		// "New" runs the program's wizard, the service creates the project and the wizard's data is
		// written into it; the toolbar hears the new project and its buttons follow; "Close" drops it.
		[Fact]
		public void RibbonNewMakesTheWizardsProjectAndCloseDropsIt()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			var service = new ProjectService();
			var modeler = new Modeler(container, service) { Cancel = true };
			var toolbar = new Toolbar(container, service);

			// A wizard that is cancelled never calls back: no project is made.
			toolbar.ProjectAction("New");
			Assert.False(modeler.IsProject);
			Assert.Null(service.Data);

			modeler.Cancel = false;
			Assert.False(toolbar.CanProjectAction("Close"));
			toolbar.ProjectAction("New");

			Assert.True(modeler.IsProject);
			Assert.Equal(new[] { "project 1", "beam 6 m" }, service.Data);
			Assert.Equal(Groups.Model, toolbar.FlagGroupe);
			Assert.True(toolbar.CanProjectAction("Close"));
			Assert.False(toolbar.CanProjectAction("New"));
			Assert.False(toolbar.CanProjectAction("Undo"));
			Assert.False(toolbar.CanProjectAction("Calculate"));

			toolbar.ProjectAction("Close");

			Assert.False(modeler.IsProject);
			Assert.Null(service.Data);
			Assert.Equal(Groups.Nothing, toolbar.FlagGroupe);
		}

		// The program's idle pass runs the controller's deferred work.
		[Fact]
		public void IdlePassRunsTheControllersDeferredWork()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			var idle = new IdleEventGenerator();
			container.RegisterInstance<IIdleEvent>(idle);
			var modeler = new Modeler(container, new ProjectService());

			idle.RaiseIdle();

			Assert.Equal(1, modeler.IdlePasses);
		}

		// The modeler's "NewIOM" hands an open model's XML through Convertor_IOM_FrameDataDAL to the
		// data service (the DAL reads SharedAppData, a WPF type, so the service is called here as the
		// pipe calls it), which makes the frame data: nodes, the supported one, straight members with
		// their cross-sections, load groups, cases and combinations.
		[Fact]
		public void OpenModelBecomesFrameData()
		{
			var model = PortalFrame();
			// A combination of a combination: its load cases come with the product of the factors,
			// added to the factor of the same load case given directly.
			var outer = new CombiInput { Id = 2, Name = "ULS2" };
			outer.Items.Add(new CombiItem { Id = 2, Coeff = 0.5, Combination = new ReferenceElement(model.CombiInput[0]) });
			outer.Items.Add(new CombiItem { Id = 3, Coeff = 1.0, LoadCase = new ReferenceElement(model.LoadCase[0]) });
			model.CombiInput.Add(outer);

			var result = Import(model, "frame");

			Assert.Null(result.Message);
			FrameData frame = result.Result;
			Assert.Equal(TypeSubApp.Frame, frame.SubApp);
			Assert.Equal(LoadPlaneType.YZ, frame.LoadPlaneType);
			Assert.Equal(SyneLin.WsLibCssService.CodeType.ECEN, frame.ProjectData.CountryCode);
			model.OriginSettings = new OriginSettings { CountryCode = CountryCode.AISC };
			Assert.Equal(SyneLin.WsLibCssService.CodeType.AISC, Import(model, "frame").Result.ProjectData.CountryCode);
			Assert.Equal(3, frame.Node.Count);
			Assert.True(frame.Node[1].Support);
			Assert.False(frame.Node[2].Support);
			Assert.Equal(new[] { 6.0, 3.0 }, new[] { frame.Node[3].Y, frame.Node[3].Z });
			Assert.Equal(2, frame.Beam.Count);
			Assert.Equal(2, frame.Beam[2].BeginNode);
			Assert.Equal(3, frame.Beam[2].EndNode);
			Assert.Equal("HEA200", frame.CrossSection[frame.Beam[2].CrossSection].Name);
			Assert.True(frame.LoadGroup[1].Permanent);
			Assert.Equal(1, frame.LoadCase[1].LoadGroup);
			Assert.Equal(1.35, frame.Combination[1].Items[1]);
			Assert.Equal(1.675, frame.Combination[2].Items[1], 9);
		}

		// A plane frame must lie in one YZ plane; the 3D frame takes the same model; a model with
		// no straight member and text that is no open model give a message and no data.
		[Fact]
		public void ImportRefusesWhatIsNoFrameOfTheProgram()
		{
			var model = PortalFrame();
			model.Point3D[2].X = 4.0;

			Assert.Null(Import(model, "frame").Result);
			Assert.Equal(LoadPlaneType.LoadPlane3D, Import(model, "frame3D").Result.LoadPlaneType);

			model.Element1D.Clear();
			Assert.Null(Import(model, "frame3D").Result);
			Assert.NotNull(Import(model, "frame3D").Message);

			var noModel = new Convertor_IOM_FrameData().IOMtoFrameData(Encoding.UTF8.GetBytes("<OpenModel><Point3D>"), new SyneLin.WsLib.StringParam("frame"));
			Assert.Null(noModel.Result);
			Assert.NotNull(noModel.Message);
		}

		// The column wizard of a new project (MainRegionController.OnWizardColumn) goes from its first
		// page to the geometry page that the first page chose, then the material and the combinations,
		// and back the same way; each page is kept with what was entered; the beam wizard goes alike.
		// The finished wizard's data makes the new project a column.
		[Fact]
		public void WizardGoesThroughTheGeometryItsFirstPageChose()
		{
			var data = new DataWizardColumnVM(new Dictionary<int, IUnitData>());
			var wizard = new WizardColumnController(data);
			var pages = new List<string>();
			Action<IWizardPage> record = page => pages.Add(page?.Id);

			wizard.NextPage("", record);
			IWizardPage first = wizard.ActPage;
			data.Settings.TypeGeom = TypeGeom.Multi;
			wizard.NextPage("First", record);
			wizard.NextPage("Multi", record);
			wizard.NextPage("Material", record);
			wizard.NextPage("Combi", record);
			wizard.BackPage("Material", record);
			wizard.BackPage("Single", record);

			Assert.Equal(new[] { "First", "Multi", "Material", "Combi", null, "Multi", "First" }, pages);
			Assert.Same(first, wizard.ActPage);

			var beam = new FrameModeler.Wizard.Beam.DataWizardVM(new Dictionary<int, IUnitData>());
			beam.Settings.TypeGeom = FrameModeler.Wizard.Beam.TypeGeom.Cantilevers;
			var beamPages = new List<string>();
			var beamWizard = new FrameModeler.Wizard.Beam.WizardController(beam);
			beamWizard.NextPage("First", page => beamPages.Add(page.Id));
			beamWizard.BackPage("Material", page => beamPages.Add(page.Id));
			Assert.Equal(new[] { "Cantilevers", "Cantilevers" }, beamPages);

			var frame = new FrameData();
			data.UpdateTo(frame);
			Assert.Equal(TypeSubApp.Column, frame.SubApp);
		}

		// What a check service gives back replaces the project's data in place (MainRegionController
		// .SyncWsData): the view model's wrappers show the new cross-sections, the beam history is to
		// be made anew, and the designs that can start and what the plug-ins are told follow the
		// project's material.
		[Fact]
		public void CheckServiceDataReplacesTheProjectsDataAndTheViewModelFollows()
		{
			var project = new FrameData { ProjectData = new FrameModeler.DataProviderService.Data.ProjectData { MaterialType = MaterialType.Steel } };
			var viewModel = new MainViewModel(new FrameService(project), new UnityContainer());
			Assert.Empty(viewModel.CrossSections.List);
			Assert.True(viewModel.DesignEnabled("IS"));
			Assert.False(viewModel.DesignEnabled("IP"));

			var synced = new FrameData { SubApp = TypeSubApp.Beam, ProjectData = new FrameModeler.DataProviderService.Data.ProjectData { MaterialType = MaterialType.Concrete | MaterialType.Prestress } };
			synced.CrossSection[4] = new CrossSectionData { Id = 4 };
			viewModel.SyncData(synced);

			Assert.Same(project, viewModel.Data);
			Assert.Equal(new[] { 4 }, viewModel.CrossSections.List.ConvertAll(css => css.Id));
			Assert.True(viewModel.InvalidBeamHistory);
			Assert.False(viewModel.DesignEnabled("IS"));
			Assert.True(viewModel.DesignEnabled("IC"));
			Assert.True(viewModel.DesignEnabled("IP"));
			Assert.True(project.IsTDAAnalysis(false));
			Assert.True(viewModel.ProjectInfo.IsConcreteProject);
			Assert.False(viewModel.ProjectInfo.IsSteelProject);
			viewModel.RegenerateBeamHistory();
			Assert.False(viewModel.InvalidBeamHistory);
		}

		// A project opened under a student licence becomes a student project for good, and the
		// licence data tells whether the current project is one (MainRegionController.OnDataChanged).
		[Fact]
		public void StudentLicenceMarksTheOpenedProject()
		{
			var data = new FrameData();
			try
			{
				DE.Instance.Data[(int)WellKnownProperties.IsStudentConnectionCheck] = 1u;
				ISTools.CheckISInfo(data);
				Assert.True(data.IsStudent);
				Assert.Equal(true, DE.Instance.Data[(int)WellKnownProperties.IsUserAuthenticated]);

				DE.Instance.Data.Remove((int)WellKnownProperties.IsStudentConnectionCheck);
				ISTools.CheckISInfo(data);
				Assert.True(data.IsStudent);
				ISTools.CheckISInfo(new FrameData());
				Assert.Equal(false, DE.Instance.Data[(int)WellKnownProperties.IsUserAuthenticated]);
			}
			finally
			{
				DE.Instance.Data.Remove((int)WellKnownProperties.IsStudentConnectionCheck);
				DE.Instance.Data.Remove((int)WellKnownProperties.IsUserAuthenticated);
			}
		}

		private static IOMtoFrameDataResult Import(OpenModel model, string subApp)
		{
			var file = new MemoryStream();
			new XmlSerializer(typeof(OpenModel)).Serialize(file, model);
			return new Convertor_IOM_FrameData().IOMtoFrameData(file.ToArray(), new SyneLin.WsLib.StringParam(subApp));
		}

		private static OpenModel PortalFrame()
		{
			var model = new OpenModel();
			var points = new[] { new Point3D { Id = 1, Name = "N1" }, new Point3D { Id = 2, Name = "N2", Z = 3.0 }, new Point3D { Id = 3, Name = "N3", Y = 6.0, Z = 3.0 } };
			model.Point3D.AddRange(points);
			var css = new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Id = 7, Name = "HEA200" };
			model.CrossSection.Add(css);
			for (int i = 0; i < 2; i++)
			{
				var segment = new LineSegment3D { Id = i + 1, StartPoint = new ReferenceElement(points[i]), EndPoint = new ReferenceElement(points[i + 1]) };
				model.LineSegment3D.Add(segment);
				model.Element1D.Add(new Element1D { Id = i + 1, Name = "E" + (i + 1), Segment = new ReferenceElement(segment), CrossSectionBegin = new ReferenceElement(css) });
			}
			model.PointSupportNode.Add(new PointSupportNode { Id = 1, Node = new ReferenceElement(points[0]) });
			var group = new LoadGroup { Id = 1, Name = "G", GroupType = LoadGroupType.Permanent };
			model.LoadGroup.Add(group);
			var loadCase = new LoadCase { Id = 1, Name = "Self weight", LoadGroup = new ReferenceElement(group) };
			model.LoadCase.Add(loadCase);
			var combi = new CombiInput { Id = 1, Name = "ULS" };
			combi.Items.Add(new CombiItem { Id = 1, Coeff = 1.35, LoadCase = new ReferenceElement(loadCase) });
			model.CombiInput.Add(combi);
			return model;
		}

		// The frame's data model as the view model reads it: the project's data in its provider.
		private class FrameService : IDalMainModel, IDataProvider<FrameData>
		{
			public FrameService(FrameData data) => Data = data;
			public FrameData Data { get; }
			public IFrameDataProvider DataProvider => null;
			public IWsDataProviderDAL<FrameData, FramePictureStatusData> Provider => null;
			IDataProvider<FrameData> IDalModel<FrameData>.Provider => this;
			public IWsPipe Pipe => null;
			public string ProjectDir { get; set; }
			public bool SilentMode { get; set; }
			public void CreateModel(string projectId, FrameData basic, Action<FrameData> callBack) => callBack(Data);
			public void Close(Action callBack) => callBack();
			public void GetResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback) => callback(null);
			public void GetReinforcementTable(FrameData data, FramePictureStatusData status, Action<ResultsTableClass> callback) => callback(null);
			public void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback) => callback(data);
			public void StructuralModelInfo(Action<StructuralModelInfoData> callback) => callback(null);
			public void Initialize(FrameData data) { }
			public void CloseProject(Action callback) => callback();
			public void SaveToStorage(Action<string> callback) => callback(null);
			public void SaveAsToStorage(string description, Action<string> callback) => callback(null);
		}

		private enum Groups
		{
			Nothing,
			Model,
		}

		private class ProjectService : IWsDalModel<List<string>, object>
		{
			private int count;

			public List<string> Data { get; private set; }

			public IWsDataProviderDAL<List<string>, object> Provider => null;

			IDataProvider<List<string>> IDalModel<List<string>>.Provider => null;

			public IWsPipe Pipe => null;

			public string ProjectDir { get; set; }

			public bool SilentMode { get; set; }

			public void CreateModel(string projectId, List<string> basic, Action<List<string>> callBack)
			{
				Data = new List<string> { "project " + ++count };
				callBack(Data);
			}

			public void Close(Action callBack)
			{
				Data = null;
				callBack();
			}
		}

		private class ProjectVM : IDataViewModel<List<string>, object>
		{
			private readonly UrClientComplex<object> status = new UrClientComplex<object>(UrClientType.Data);

			public event EventHandler OnChangedForUI;

			public event EventHandler OnChangedData;

			public IUrService UndoRedo { get; } = new UrService();

			public bool IsCalculate => false;

			public UrClientComplex<object> GetStatusWrapper() => status;
		}

		private class Modeler : MainRegionControllerBase<List<string>, ProjectVM, object>
		{
			public Modeler(IUnityContainer container, IWsDalModel<List<string>, object> service)
				: base(container, null, container.Resolve<IEventAggregator>(), service, null)
			{
			}

			public bool Cancel { get; set; }

			public int IdlePasses { get; private set; }

			protected override void OnIdle() => IdlePasses++;

			public override void OnWizard(string type, Action<object> callback)
			{
				if (!Cancel)
					callback("beam 6 m");
			}

			public override void UpdateDataWizard(object wizardData, List<string> modelerData, Action<bool> callback)
			{
				modelerData.Add((string)wizardData);
				callback(true);
			}
		}

		private class Toolbar : WsToolBarController<List<string>, ProjectVM, object, Groups>
		{
			public Toolbar(IUnityContainer container, IWsDalModel<List<string>, object> service)
				: base(container, service)
			{
			}

			public override Groups InitialStatus(bool empty) => empty ? Groups.Nothing : Groups.Model;
		}
	}
}

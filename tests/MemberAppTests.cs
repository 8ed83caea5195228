using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.DataModel;
using CI.Units;
using GALVENO;
using SyneLin.WsBase.Settings;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class MemberAppTests
	{
		// The member app's first-run setup (116's App.OnStartup): a first start finds no settings in
		// its product folder; the country the user chose is saved there, and the restarted app reads
		// it back and proposes it again. A saved country that the app doesn't offer is not proposed.
		[Fact]
		public void FirstRunChoiceIsSavedAndProposedAfterTheRestart()
		{
			string productDirectory = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				Assert.False(ConfigurationService.AppSettingsExists(productDirectory));
				IList<CountryCode> countries = CountryCodeHelper.GetSupportedCountries();

				CountryCodeHelper.SetDefaultCountry(CountryCode.DesignCodeIndiaIS);
				ConfigurationService.Save(productDirectory, true);
				CountryCodeHelper.SetDefaultCountry(CountryCode.DesignCodeChinaGB);
				ConfigurationService.Load(productDirectory);

				Assert.True(ConfigurationService.AppSettingsExists(productDirectory));
				CountryCode country = default;
				EUnitSystem units = default;
				CountryCodeHelper.GetDefaults(countries, ref country, ref units);
				Assert.Equal(CountryCode.DesignCodeIndiaIS, country);

				CountryCodeHelper.GetDefaults(new List<CountryCode> { CountryCode.DesignCodeChinaGB }, ref country, ref units);
				DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(countries, out CountryCode cultureCountry, out _);
				Assert.Equal(cultureCountry, country);
			}
			finally
			{
				if (Directory.Exists(productDirectory))
				{
					Directory.Delete(productDirectory, true);
				}
			}
		}

		// The first-run setups save the chosen country code as the library code of the name it prints
		// (116's App, 095's SaveWizardSettings: Enum.Parse of its ToString), and a code prints any of
		// its names: every name of every offered code is a library code of that code's family, and the
		// connection app offers the Eurocode first.
		[Fact]
		public void OfferedCodesAreLibraryCodesOfTheirFamilyUnderEachName()
		{
			CodeFamily Family(string name) => ((CodeType)Enum.Parse(typeof(CodeType), name)).GetFamily();
			IList<CountryCode> supported = CountryCodeHelper.GetSupportedCountries();
			IList<CountryCode> available = CountryCodeHelper.GetAvailableCountries();
			Assert.Equal(new[] { CodeFamily.EN, CodeFamily.AISC, CodeFamily.CAN, CodeFamily.AUS, CodeFamily.CHN, CodeFamily.HK, CodeFamily.IND, CodeFamily.SNIP },
				supported.Select(code => Family(code.ToString())).ToArray());
			Assert.Equal(CountryCode.EN, available[0]);
			foreach (CountryCode code in supported.Concat(available))
			{
				IEnumerable<string> names = Enum.GetNames(typeof(CountryCode)).Where(name => Enum.Parse(typeof(CountryCode), name).Equals(code));
				Assert.Equal(Family(code.ToString()), Assert.Single(names.Select(Family).Distinct()));
			}
		}

		// A first start in India proposes the Indian code with metric units: the user's culture is
		// English or Hindi (India) there ("in-IN" names no culture).
		[Fact]
		public void FirstRunProposesTheIndianCodeInIndia()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				ConfigurationService.Load(Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N")));
				CountryCode country = default;
				EUnitSystem units = EUnitSystem.Imperial;
				foreach (string name in new[] { "en-IN", "hi-IN" })
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
					CountryCodeHelper.GetDefaults(CountryCodeHelper.GetSupportedCountries(), ref country, ref units);
					Assert.Equal(CountryCode.DesignCodeIndiaIS, country);
					Assert.Equal(EUnitSystem.Metric, units);
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}
			// The member app's store, made as its module makes it (020's root reducer over the member
		// model builder that the module registers): a member project made here, a substructure with a
		// beam and a load case, is taken over through the store's project action; a load put on the
		// beam and given its value through the load actions changes the model, and after each change
		// the store builds the steel member model of the substructure again, with the load as the
		// storage holds it now.
		[Fact]
		public void StoreBuildsTheSteelMemberModelOfTheBeamWithItsLoad()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(projectDir);
			try
			{
				var store = MemberStore(projectDir, out var project, out var projectService, out var beam, out var line, out var factory, out int subStructureId, out int loadCaseId);
				store.Dispatch(new PrideZa.SMemberStore.Actions.CreateProjectAction(projectService, project, null));
				var created = (SyneLin.Connections.Structure.ISteelStructureModel)store.GetState().GeneratedModel;
				store.Dispatch(new PrideZa.SMemberStore.Actions.AddLoadOnLineAction(loadCaseId, line, factory));
				var load = store.GetState().InputModel.Storage.GetContainer<GALVENO.StructModel.Loading.IStructureLoadCase>()[loadCaseId].LoadsOnLine.Single().CreateShallowCopy2();
				load.Bimp = load.Eimp = new GALVENO.StructModel.Loading.LoadImpulse(0, 0, -5000);
				store.Dispatch(new PrideZa.SMemberStore.Actions.UpdateLoadOnLineAction(load, loadCaseId));

				var model = (SyneLin.Connections.Structure.ISteelStructureModel)store.GetState().GeneratedModel;
				Assert.Same(project, store.GetState().Project);
				Assert.Empty(created.Loading.LoadCases.Single().LoadsOnLine);
				Assert.Equal(subStructureId, model.Substructure.Id);
				Assert.Same(beam, model.Substructure.Geometry.RealMembers.Single());
				var builtLoad = model.Loading.LoadCases.Single(lc => lc.Id == loadCaseId).LoadsOnLine.Single();
				Assert.Same(line, builtLoad.GeometryPolyLine);
				Assert.Equal(-5000, builtLoad.Eimp.Z);
			}
			finally
			{
				Directory.Delete(projectDir, true);
			}
		}

		// The member app's telemetry (051's TelemetryService, which the module registers for the
		// store): closing a project ends its session, and the next project made opens its own, which
		// records the program's start in that project's substructure telemetry file.
		[Fact]
		public void ProjectMadeAfterACloseRecordsItsProgramStart()
		{
			string firstDir = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			string secondDir = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(firstDir);
			Directory.CreateDirectory(secondDir);
			try
			{
				MemberStore(firstDir, out var first, out var firstService, out _, out _, out _, out _, out _);
				MemberStore(secondDir, out var second, out var secondService, out _, out _, out _, out int subStructureId, out _);
				var history = new CI.Common.Store.History.StateHistory<PrideZa.SMemberStore.States.SMemberState>();
				var store = new Redux.Store<PrideZa.SMemberStore.States.SMemberState>(PrideZa.SMemberStore.Reducers.RootReducer.Create(new SyneLin.ConnectionBuilder.MemberModelBuilder(), history, null, null, new PrideZa.SMember.Services.TelemetryService()).Invoke, new PrideZa.SMemberStore.States.SMemberState());
				store.Dispatch(new PrideZa.SMemberStore.Actions.CreateProjectAction(firstService, first, null));
				store.Dispatch(new PrideZa.SMemberStore.Actions.CloseProjectAction(history, null));
				store.Dispatch(new PrideZa.SMemberStore.Actions.CreateProjectAction(secondService, second, null));

				string file = Path.Combine(PrideZa.Diagnostics.TelemetryKeys.FormatPrimaryKey(second.NetworkId, subStructureId), PrideZa.Diagnostics.ProjItemsTelemetryStorage.TelemetryFileName);
				Assert.True(File.Exists(file));
				Assert.Contains("program_start", File.ReadAllText(file));
			}
			finally
			{
				Directory.Delete(firstDir, true);
				Directory.Delete(secondDir, true);
			}
		}

		// A member project as the tests make it (a substructure with a 6 m beam and a load case) and
		// the store as the member module makes it (020's root reducer over the member model builder).
		private static Redux.Store<PrideZa.SMemberStore.States.SMemberState> MemberStore(string projectDir, out SyneLin.IdeaProject.IdeaProject project, out PrideZa.SMember.Services.ProjectService projectService, out GALVENO.StructModel.Structure.DesignMemberInSubStructure beam, out CI.Geometry3D.PolyLine3D line, out GALVENO.StructModel.Loading.LoadingItemFactoryEC factory, out int subStructureId, out int loadCaseId)
		{
			var storage = new PrideZa.Store.Model.ContainerStorageImmutable();
			line = new CI.Geometry3D.PolyLine3D(new CI.Geometry3D.ISegment3D[] { new CI.Geometry3D.LineSegment3D(new CI.Geometry3D.Point3D(0, 0, 0), new CI.Geometry3D.Point3D(6, 0, 0)) });
			var member = new GALVENO.StructModel.Structure.Member1D { Name = "B1", Geometry = line };
			storage.GetContainer<GALVENO.StructModel.Structure.IMember1D>().Add(member);
			var designMember = new CI.Common.CheckMember.DesignMember();
			designMember.Members.Add(member);
			beam = new GALVENO.StructModel.Structure.DesignMemberInSubStructure { DesignMember = designMember, Type = GALVENO.StructModel.Structure.ConnectedMemberType.Single };
			storage.GetContainer<GALVENO.StructModel.Structure.IDesignMemberInSubStructure>().Add(beam);
			var subStructure = new GALVENO.StructModel.Structure.SubStructure();
			subStructure.Geometry.RealMembers.Add(beam);
			subStructureId = storage.GetContainer<GALVENO.StructModel.Structure.ISubStructure>().Add(subStructure);
			factory = new GALVENO.StructModel.Loading.LoadingItemFactoryEC(null);
			var loadCase = (GALVENO.StructModel.Loading.IStructureLoadCase)factory.CreateLoadCase();
			loadCaseId = storage.GetContainer<GALVENO.StructModel.Loading.IStructureLoadCase>().Add(loadCase);
			subStructure.Loading.LoadCases.Add(loadCase);
			storage.GetContainer<GALVENO.StructModel.Structure.ISubStructureLoading>().Add(subStructure.Loading);
			var location = new PrideZa.ProjectLocationInfo();
			location.FixUpPathNames(projectDir, null);
			project = new SyneLin.IdeaProject.IdeaProject(null)
			{
				ProjectLocation = location,
				ProjectInfo = new PrideZa.ProjectInfo { ProjectId = Guid.NewGuid() },
				ServiceInputParam = new GALVENO.Services.Common.ServiceInputData { StructuralModel = new GALVENO.StructModel.StructuralModel(storage), ProjectData = new CI.ProjectData.ProjectData { Code = CountryCode.ECEN } },
			};
			var history = new CI.Common.Store.History.StateHistory<PrideZa.SMemberStore.States.SMemberState>();
			projectService = new PrideZa.SMember.Services.ProjectService(history, null, null, null, null, null);
			return new Redux.Store<PrideZa.SMemberStore.States.SMemberState>(PrideZa.SMemberStore.Reducers.RootReducer.Create(new SyneLin.ConnectionBuilder.MemberModelBuilder(), history, null, null, null).Invoke, new PrideZa.SMemberStore.States.SMemberState());
		}

		// The member module's concrete check (020's ExternalCheckActionCreator over 051's
		// ExternalCheckService, as SMemberModule dispatches it): the store turns busy and the check
		// gets the project's parameters (its members, working folder and model); the check itself is
		// a holder whose call is in no file and answers nothing, so the run ends there with the
		// failed-calculation issue and the busy flag cleared.
		[Fact]
		public void ConcreteCheckRunEndsWithTheFailureWhenTheCheckAnswersNothing()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(projectDir);
			try
			{
				var store = MemberStore(projectDir, out var project, out var projectService, out var beam, out _, out _, out _, out _);
				store.Dispatch(new PrideZa.SMemberStore.Actions.CreateProjectAction(projectService, project, null));
				var busy = new List<bool>();
				store.Subscribe(state => busy.Add(state.AppStateNotPersistent.IsBusy));

				var parameters = PrideZa.SMemberStore.Actions.ExternalCheckActionCreator.GetRcsParameters(store, new[] { (GALVENO.StructModel.Structure.IDesignMemberInSubStructure)beam });
				CI.Common.Store.Actions.AsyncActionsCreatorExtensions.Dispatch(store, PrideZa.SMemberStore.Actions.ExternalCheckActionCreator.RunCalculation(new PrideZa.SMember.Service.RCS.ExternalCheckService(), default, null, null, null, null, parameters, (callback, s) => callback(s))).Wait();

				Assert.Same(beam.DesignMember, parameters.DesignMembers.Single().DesignMember);
				Assert.Same(store.GetState().GeneratedModel, parameters.Model);
				Assert.StartsWith(projectDir, parameters.WorkingDir);
				Assert.Contains(true, busy);
				Assert.False(store.GetState().AppStateNotPersistent.IsBusy);
				var issue = store.GetState().NonConformities.Single();
				Assert.Equal("FailCalculationNonConformity", issue.GetType().Name);
				Assert.Equal(GALVENO.Services.NonConformity.NonConformitySeverity.Error, issue.Severity);
			}
			finally
			{
				Directory.Delete(projectDir, true);
			}
		}

		// A concrete check that fails with an error ends the run with that error as its issue, not
		// with the issue of a run that was interrupted.
		[Fact]
		public void ConcreteCheckRunThatFailsEndsWithItsError()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "MemberAppTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(projectDir);
			try
			{
				var store = MemberStore(projectDir, out var project, out var projectService, out var beam, out _, out _, out _, out _);
				store.Dispatch(new PrideZa.SMemberStore.Actions.CreateProjectAction(projectService, project, null));
				var parameters = PrideZa.SMemberStore.Actions.ExternalCheckActionCreator.GetRcsParameters(store, new[] { (GALVENO.StructModel.Structure.IDesignMemberInSubStructure)beam });
				CI.Common.Store.Actions.AsyncActionsCreatorExtensions.Dispatch(store, PrideZa.SMemberStore.Actions.ExternalCheckActionCreator.RunCalculation(new FailingCheck(), default, null, null, null, null, parameters, (callback, s) => callback(s))).Wait();

				Assert.False(store.GetState().AppStateNotPersistent.IsBusy);
				var issue = store.GetState().NonConformities.Single();
				Assert.Equal("ExceptionNonConformity", issue.GetType().Name);
				Assert.Equal("no solver", issue.Description);
			}
			finally
			{
				Directory.Delete(projectDir, true);
			}
		}

		private sealed class FailingCheck : PrideZa.Structure.Services.IExternalCheckService
		{
			public System.Threading.Tasks.Task<PrideZa.Structure.Services.IExternalCheckResult> CalculateCheckAsync(PrideZa.Structure.Services.ICalculationParameters parameters)
				=> System.Threading.Tasks.Task.Run(new Func<PrideZa.Structure.Services.IExternalCheckResult>(() => throw new InvalidOperationException("no solver")));
		}

		// The member module's registrations (051's SMemberModule.RegisterTypes, which the App's
		// module catalog runs): the start's configuration, the project service and the member model
		// builder are registered; the store's factory goes into the running application's container,
		// the first WPF call (Application.Current), where the module stops on Mono.
		[Fact]
		public void MemberModuleRegistersItsServicesUpToTheRunningApplication()
		{
			var container = new Prism.Unity.UnityContainerExtension(new Unity.UnityContainer());

			var firstWpfCall = Assert.ThrowsAny<SystemException>(() => new PrideZa.SMember.SMemberModule(null).RegisterTypes(container));

			Assert.Contains("PresentationFramework", firstWpfCall.Message);
			var config = (PrideZa.AppAutomation.IApplicationConfig)container.Resolve(typeof(PrideZa.AppAutomation.IApplicationConfig), null);
			Assert.Equal(PrideZa.AppAutomation.ApplicationMode.User, config.Mode);
			var registered = container.Instance.Registrations.ToDictionary(r => r.RegisteredType, r => r.MappedToType);
			Assert.Equal(typeof(PrideZa.SMember.Services.ProjectService), registered[typeof(PrideZa.SMemberStore.Services.IProjectService)]);
			Assert.Equal(typeof(SyneLin.ConnectionBuilder.MemberModelBuilder), registered[typeof(GALVENO.StructModel.Structure.IModelBuilderService<GALVENO.StructModel.Structure.ISubStructure, GALVENO.StructModel.Structure.ISubStructureGeometry, GALVENO.StructModel.Structure.ISubStructureLoading, object, object>)]);
		}
	}
}

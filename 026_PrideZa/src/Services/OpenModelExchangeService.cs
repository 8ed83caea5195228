/*
 * Exposes the current project's cross-sections, materials and connections to automation clients.
 * The two hosting classes wrap an IPrideZaApp for a plain or a gRPC transport, and
 * PrideZaAutomationService implements it. Project queries read the Redux store's state at call
 * time, take the data model from it and turn its containers into simple items. Library queries
 * start from a country code instead. Connection queries read a connection's stored text and pass
 * it to the hidden-calculation service, blocking until it finishes. Each query logs on entry,
 * catches any exception, logs it and returns null or "ERROR" instead of throwing.
 */
using CI.BasicTypes;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Member;
using SyneLin;
using SyneLin.ConnectionService;
using SyneLin.IdeaProject;
using SyneLin.MPRL;
using SyneLin.MprlClient;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using IdeaRSW = SyneLin.WsBase;
using PrideZa.ConnectionChecks;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Plugin.Grpc;
using PrideZa.Store;
using PrideZa.Store.Common;
using PrideZa.Store.Material;
using PrideZa.Store.Services;
using PrideZa.Store.Shared;
using PrideZa.Store.States;
using PrideZaStore.UserMemberPoint;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;
using Tuple = System.Tuple;

namespace PrideZa.Services
{
	/// <summary>
	/// Plain automation host; it only passes the service and fixed event name, host name,
	/// description and help address on to the base class.
	/// </summary>
	public class PrideZaAutomationHosting : AutomationHosting<IPrideZaApp, IApplicationBIM>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PrideZaAutomationHosting"/> class.
		/// </summary>
		/// <param name="hostedService">hostedService</param>
		public PrideZaAutomationHosting(IPrideZaApp hostedService) : base(hostedService, "AutomationHostingEvent", "PrideZaAutomationHosting", "Software for design, analysis, and optimization for steel connections", "https://www.vendor.example/connection/internet-sources/hidden-calculations/open-connection-model-(ocm)")
		{
		}
	}

	/// <summary>
	/// gRPC variant of the host: the service, communicator and logger go to the base together with
	/// the same host name that the plain host uses.
	/// </summary>
	public class PrideZaAutomationHostingGrpc : AutomationHostingGrpc<IPrideZaApp, IApplicationBIM>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PrideZaAutomationHostingGrpc"/> class.
		/// </summary>
		/// <param name="hostedService">hostedService</param>
		/// <param name="grpcCommunicator">grpcCommunicator</param>
		/// <param name="logger">logger</param>
		public PrideZaAutomationHostingGrpc(IPrideZaApp hostedService, IGrpcCommunicator grpcCommunicator, IPluginLogger logger) : base(hostedService, grpcCommunicator, logger, "PrideZaAutomationHosting")
		{
			// Assigned after the base constructor has run, so this is the value the instance holds
			// once construction ends.
			this.ApplicationName = "PrideZaAutomationHosting";
		}
	}

	/// <summary>
	/// Holds no project data of its own; every project query goes back to the store's current
	/// state, so results follow later changes to the project.
	/// </summary>
	public class PrideZaAutomationService : IPrideZaApp, System.IDisposable, IClientBIM<IApplicationBIM>
	{
		/// <summary>
		/// Shared by all queries: a debug line on entry and an error carrying the exception on
		/// failure.
		/// </summary>
		private readonly IIdeaLogger logger = LoggerFactory.CreateLogger("Automation", default(LoggerCreationOptions));

		private readonly IStore<State> store;

		private bool isDisposed;

		/// <summary>
		/// Dependencies are stored as given with no null checks; a null store only shows up later,
		/// as an exception that a query's catch turns into null or "ERROR".
		/// </summary>
		public PrideZaAutomationService(Redux.IStore<State> param, IMprlManager mprl, IConnHiddenCalcService connCalcService)
		{
			this.Mprl = mprl;
			this.store = param;
			this.ConnectionCalcService = connCalcService;
		}

		private IMprlManager Mprl { get; set; }

		private IConnHiddenCalcService ConnectionCalcService { get; set; }

		public IApplicationBIM BIM { get; set; }

		/// <summary>
		/// Gets steel css in mprl by country code
		/// </summary>
		public List<LibraryItem> GetCssInMPRL(SyneLin.OpenModel.CountryCode countryCode)
		{
			logger.LogDebug(string.Format("GetCssInMPRL countryCode {0}", countryCode));

			try
			{
				// Each tuple from the library lookup maps Item1 to Id, Item2 to Name, Item3 to
				// Category and Item4 to Standard.
				return countryCode.GetCssListFromMPRL().Select(c => new Plugin.LibraryItem()
				{
					Id = c.Item1,
					Name = c.Item2,
					Category = c.Item3,
					Standard = c.Item4
				}).ToList();
			}
			catch (Exception ex)
			{
				logger.LogError(string.Format("GetCssInMPRL countryCode {0}", countryCode), ex);
				// Failure yields null rather than an empty list, so callers must tell "no items"
				// apart from "lookup failed".
				return null;
			}
		}

		/// <summary>
		/// Gets materials in mprl by country code
		/// </summary>
		public List<LibraryItem> GetMaterialsInMPRL(SyneLin.OpenModel.CountryCode countryCode)
		{
			logger.LogDebug(string.Format("GetMaterialsInMPRL countryCode {0}", countryCode));

			try
			{
				// Item1 becomes Id, Item2 Name and Item3 Category, as for cross-sections.
				return countryCode.GetMatListFromMPRL().Select(c => new Plugin.LibraryItem()
				{
					Id = c.Item1,
					Name = c.Item2,
					Category = c.Item3,
					Standard = c.Item1
				}).ToList();
			}
			catch (Exception ex)
			{
				logger.LogError(string.Format("GetMaterialsInMPRL countryCode {0}", countryCode), ex);
				return null;
			}
		}

		/// <summary>
		/// Gets list of css id and names in the project
		/// </summary>
		public List<ProjectItem> GetCssInProject()
		{
			logger.LogDebug("GetCssInProject");

			try
			{
				// The state is read once here, so the list reflects the project at the moment of
				// the call.
				IContainerStorage dataModel = GetDataModel(this.store.GetState());
				IContainer<ICrossSection> css = dataModel.GetContainer<ICrossSection>();
				return css.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList();
			}
			catch (Exception ex)
			{
				logger.LogError("GetCssInProject", ex);
				return null;
			}
		}

		/// <summary>
		/// Gets list of cross sections in the project with their material
		/// </summary>
		public List<CrossSectionProjectItem> GetCssInProjectV2()
		{
			logger.LogDebug("GetCssInProject");

			try
			{
				IContainerStorage dataModel = GetDataModel(this.store.GetState());
				IContainer<ICrossSection> css = dataModel.GetContainer<ICrossSection>();
				// Material Id and name come from the first cross-section component only; a
				// cross-section with no components throws at that index, and the whole call then
				// returns null rather than a partial list.
				return css.Select(c => new CrossSectionProjectItem() { Id = c.Id, Name = c.Name, MaterialId = c.CrossSectionComponents.Components[0].Material.Id, MaterialName = c.CrossSectionComponents.Components[0].Material.Name }).ToList();
			}
			catch (Exception ex)
			{
				logger.LogError("GetCssInProject", ex);
				return null;
			}
		}

		/// <summary>
		/// Gets materials in the project
		/// </summary>
		public List<ProjectItem> GetMaterialsInProject()
		{
			logger.LogDebug("GetMaterialsInProject");

			try
			{
				IContainerStorage dataModel = GetDataModel(this.store.GetState());
				IContainer<IMaterial> mats = dataModel.GetContainer<IMaterial>();
				return mats.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList();
			}
			catch (Exception ex)
			{
				logger.LogError("GetMaterialsInProject", ex);
				return null;
			}
		}

		/// <summary>
		/// Gets IOM connection data
		/// </summary>
		public ConnectionData GetConnectionModel(int connectionId)
		{
			logger.LogDebug(string.Format("GetConnectionModel connectionId {0}", connectionId));

			try
			{
				State state = this.store.GetState();
				var dataModel = GetDataModel(state).GetContainer<IConnectionPoint>();
				IIdeaProject ideaProject = state.ToIIdeaProject();
				// connectionId only selects the element through the Elements indexer; the text is
				// then read from storage under that element's own Id, formatted as a string.
				var conn = dataModel.Elements[connectionId];
				var strJson = ideaProject.GetDataStorage().Files.ReadText(string.Format("{0}", conn.Id));

				var connectionTask = this.ConnectionCalcService.GetConnectionData(strJson);
				// Wait blocks the calling thread until the service finishes; a fault inside the
				// task arrives here as an AggregateException, which the catch below logs.
				connectionTask.Wait();
				return connectionTask.Result;
			}
			catch (Exception ex)
			{
				logger.LogError("GetConnectionModel", ex);
				return null;
			}
		}

		/// <summary>
		/// Gets IOM connection in JSON
		/// </summary>
		/// <returns>string</returns>
		public string GetAllConnectionData(int connectionId)
		{
			logger.LogDebug(string.Format("GetAllConnectionData connectionId {0}", connectionId));
			// Overwritten on both paths: the caller gets the service's text, or the literal
			// "ERROR" from the catch, never this empty default.
			string result = string.Empty;
			try
			{
				State state = this.store.GetState();
				var dataModel = GetDataModel(state).GetContainer<IConnectionPoint>();
				IIdeaProject ideaProject = state.ToIIdeaProject();
				var conn = dataModel.Elements[connectionId];
				string connJson = ideaProject.GetDataStorage().Files.ReadText(string.Format("{0}", conn.Id));

				// Same read path as GetConnectionModel, but this service call returns the
				// connection as text instead of a ConnectionData object.
				Task<string> connectionTask = this.ConnectionCalcService.GetConnectionData2(connJson);
				connectionTask.Wait();
				result = connectionTask.Result;
			}
			catch (Exception ex)
			{
				logger.LogError(string.Format("GetConnectionModel connectionId {0}", connectionId), ex);
				result = "ERROR";
			}

			return result;
		}

		/// <summary>
		/// Returns null for a null state; otherwise the application state helper resolves the data
		/// model.
		/// </summary>
		private static IContainerStorage GetDataModel(State state)
		{
			if (state == null)
			{
				return null;
			}

			return ApplicationState.GetDataModel(state);
		}

		/// <summary>
		/// Only sets isDisposed the first time; later calls do nothing, and nothing is released
		/// here.
		/// </summary>
		protected virtual void CloseWindow(bool disposing)
		{
			if (!this.isDisposed)
			{
				this.isDisposed = true;
			}
		}

		public void Dispose()
		{
			this.CloseWindow(true);
		}
	}
}

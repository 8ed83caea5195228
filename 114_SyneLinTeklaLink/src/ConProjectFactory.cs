/*
 * Turns a Tekla connection (a point, its beams and extra parts) into a ConDataContract project
 * holding one connection with id 1. Both public entry points build a ConnectionDescriptor and hand
 * it to the private CreateProject. That method creates the shared container once, then opens a
 * ConDataProviderService three times in a row, each time from the project as it stands. The first
 * session adds beams, added members, plates, bent plates and notches. The second adds bolts,
 * openings and welds, and the third adds contacts. A running operationId is passed through every
 * step, and the static relationWeldBentPlates list feeds the bent plate welds.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;
using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.Services;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;
using Tekla.Structures.Model;
using Unity;
using PrideZa.Tekla;
using TS = Tekla.Structures.Model;
using T3D = Tekla.Structures.Geometry3d;
using TSG = Tekla.Structures;
using TSM = Tekla.Structures.Model;
using ConnResources = SyneLin.Connections.Properties.Resources;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.TeklaLink
{
	public partial class ConProjectFactory
	{
		internal const double CssUnitScale = 0.001;
		internal const double CoordCheckPrecision = 0.001;
		/// <summary>
		/// Tekla property name strings, assigned in the static constructor; PltThicknessKey and
		/// PlateThicknessKey hold the same text, as do TubeDiameterKey and BoltDiameterKey.
		/// </summary>
		private static readonly string WidthKey;
		private static readonly string HeightKey;
		private static readonly string FlangeThicknessKey;
		private static readonly string FlangeThicknessKey1;
		private static readonly string FlangeThicknessKey2;
		private static readonly string WebThicknessKey;
		private static readonly string WebRadiusKey;
		private static readonly string FlangeRadiusKey;
		private static readonly string TubeDiameterKey;
		private static readonly string PltThicknessKey;
		private static readonly string PlateThicknessKey;
		private static readonly string RoundingRadiusKey;
		private static readonly string EdgeFoldKey;
		private static readonly string BoltGradeKey;
		private static readonly string BoltDiameterKey;
		private static readonly string BoltAssemblyNameKey;
		/// <summary>
		/// Filled in the static constructor: the I-profile list holds six keys, the plate list
		/// holds only WidthKey, and the bolt lists split string keys (grade, type) from the numeric
		/// key (diameter).
		/// </summary>
		private static readonly ArrayList Prof_I_ParamNames;
		private static readonly ArrayList PltThickness_ParamNames;
		private static readonly ArrayList BoltParamStringNames;
		private static readonly ArrayList BoltParamDoubleNames;
		/// <summary>
		/// Global coordinate system at the origin with X and Y as its axes.
		/// </summary>
		private static readonly T3D.CoordinateSystem TeklaGCS;
		private static readonly ConversionService.ConversionService ConversionTables;
		private static IIdeaLogger ideaLogger;
		private const double OnLineTolerance = 0.001;
		private const double DotProdPrecision = 0.0003;
		private const double OnSurfacePrecision = 0.0005;
		/// <summary>
		/// Passed by ref to every CutBeam call, so cut workplane numbering carries on from the main
		/// beams into the added members and across calls on the same instance.
		/// </summary>
		private int cutWorkplaneId = 1;

		/// <summary>
		/// Static and created once in the static constructor, so every instance shares it;
		/// AddWeldsOfBentPlate reads its entries in pairs.
		/// </summary>
		public static List<RelationWeldBentPlate> relationWeldBentPlates { get; set; }

		internal CodeType DesignCode { get; set; }
		internal AmericanSubcode AmericanDesignSubCode { get; set; }

		internal MaterialProvider MatProvider { get; set; }
		internal MissingItemsReport Report { get; set; }

		/// <summary>
		/// The keys are assigned before the lists are filled, because the lists copy the key
		/// values; filling them first would store nulls.
		/// </summary>
		static ConProjectFactory() {
			WidthKey = "WIDTH";
			HeightKey = "HEIGHT";
			FlangeThicknessKey = "FLANGE_THICKNESS";
			FlangeThicknessKey1 = "FLANGE_THICKNESS_1";
			FlangeThicknessKey2 = "FLANGE_THICKNESS_2";
			WebThicknessKey = "WEB_THICKNESS";
			WebRadiusKey = "ROUNDING_RADIUS_1";
			FlangeRadiusKey = "ROUNDING_RADIUS_2";
			TubeDiameterKey = "DIAMETER";
			PltThicknessKey = "PLATE_THICKNESS";
			PlateThicknessKey = "PLATE_THICKNESS";
			RoundingRadiusKey = "ROUNDING_RADIUS";
			EdgeFoldKey = "EDGE_FOLD";
			BoltGradeKey = "GRADE";
			BoltDiameterKey = "DIAMETER";
			BoltAssemblyNameKey = "TYPE";

			ideaLogger = IdeaDiagnostics.GetLogger("tekla.link.conprojfactory");

			Prof_I_ParamNames = new ArrayList();
			Prof_I_ParamNames.Add(WidthKey);
			Prof_I_ParamNames.Add(HeightKey);
			Prof_I_ParamNames.Add(FlangeThicknessKey);
			Prof_I_ParamNames.Add(WebThicknessKey);
			Prof_I_ParamNames.Add(FlangeRadiusKey);
			Prof_I_ParamNames.Add(WebRadiusKey);

			PltThickness_ParamNames = new ArrayList();
			PltThickness_ParamNames.Add(WidthKey);

			BoltParamStringNames = new ArrayList();
			BoltParamStringNames.Add(BoltGradeKey);
			BoltParamStringNames.Add(BoltAssemblyNameKey);
			BoltParamDoubleNames = new ArrayList();
			BoltParamDoubleNames.Add(BoltDiameterKey);

			TeklaGCS = new T3D.CoordinateSystem(new T3D.Point(0.0, 0.0, 0.0), new T3D.Vector(1.0, 0.0, 0.0), new T3D.Vector(0.0, 1.0, 0.0));
			ConversionTables = new ConversionService.ConversionService();

			// The temp directory is set only when none is set yet, so an existing value wins.
			if (string.IsNullOrEmpty(SharedAppData.AppProjectTempDir))
				SharedAppData.AppProjectTempDir = IdeaProject.MainTempDirectory;

			relationWeldBentPlates = new List<RelationWeldBentPlate>();
		}

		/// <summary>
		/// Maps the numeric code: 1 gives AISC with ASD, 2 Canadian, 4 Australian and 5 China; any
		/// other value, such as 0 or 3, falls to Eurocode.
		/// </summary>
		public ConProjectFactory(int designCode) {
			switch (designCode) {
				case 1:
					DesignCode = CodeType.aisc;
					AmericanDesignSubCode = AmericanSubcode.ASD;
					break;
				case 2:
					DesignCode = CodeType.canadian;
					AmericanDesignSubCode = default(AmericanSubcode);
					break;
				case 4:
					DesignCode = CodeType.australian;
					AmericanDesignSubCode = default(AmericanSubcode);
					break;
				case 5:
					DesignCode = CodeType.china;
					AmericanDesignSubCode = default(AmericanSubcode);
					break;
				default:
					DesignCode = CodeType.eurocode;
					AmericanDesignSubCode = default(AmericanSubcode);
					break;
			}
		}

		/// <summary>
		/// Cache keyed by the "profile_material" name, so each section is converted at most once
		/// per project; a null conversion result is not cached and is tried again on the next beam
		/// with the same name.
		/// </summary>
		private static CssDescriptor GetCssDescriptor(CssFactory cssFactory, ConDataContract project, Dictionary<string, CssDescriptor> crossSections, MaterialProvider materialProvider, string strProfName, string strMatName, string cssFullName, MissingItemsReport report) {
			CssDescriptor descriptor;
			if (!crossSections.TryGetValue(cssFullName, out descriptor)) {
				descriptor = CssConverter.Convert(cssFactory, project, materialProvider, strProfName, strMatName, cssFullName, report);
				if (descriptor != null) {
					crossSections.Add(cssFullName, descriptor);
				}
			}
			return descriptor;
		}

		/// <summary>
		/// Write project to file 
		/// </summary>
		/// <param name="fileName">Path of the file the project is written to</param>
		public bool WriteProjectToFile(TS.Model teklaModel, SelectedItemsInTS selectionInTS, string fileName, string from = "") {
			// Converts the selection first, then turns on CheckEquilibrium in every connection
			// header before writing.
			ConDataContract project = this.CreateProjectFromSelection(teklaModel, selectionInTS);
			foreach (var c in project.Connections) {
				c.Value.Header.CheckEquilibrium = true;
			}

			// Writing goes through the overload below; this method returns true whenever it
			// returns, and exceptions pass up to the caller.
			WriteProjectToFile(project, fileName, from);

			return true;
		}

		/// <summary>
		/// Write project to file 
		/// </summary>
		/// <param name="fileName">Path of the file the project is written to</param>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "") {
			// Write 
			ConProjectTools.WriteProjToFile(ideaProjectData, GetProjTempDir(), fileName, true, from);
			return true;
		}

		public ConDataContract CreateProject(TS.Model teklaModel, T3D.Point connectionPoint, IList<TS.Beam> selectedBeams, IList<TS.Part> connectionParts, MissingItemsReport report = null, string projectDir = null) {
			// The report is kept in the Report property, not passed to the private overload; the
			// section conversion, bolts and openings read it from there.
			Report = report;
			var factory = new ConnectionDescriptorFactory();
			var conDescriptor = factory.Create(connectionPoint, selectedBeams, connectionParts);

			return CreateProject(teklaModel, conDescriptor, null, projectDir);
		}

		// Converts Tekla Model to an Idea Project
		internal ConDataContract CreateProjectFromSelection(
			TS.Model teklaModel,
			SelectedItemsInTS selectionInTS
			) {
			// Report is not set here, so conversions use whatever report this instance already
			// holds.
			var factory = new ConnectionDescriptorFactory();
			var conDescriptor = factory.Create(
				selectionInTS.ConnectionPoint,
				selectionInTS.SelectedBeams,
				selectionInTS.ConnectionParts
				);

			return CreateProject(teklaModel, conDescriptor);
		}

		/// <summary>
		/// lCsService and crossSections live only for this call, so section ids and the cache start
		/// fresh for each project.
		/// </summary>
		private ConDataContract CreateProject(TS.Model teklaModel, ConnectionDescriptor conDescriptor, MissingItemsReport report = null, string projectDir = null) {
			var lCsService = new CssFactory();

			// SharedAppData.Container is shared, so this runs only for the first project. The
			// fastener factory is resolved and then registered as an instance so later resolves
			// return that same object, and all storage is set to memory only.
			if (SharedAppData.Container == null) {
				SharedAppData.Container = new Unity.UnityContainer();
				var unitsProvider = new UnitsProvider();
				SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitsProvider);
				var fastLibFact = SharedAppData.Container.Resolve<FastenerLibFactory>();
				SharedAppData.Container.RegisterInstance<FastenerLibFactory>(fastLibFact);

				StorageManager.DefaultStorageType = StorageType.MemoryOnly;
				var prebuiltsManager = new MprlManager.MprlManager(StorageType.MemoryOnly);
				SharedAppData.Container.RegisterInstance<IMprlManager>(prebuiltsManager);

				MprlSimpleService.InitializeDataStorage(StorageType.MemoryOnly);
			}

			// A default project for the design code; the country code and American subcode from
			// the constructor are then set on its project data.
			ConDataContract project = ConDataContract.CreateDefault(DesignCode);
			project.ProjectData.CountryCode = DesignCode;
			project.ProjectData.AmericanSubcode = this.AmericanDesignSubCode;

			Dictionary<string, CssDescriptor> crossSections = new Dictionary<string, CssDescriptor>();

			MatProvider = new MaterialProvider(project, DesignCode);

			var mainConnectionPoint = conDescriptor.MainConnectionPoint.ToMediaPoint();

			//add the connection
			ConnData con = null;
			// The id must be 1, because each service session below fetches its model through
			// project.Connections[1].
			con = ConnData.Default;
			con.Id = 1;

			// The connection name is the sorted Tekla ids of the main beams joined by "-", e.g.
			// beams 57, 12 and 30 give "12-30-57".
			var beamRefIds = conDescriptor.Beams.Select(b => ((TS.Object)b.Beam).Identifier.ID).ToList();
			beamRefIds.Sort();

			con.Header.Name = string.Join("-", beamRefIds.Select(id => id.ToString()));
			con.Header.DesignCode = DesignCode;

			// For AISC the connection header always gets LRFD, whatever subcode the project data
			// holds.
			if (this.DesignCode == CodeType.aisc) {
				con.Header.DesignSubcode = SyneLin.WsLibCssService.AmericanSubcode.LRFD;
			}

			// Both counters start at 1 and are passed on by ref or by return value, so operation
			// and beam ids stay unique across all the steps below.
			int operationId = 1;
			int currentBeamId = 1;
			var serviceCallback = new WsServiceCallbackImpl();
			{
				// The connection is added before the service opens, because the service is started
				// from the serialized project and sees only what it holds at that moment.
				project.Connections.Add(con.Id, con);

				// First session: geometry only, meaning beams, added members, plates, bent plates
				// and notches, in that order.
				using (ConDataProviderService dataService = new ConDataProviderService(serviceCallback)) {
					byte[] openRes;
					IWsService wsService = dataService;
					wsService.BeginOpenService(
						DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
							new WsServiceInitData<ConDataContract> {
								AppName = "Con",
								SubApp = "con",
								RequiredCulture = "en",
								ServiceInitData = project
							}),
						res => { openRes = wsService.EndOpenService(res); }, null);

					IConnectionModel prevModel;
					IConnectionEditorContext editorContext;
					// Gives the model and editor context of connection 1; the context provider
					// built from it is what the command objects use to turn data into library
					// items.
					dataService.GetModel(project.Connections[1].Header.ConnectionID, out prevModel, out editorContext);

					// Set pre-design setting
					CI.ApplicationSettings.PreDesign.IPDSettings pdSettings = dataService.GetPreDesignSettings();
					// If no pre-design settings are returned, the default rounding is used here.
					// The later blocks apply the same fallback.
					var preferredRounding = default(CI.ApplicationSettings.PreDesign.PreferredRounding);
					if (pdSettings != null) {
						preferredRounding = pdSettings.PreferredRounding;
					}

					var connContextProvider = new SelfConnectionEditorContextProvider(
						editorContext.DataWs,
						editorContext.ConnectionModel,
						preferredRounding
						);

					// Main beams go first, so the first converted beam gets id 1 and becomes the
					// bearing member, and BeamIdMap is filled before the later steps look parts
					// up.
					AddBeamsInConnection(
						conDescriptor,
						lCsService,
						project,
						crossSections,
						con,
						ref operationId,
						ref currentBeamId,
						connContextProvider
						);

					AddAddedBeamsInConnection(
						conDescriptor,
						lCsService,
						project,
						crossSections,
						con,
						ref operationId,
						ref currentBeamId,
						connContextProvider
						);

					// Each step returns the next free operation id, which the following step uses
					// as its start.
					operationId = AddPlatesInConnection(
						conDescriptor,
						con,
						operationId,
						connContextProvider
						);

					operationId = AddBentPlatesInConnection(
						conDescriptor,
						con,
						operationId,
						connContextProvider
						);

					operationId = AddNotchesInConnection(conDescriptor, con, operationId, connContextProvider);
				}
				// recreate the DataService to create model with all bolt hole objects
				ideaLogger.LogInformation("Creating Idea connection model");

				// Second session, opened from the project that now holds the first session's
				// commands, so the model it builds includes those parts for bolts, openings and
				// welds to refer to.
				using (ConDataProviderService dataService = new ConDataProviderService(serviceCallback)) {
					byte[] openRes;
					IWsService wsService = dataService;
					wsService.BeginOpenService(
						DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
							new WsServiceInitData<ConDataContract> {
								AppName = "Con",
								SubApp = "con",
								RequiredCulture = "en",
								ServiceInitData = project
							}),
						res => { openRes = wsService.EndOpenService(res); }, null);

					IConnectionModel prevModel;
					IConnectionEditorContext editorContext;
					dataService.GetModel(project.Connections[1].Header.ConnectionID, out prevModel, out editorContext);

					CI.ApplicationSettings.PreDesign.IPDSettings pdSettings = dataService.GetPreDesignSettings();
					SelfConnectionEditorContextProvider connContextProvider = new SelfConnectionEditorContextProvider(
						editorContext.DataWs,
						editorContext.ConnectionModel,
						pdSettings != null ? pdSettings.PreferredRounding : default(CI.ApplicationSettings.PreDesign.PreferredRounding)
						);

					// Bolts come before openings and welds, and prevModel, the model built in this
					// session, is passed to each step.
					operationId = AddBolts(conDescriptor, Report, project, MatProvider, con, operationId, prevModel, connContextProvider);
					operationId = AddOpenings(conDescriptor, Report, project, MatProvider, con, operationId, prevModel, connContextProvider);

					operationId = AddWelds(conDescriptor, project, con, prevModel, connContextProvider, operationId);
					operationId = AddWeldsOfBentPlate(con, connContextProvider, prevModel, operationId);
				}

				// Third session: the model now includes bolts and welds, and contacts are added
				// last on top of it.
				using (ConDataProviderService dataService = new ConDataProviderService(serviceCallback)) {
					byte[] openRes;
					IWsService wsService = dataService;
					wsService.BeginOpenService(
						DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
							new WsServiceInitData<ConDataContract> {
								AppName = "Con",
								SubApp = "con",
								RequiredCulture = "en",
								ServiceInitData = project
							}),
						res => { openRes = wsService.EndOpenService(res); }, null);

					IConnectionModel prevModel;
					IConnectionEditorContext editorContext;
					dataService.GetModel(project.Connections[1].Header.ConnectionID, out prevModel, out editorContext);

					CI.ApplicationSettings.PreDesign.IPDSettings pdSettings = dataService.GetPreDesignSettings();
					SelfConnectionEditorContextProvider connContextProvider = new SelfConnectionEditorContextProvider(
						editorContext.DataWs,
						editorContext.ConnectionModel,
						pdSettings != null ? pdSettings.PreferredRounding : default(CI.ApplicationSettings.PreDesign.PreferredRounding)
						);

					ideaLogger.LogInformation("Adding bolts");

					operationId = AddContacts(con, prevModel, connContextProvider, operationId);
				}
			}
			return project;
		}

		/// <summary>
		/// Walks relationWeldBentPlates two entries at a time. Entry i gives the welded edge, its
		/// plate and the weld size (its Thickness); entry i+1 gives the surface edge and plate. For
		/// example, five entries give welds for (0,1) and (2,3), and entry 4 gets none. Welds are
		/// named from 1 on each call, and the method returns the next free operation id.
		/// </summary>
		private int AddWeldsOfBentPlate(ConnData connectionData, IConnectionEditorContextProvider contextProvider, IConnectionModel model, int OperationId) {
			IConnectionEditorContext context = contextProvider.ActualContext;
			int weldNumber = 1;
			List<RelationWeldBentPlate> relations = relationWeldBentPlates;
			for (int i = 0; i < relations.Count; i += 2) {
				LibCommandItem<GeneralWeldData> weldCmd = new GeneralWeldLibCmd(contextProvider);
				var weldData = new GeneralWeldData();
				var weld = new WeldData();
				weld.Size = relations[i].Thickness;
				weld.WeldType = WeldTypeCode.Square;
				weldData.WeldPlacement = GeneralWeldPlacement.EdgeToSurface;
				weldData.Weld = weld;
				weldData.WeldedEdgeIndexes.Add(relations[i].EdgeInx);
				// Only a full pair makes a weld; a trailing unpaired entry is skipped without
				// using an operation id.
				if (i + 1 != relations.Count) {
					weldData.SurfaceEdgeInx = relations[i + 1].EdgeInx;
					// The plates are referred to by the operation ids that created them, so those
					// plate operations must already be in the connection.
					weldData.WeldedPlateEdgePath = string.Format("PartByOperationId({0})", relations[i].OperationId);
					weldData.WeldedPlateSurfacePath = string.Format("PartByOperationId({0})", relations[i + 1].OperationId);
					LibItemData libData = weldCmd.GetDefaultLibData();
					weldCmd.FromCM(libData, weldData, context);
					OpCommandData opCommand = OpCommandData.Default;
					opCommand.Data = libData;
					opCommand.CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid;
					opCommand.Id = OperationId;
					opCommand.Name = "Weld BentPlate " + weldNumber.ToString();
					connectionData.OpCommands.Add(OperationId, opCommand);
					OperationId++;
					weldNumber++;
				}
			}
			return OperationId;
		}

		/// <summary>
		/// Each main beam becomes a zero-length segment in connectionData.Beams, followed by its
		/// cuts. Beam ids count up from currentBeamId, and the count advances only for beams whose
		/// section converted.
		/// </summary>
		private void AddBeamsInConnection(ConnectionDescriptor conDescriptor, CssFactory cssFactory, ConDataContract project, Dictionary<string, CssDescriptor> crossSections, ConnData connectionData, ref int operationId, ref int currentBeamId, IConnectionEditorContextProvider contextProvider) {
			var connectionPoint = conDescriptor.MainConnectionPoint.ToMediaPoint();
			foreach (BeamDescriptor beamDescriptor in conDescriptor.Beams) {
				TS.Beam beam = beamDescriptor.Beam;
				string profileName = beam.Profile.ProfileString;
				string materialName = beam.Material.MaterialString;
				// The cache key joins profile and material, e.g. "HEA200_S355".
				string cssFullName = string.Format("{0}_{1}", profileName, materialName);
				ideaLogger.LogInformation(string.Format("Adding beam id {0}, Material : {1}, Css : {2}.", beam.Identifier.ID, profileName, materialName));

				CssDescriptor cssDescriptor = GetCssDescriptor(cssFactory, project, crossSections, MatProvider, profileName, materialName, cssFullName, Report);
				// An unsupported profile skips the beam without using a beam id, so the ids of the
				// beams that remain are consecutive.
				if (cssDescriptor == null) {
					ideaLogger.LogError(string.Format("Can not import beam - unsupported profile on memeber id {0}, Material : {1}, Css : {2}", currentBeamId, profileName, materialName));
					continue;
				}

				var beamData = ConModeler.ConnectionPlugIn.BeamData.Default;
				beamData.Name = string.Format("{0} (1)", beam.Name, currentBeamId);
				beamData.Id = currentBeamId;
				// Only the beam that gets id 1 is marked as bearing.
				if (currentBeamId == 1) {
					beamData.IsBearing = true;
				}
				beamData.CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid;

				LibCommandItem<CreateSegmentCommandData> segmentCmd = new SegmentLibCmd(contextProvider);
				var segmentData = new CreateSegmentCommandData();
				segmentData.CrossSectionType = "#" + cssDescriptor.IdeaId.ToString();
				segmentData.Length = 0.0;
				// A continuous beam is inserted at 0.5 along its reference line and any other beam
				// at 0.0.
				if (beamDescriptor.IsContinuous) {
					segmentData.InsertPointOnRefLine = 0.5;
				} else {
					segmentData.InsertPointOnRefLine = 0.0;
				}
				segmentData.AngleAlpha = beamDescriptor.Alpha;
				segmentData.AngleBeta = beamDescriptor.Beta;
				segmentData.RotationRx = beamDescriptor.RotationX;
				// Circular hollow sections get a tube end cut at the segment end.
				if (cssDescriptor.IdeaCss != null && cssDescriptor.IdeaCss.CrossSectionType == CrossSectionType.CHSg) {
					segmentData.SegmentEndBehavior = BeamSegmentEndFlags.TubeEndCut;
				}
				// The defaults are MirrorY false and MirrorZ true; a beam with opposite
				// orientation flips MirrorZ to false.
				segmentData.MirrorY = false;
				segmentData.MirrorZ = true;
				if (beamDescriptor.IsOpositeOrient) {
					segmentData.MirrorZ = !segmentData.MirrorZ;
				}

				// The centre of gravity is moved into the segment's Y and Z axes with signs taken
				// from the mirror flags. With CoG (10, -5) and MirrorZ true, the offset is (0, 10,
				// 5); with MirrorZ false it is (0, -10, 5).
				var cogOffset = new Vector3D(
					0.0,
					(segmentData.MirrorZ ? 1 : -1) * cssDescriptor.CenterOfGravity.X,
					(segmentData.MirrorY ? 1 : -1) * cssDescriptor.CenterOfGravity.Y);
				// Begin and end get the same eccentricity: the beam's own offset plus the CoG
				// offset.
				segmentData.EccentricityEndY = segmentData.EccentricityBeginY = beamDescriptor.EccentricityY + cogOffset.Y;
				segmentData.EccentricityEndZ = segmentData.EccentricityBeginZ = beamDescriptor.EccentricityZ + cogOffset.Z;
				// The CoG offset is also kept in global coordinates on the descriptor, for use
				// after this method.
				beamDescriptor.CentOfGravityOffsetGCS = beamDescriptor.LcsSegmentMatrix.TransformToGCS(cogOffset);

				LibItemData libData = segmentCmd.GetDefaultLibData();
				segmentCmd.FromCM(libData, segmentData, null);
				beamData.Data = libData;
				beamData.Id = currentBeamId;
				// This replaces the name set above with the localized segment label and the beam
				// id.
				beamData.Name = string.Format("{0} {1}", ConnResources.BeamSegment, currentBeamId);
				connectionData.Beams.Add(currentBeamId, beamData);
				// Maps the Tekla identifier to the new beam id, so later steps can find the
				// connection beam for a Tekla part.
				conDescriptor.BeamIdMap.Add(beam.Identifier, currentBeamId);
				currentBeamId++;

				ideaLogger.LogInformation(string.Format("Cuts of beam id {0}.", beam.Identifier.ID));
				// Cuts are added after the beam is registered; CutBeam returns the next operation
				// id and moves cutWorkplaneId on.
				operationId = CutBeam(ref connectionPoint, connectionData, operationId, beamDescriptor, beamData.Id, contextProvider, ref cutWorkplaneId);
			}
		}

		/// <summary>
		/// Added members are stored as operations in OpCommands, not in Beams, each followed by its
		/// cuts.
		/// </summary>
		private void AddAddedBeamsInConnection(ConnectionDescriptor conDescriptor, CssFactory cssFactory, ConDataContract project, Dictionary<string, CssDescriptor> crossSections, ConnData connectionData, ref int operationId, ref int currentBeamId, IConnectionEditorContextProvider contextProvider) {
			ideaLogger.LogInformation("Adding added members");
			var connectionPoint = conDescriptor.MainConnectionPoint.ToMediaPoint();
			int memberNumber = 1;
			foreach (BeamDescriptor beamDescriptor in conDescriptor.AddedBeams) {
				TS.Beam beam = beamDescriptor.Beam;
				string profileName = beam.Profile.ProfileString;
				string materialName = beam.Material.MaterialString;
				string cssFullName = string.Format("{0}_{1}", profileName, materialName);
				ideaLogger.LogInformation(string.Format("Adding beam id {0}, Material : {1}, Css : {2}.", beam.Identifier.ID, profileName, materialName));

				CssDescriptor cssDescriptor;
				// An exception during section conversion skips the member without logging, while a
				// null result is logged and then skipped.
				try {
					cssDescriptor = GetCssDescriptor(cssFactory, project, crossSections, MatProvider, profileName, materialName, cssFullName, Report);
				} catch {
					continue;
				}

				if (cssDescriptor == null) {
					ideaLogger.LogError(string.Format("Can not import Added meber - unsupported profile on memeber id {0}, Material : {1}, Css : {2}", beam.Identifier.ID, profileName, materialName));
					continue;
				}

				OpCommandData opCommand = OpCommandData.Default;
				opCommand.Name = string.Format("{0} {1}", ConnResources.CmdName_AddedMemberHeader, currentBeamId);
				opCommand.Id = currentBeamId;
				opCommand.CommandId = ConnectionCmdTypes.AddedMemberCommandGuid;

				LibCommandItem<AddedMemberData> addedMemberCmd = new AddedMemberCmd(contextProvider);
				var memberData = new AddedMemberData();
				memberData.CrossSectionType = "#" + cssDescriptor.IdeaId.ToString();
				// The member runs over its full length, from 0.0 to Length.
				memberData.Length = beamDescriptor.Length;
				memberData.AngleAlpha = beamDescriptor.Alpha;
				memberData.AngleBeta = beamDescriptor.Beta;
				memberData.RotationRx = beamDescriptor.RotationX;
				memberData.AddedMemberLen1 = 0.0;
				memberData.AddedMemberLen2 = beamDescriptor.Length;
				memberData.MirrorY = false;
				memberData.MirrorZ = true;
				if (beamDescriptor.IsOpositeOrient) {
					memberData.MirrorZ = !memberData.MirrorZ;
				}

				var cogOffset = new Vector3D(
					0.0,
					(memberData.MirrorZ ? 1 : -1) * cssDescriptor.CenterOfGravity.X,
					(memberData.MirrorY ? 1 : -1) * cssDescriptor.CenterOfGravity.Y);
				// Only the begin eccentricities are set for added members.
				memberData.EccentricityBeginY = beamDescriptor.EccentricityY + cogOffset.Y;
				memberData.EccentricityBeginZ = beamDescriptor.EccentricityZ + cogOffset.Z;
				beamDescriptor.CentOfGravityOffsetGCS = beamDescriptor.LcsSegmentMatrix.TransformToGCS(cogOffset);
				memberData.InsertPtX = beamDescriptor.InsertPoint.X;
				memberData.InsertPtY = beamDescriptor.InsertPoint.Y;
				memberData.InsertPtZ = beamDescriptor.InsertPoint.Z;

				LibItemData libData = addedMemberCmd.GetDefaultLibData();
				addedMemberCmd.FromCM(libData, memberData, null);
				opCommand.Data = libData;
				// The operation id and the name set just above are replaced here; the name is
				// numbered by memberNumber, which counts added members from 1.
				opCommand.Id = operationId;
				opCommand.Name = string.Format("{0} {1}", ConnResources.StiffeningMember, memberNumber);
				connectionData.OpCommands.Add(operationId, opCommand);

				// The map value is the operation id plus 0x40000000, e.g. operation 7 maps to
				// 1073741831, keeping it far above the consecutive beam ids.
				int addedMemberId = operationId + 0x40000000;
				conDescriptor.BeamIdMap.Add(beamDescriptor.Beam.Identifier, addedMemberId);
				// currentBeamId still advances here, although added members are not keyed by it.
				currentBeamId++;
				operationId++;
				memberNumber++;

				// Cuts for the added member are issued against the offset id stored in BeamIdMap.
				operationId = CutBeam(ref connectionPoint, connectionData, operationId, beamDescriptor, addedMemberId, contextProvider, ref cutWorkplaneId);
			}
		}
	}
}

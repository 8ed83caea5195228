/*
 * Holds the editable state of one connection model as wrapper dictionaries, one per data category,
 * and changes it through recorder transactions. The constructor creates and registers every
 * collection and publishes the instance in the dependency container. InitializeData then fills the
 * collections from a ConnectionDataContract. Most edit methods open a Recorder transaction, change
 * one or more collections, and save it, so each edit is recorded as a unit. Report setup, code
 * setup and header are single items stored under id 1. The static OperationtTable supplies the
 * caption used to name new operation commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Common.PlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Base implementations
	/// </summary>
	public class ConnectionEditorWr : WrDataRecorder<ConnectionDataContract>, IConnectionEditorWr
	{
		/// <summary>
		/// Single-item collection; the ReportSetup property always reads the entry with id 1.
		/// </summary>
		private DiWrapperDictionary<ReportSetupData, ReportSetupWr> myReportSetup;
		/// <summary>
		/// Holds exactly one header, put under key 1 by InitializeData and read back by HeaderData.
		/// </summary>
		private DiWrapperDictionary<ConnectionHeaderData, ConnHeaderDataWr> myHeaderData;
		/// <summary>
		/// Single-item collection; CloneDodeSetup and ChangeCodeSetup both work on the entry with
		/// id 1.
		/// </summary>
		private DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>> myCodeSetup;

		/// <summary>
		/// Caption and icon of each operation type
		/// </summary>
		public static Dictionary<Guid, Tuple<string, string>> OperationtTable;

		/// <summary>
		/// Fills the operation table once per AppDomain, before any instance or static member is
		/// used.
		/// </summary>
		static ConnectionEditorWr()
		{
			// Several command ids share one caption and icon. NameForNewOpCommand numbers names
			// per command id, not per caption, so two such ids can produce candidates with the
			// same base text.
			OperationtTable = new Dictionary<Guid, Tuple<string, string>>()
			{
				{ ConnectionCmdTypes.CreateBasePlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_BasePlt, "CmdBasePlate.png") },
				{ ConnectionCmdTypes.ColumnWidenerCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Widener, "CmdWidener.png") },
				{ ConnectionCmdTypes.CutBeamByBeamCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_CutBeam, "CmdBeamCuts.png") },
				{ ConnectionCmdTypes.CutPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_CutPlate, "CmdCutPlate.png") },
				{ ConnectionCmdTypes.StiffenerCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Stiffener, "CmdStiffener.png") },
				{ ConnectionCmdTypes.CreateRibCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Rib, "CmdRib.png") },
				{ ConnectionCmdTypes.GussetPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Gusset, "CmdGusset.png") },
				{ ConnectionCmdTypes.GussetCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Gusset, "CmdGusset.png") },
				{ ConnectionCmdTypes.GussetCommand3Guid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Gusset, "CmdGusset.png") },
				{ ConnectionCmdTypes.PlateOpeningCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Opening, "CmdOpening.png") },
				{ ConnectionCmdTypes.Plate2PlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Plate2Plate, "CmdPlate2Plate.png") },
				{ ConnectionCmdTypes.EndPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_EndPlate, "CmdEndPlate.png") },
				{ ConnectionCmdTypes.EndPlateOnFlangesCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_ShiftedEndPlate, "CmdEndPlateOnFlanges.png") },
				{ ConnectionCmdTypes.FinPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_FinPlate, "CmdFinPlate.png") },
				{ ConnectionCmdTypes.FinPlateCommand2Guid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_FinPlate, "CmdFinPlate.png") },
				{ ConnectionCmdTypes.BeamSegmentStubCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_BeamSegmentStub, "CmdStub.png") },
				{ ConnectionCmdTypes.ConnectorGridCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_ConnectorGrid, "CmdBoltGrid.png") },
				{ ConnectionCmdTypes.CreateSpliceCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Splice, "CmdSplicePlate.png") },
				{ ConnectionCmdTypes.TonguePlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_TonguePlate, "CmdTonguePlate.png") },
				{ ConnectionCmdTypes.TonguePlateCommand2Guid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_TonguePlate, "CmdTonguePlate.png") },
				{ ConnectionCmdTypes.GeneralPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_GeneralPlate, "CmdGeneralPlate.png") },
				{ ConnectionCmdTypes.CleatCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Cleat, "CmdCleat.png") },
				{ ConnectionCmdTypes.WorkPlaneCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_WorkPlane, "CmdWorkPlane.png") },
				{ ConnectionCmdTypes.GeneralWeldCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_GeneralWeldCaption, "CmdGeneralWeld.png") },
				{ ConnectionCmdTypes.AddedMemberCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_AddedMember, "CmdAddedMember.png") },
				{ ConnectionCmdTypes.CutBeamCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_CutBeam, "CmdBeamCuts.png") },
				{ ConnectionCmdTypes.SolidCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_Solid, "CmdSolid.png") },
				{ ConnectionCmdTypes.TimberGussetPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_TimberGussetPlate, "CmdTimberGussetPlate.png") },
				{ ConnectionCmdTypes.TimberConnectingPlateCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_TimberConnectiongPlate, "CmdTimberConnectingPlate.png") },
				{ ConnectionCmdTypes.LineSupportCommandGuid, new Tuple<string, string>(ConModeler.Properties.Resource.Cmd_LineSupport, "CmdLSUP.png") },
			};
		}

		/// <summary>
		/// Each collection is built on the shared Context and a type identifier string, then
		/// registered with the base recorder. Collections that are never registered do not take
		/// part in InitializeData or in recording.
		/// </summary>
		public ConnectionEditorWr(IUrService ur, IDalWsDataRecorder dr) : base(ur, dr)
        {
			// Beams go first; AddBeam relies on Beams.Count and FutureItemId from this collection.
			Beams = new DiWrapperDictionary<BeamData, BeamWr>(Context, null, TypeIdent.Beam.ToString());
			RegistreWrapperCollection(Beams);

			Loads = new DiWrapperDictionary<LoadEffectData, LoadEffectDataWr>(Context, null, TypeIdent.LoadEffect.ToString());
			RegistreWrapperCollection(Loads);

			Parameters = new DiWrapperDictionary<ParameterData, ParameterWr>(Context, null, TypeIdent.Parameter.ToString());
			RegistreWrapperCollection(Parameters);

			ParamModelLinks = new DiWrapperDictionary<ParameterModelLink, ParameterModelLinkWr>(Context, null, TypeIdent.ParameterModelLink.ToString());
			RegistreWrapperCollection(ParamModelLinks);

			// Forces and ForcesPercentage use the same data type under different identifiers.
			// ZeroInternalForce addresses both with the same id.
			Forces = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(Context, null, TypeIdent.InternalForces.ToString(), false);
			RegistreWrapperCollection(Forces);

			ForcesPercentage = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(Context, null, TypeIdent.InternalForcesPercentage.ToString(), false);
			RegistreWrapperCollection(ForcesPercentage);

			OpCommands = new DiWrapperDictionary<OpCommandData, OpCommandWr>(Context, null, TypeIdent.OperationCommand.ToString());
			RegistreWrapperCollection(OpCommands);

            // This collection and ClippingBox use literal identifier strings instead of TypeIdent
            // values.
            DissipativeZones = new DiWrapperDictionary<DissipativeItemData, DissipativeItemWr>(Context, null, "cnDissipativeItem");
            RegistreWrapperCollection(DissipativeZones);

			Materials = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(Context, null, TypeIdent.Material.ToString());
			RegistreWrapperCollection(Materials);

			CrossSections = new DiWrapperDictionary<CrossSectionData, CssDiWrapper>(Context, null, TypeIdent.CrossSection.ToString());
			RegistreWrapperCollection(CrossSections);

			BoltAssembly = new DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr>(Context, null, TypeIdent.BoltAssembly.ToString());
			RegistreWrapperCollection(BoltAssembly);

			myReportSetup = new DiWrapperDictionary<ReportSetupData, ReportSetupWr>(Context, null, TypeIdent.ProtocolSetup.ToString());
			RegistreWrapperCollection(myReportSetup);

			myCodeSetup = new DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>>(Context, null, TypeIdent.CodeSetup.ToString());
			RegistreWrapperCollection(myCodeSetup);

			// The header collection, like Forces and ForcesPercentage, is built with an extra
			// false argument.
			myHeaderData = new DiWrapperDictionary<ConnectionHeaderData, ConnHeaderDataWr>(Context, null, TypeIdent.ConnectionHeader.ToString(), false);
			RegistreWrapperCollection(myHeaderData);

			ClippingBox = new DiWrapperDictionary<ClippingBoxData, ClippingBoxWr>(Context, null, "cnClippingBox");
			RegistreWrapperCollection(ClippingBox);

			// Registers this instance in the container under both interfaces, so later resolutions
			// in the same Context get this object.
			Context.RegisterInstance<IConnectionEditorWr>(this);
			Context.RegisterInstance<IWrDataRecorder>(this);
		}

		/// <summary>
		/// Returns null when the base recorder's DAL is not an IConnectionEditorDAL, because the
		/// cast uses "as".
		/// </summary>
		public IConnectionEditorDAL Dal
		{
			get { return base.DalRecorder as IConnectionEditorDAL; }
		}

		#region Collections

		/// <summary>
		/// Material Library
		/// </summary>
		public DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; private set; }

		/// <summary>
		/// Standard Cross Section Library collection
		/// </summary>
		public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections { get; private set; }

		/// <summary>
		/// Bolt Asemblies Library collection
		/// </summary>
		public DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr> BoltAssembly { get; private set; }

		/// <summary>
		/// Beam collection
		/// </summary>
		public DiWrapperDictionary<BeamData, BeamWr> Beams { get; private set; }

		/// <summary>
		/// Load effects
		/// </summary>
		public DiWrapperDictionary<LoadEffectData, LoadEffectDataWr> Loads { get; private set; }

		/// <summary>
		/// Parameter
		/// </summary>
		public DiWrapperDictionary<ParameterData, ParameterWr> Parameters { get; private set; }

		/// <summary>
		/// Links between parameters and model
		/// </summary>
		public DiWrapperDictionary<ParameterModelLink, ParameterModelLinkWr> ParamModelLinks { get; private set; }

		/// <summary>
		/// Load or resistance of internal forces.
		/// </summary>
		public DiWrapperDictionary<InternalForcesData, InternalForcesDataWr> Forces { get; private set; }


		/// <summary>
		/// Percentage of Load or resistance of internal forces.
		/// </summary>
		public DiWrapperDictionary<InternalForcesData, InternalForcesDataWr> ForcesPercentage { get; private set; }

		/// <summary>
		/// Operation commands
		/// </summary>
		public DiWrapperDictionary<OpCommandData, OpCommandWr> OpCommands { get; private set; }

        /// <summary>
        /// Dissipative Zones
        /// </summary>
        public DiWrapperDictionary<DissipativeItemData, DissipativeItemWr> DissipativeZones { get; }

		/// <summary>
		/// Clipping box
		/// </summary>
		public DiWrapperDictionary<ClippingBoxData, ClippingBoxWr> ClippingBox { get; }

		#endregion Collections

		#region Public properties

		/// <summary>
		/// Report setup property
		/// </summary>
		public ReportSetupWr ReportSetup
		{
			// Returns the report setup stored under id 1; InitializeData must have run for it to
			// exist.
			get
			{
				return myReportSetup.GetAt(1);
			}
		}
		/// <summary>
		/// Connection header information
		/// </summary>
		public ConnHeaderDataWr HeaderData
		{
			// Returns the header under id 1, the key InitializeData assigns when it wraps the
			// contract's single header.
			get
			{
				return myHeaderData.GetAt(1);
			}
		}

		/// <summary>
		/// Clone of the code setup
		/// </summary>
		public IDiWrapper CloneDodeSetup
		{
			// Returns a clone of the code setup under id 1, so changes to the clone do not affect
			// the stored item until ChangeCodeSetup copies them back.
			get
			{
				return myCodeSetup.CloneAt(1);
			}
		}

		#endregion Public properties

		#region Events

		/// <summary>
		/// The override has an empty body, so collection change notifications cause no action in
		/// this class.
		/// </summary>
		public override void OnDataChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
		{
		}

		#endregion Events

		/// <summary>
		/// Runs the base initialisation first, then points each collection at its part of the
		/// contract.
		/// </summary>
		public override void InitializeData(ConnectionDataContract dataInput)
		{
			base.InitializeData(dataInput);

			Beams.UpdateSource(dataInput.Beams);
			Loads.UpdateSource(dataInput.Loads);
			Parameters.UpdateSource(dataInput.Parameters);
			ParamModelLinks.UpdateSource(dataInput.ParamModelLinks);
			Forces.UpdateSource(dataInput.Forces);
			ForcesPercentage.UpdateSource(dataInput.ForcesPercentage);
			OpCommands.UpdateSource(dataInput.OpCommands);
			DissipativeZones.UpdateSource(dataInput.DissipativeZones);
            Materials.UpdateSource(dataInput.Materials);
			CrossSections.UpdateSource(dataInput.CrossSections);
			BoltAssembly.UpdateSource(dataInput.BoltAssembly);
			// The report setup source must be loaded before the next step, because ReportSetup
			// reads item 1 from this collection.
			myReportSetup.UpdateSource(dataInput.ReportSetup);
			ClippingBox.UpdateSource(dataInput.ClippingBox);

			// Every report setup loaded into this editor is marked as not the main report.
			ReportSetup.IsMainReport = false;

			myCodeSetup.UpdateSource(dataInput.CodeSetup);

			// The contract holds one header object, not a dictionary, so it is wrapped under key 1
			// to match HeaderData and GetAt(1).
			myHeaderData.UpdateSource(new Dictionary<int, ConnectionHeaderData>() { { 1, dataInput.HeaderData } });
		}

		/// <summary>
		/// Prefers the first material in the model data whose type matches. Otherwise it builds a
		/// default of that type using the code type of the first material in the Materials list. If
		/// that list is empty, First() throws InvalidOperationException.
		/// </summary>
		public MaterialMprlData GetDefaultMaterial(MaterialType prefered)
		{
			MaterialData mat = Data.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == prefered);
			if (mat != null)
				return mat.IdMprl;
			else
			{
				return MaterialMprlData.DefaultMaterial(this.Materials.List.First().CodeType, prefered);
			}
			
		}

		/// <summary>
		/// When isRecorder is false, the call joins whatever transaction the caller has open;
		/// AddOpCommand uses it that way.
		/// </summary>
		public int AddMaterial(MaterialMprlData mat, bool isRecorder = false)
		{
			if (isRecorder)
			{ 
				Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "AddMat")); 
			}

			// Returns the index produced by MaterialTestAndAdd, so callers can refer to the stored
			// material.
			int index = Materials.MaterialTestAndAdd(mat, false);
			if (isRecorder)
			{
				Recorder.Save();
			}

			return index;
		}

		/// <summary>
		/// Opens its own transaction and adds one beam. The beam is either a modified clone of src
		/// or a new default when src is null.
		/// </summary>
		internal int AddBeam(BeamWr src)
		{
            Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "AddBeam"));
			BeamData pattern;
			if (src != null)
			{
				// Works on a clone so the source beam's data is not changed.
				pattern = src.CloneValue();

				// A copied beam never inherits the bearing flag; only the first beam in an empty
				// collection becomes bearing.
				pattern.IsBearing = false;

				pattern.Data.WriteEnum<AlignmentType>(30, AlignmentType.Straight);

				pattern.Data.WriteObject<PlateWithSideCmdProp>(31, new PlateWithSideCmdProp() { ActualId = 0, PlateSide = PlateSideCode.INTERNAL });
				pattern.Data.WriteObject<PlateWithSideCmdProp>(32, new PlateWithSideCmdProp() { ActualId = 0, PlateSide = PlateSideCode.INTERNAL });

				// Reads the placement from the source, not the clone. A source placed by
				// ReferenceLine1 is switched to ChangeLength, with the insert point at the
				// cross-section centre.
				if (src.Data.ReadEnum<PlacementDefinitionType>(21) == PlacementDefinitionType.ReferenceLine1)
				{
					pattern.Data.WriteEnum<PlacementDefinitionType>(21, PlacementDefinitionType.ChangeLength);
					pattern.Data.WriteEnum<SegInsertPointType>(26, SegInsertPointType.CenterOfCrossSection);
				}

				// The item data is copied out, stamped with the id the next added beam will get,
				// then assigned back to the clone.
				LibItemData data = pattern.Data;
				LibCommandItemExtension.SetOperationID(data, this.Beams.FutureItemId);
				pattern.Data = data;
			}
			else
			{
				pattern = new BeamData();
			}

			// 1. beam is bearing
			if(Beams.Count == 0)
			{
				pattern.IsBearing = true;
			}

			BeamWr node = new BeamWr(null);
			// Names use the future id: with FutureItemId 3 the beam is named "M3". Every added
			// beam is created under the segment command id, whatever the source had.
			pattern.Name = "M" + Beams.FutureItemId.ToString();
			pattern.CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid;
			node.Initialize(pattern, 0, null);
			int axWr = Beams.AddItem(node);

			// Pushes wrapper changes back into the source data before the transaction is saved.
			if (node.IsChanged)
				node.WriteToSource();
			Recorder.Save();

			return axWr;

		}

		/// <summary>
		/// Creates one clipping box for the given entity, identified the same way CanAddClippingBox
		/// and DeleteClippingBox look it up, and names the box after the entity.
		/// </summary>
		internal int AddClippingBox(DataContract.CMEntityInfo plate)
		{
		 	Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "AddClippingBox"));
			SelectOpCmdWithFilterSwitchProp idPlate = CreatePlateIndetificator(plate);
			
			ClippingBoxData pattern = ClippingBoxData.Default;
			pattern.PlateIdent = idPlate;
			pattern.Name = plate.Name;
			ClippingBoxWr wr = new ClippingBoxWr(null);
			wr.Initialize(pattern, 0, null);
			int index = ClippingBox.AddItem(wr);
			Recorder.Save();
			return index;
		}

		/// <summary>
		/// True when no clipping box matches both the part type and the id that
		/// CreatePlateIndetificator derives for this entity.
		/// </summary>
		internal bool CanAddClippingBox(DataContract.CMEntityInfo plate)
		{
			SelectOpCmdWithFilterSwitchProp pltIdent = CreatePlateIndetificator(plate);
			return !ClippingBox.List.Any(en => en.PlateIdent.PartType == pltIdent.PartType && en.PlateIdent.ActualId == pltIdent.ActualId);
		}

		/// <summary>
		/// Opens a transaction only when a matching box exists, so a call for an entity without a
		/// box records nothing.
		/// </summary>
		internal void DeleteClippingBox(CMEntityInfo plate)
		{
			SelectOpCmdWithFilterSwitchProp pltIdent = CreatePlateIndetificator(plate);
			ClippingBoxWr clippingBox = ClippingBox.List.FirstOrDefault(en => en.PlateIdent.PartType == pltIdent.PartType && en.PlateIdent.ActualId == pltIdent.ActualId);
			if(clippingBox != null)
			{
				Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "DeleteClippingBox"));
				ClippingBox.DeleteItem(clippingBox);
				Recorder.Save();
			}
		}

		/// <summary>
		/// Exactly the inverse of CanAddClippingBox: true when a box already exists for the entity.
		/// </summary>
		internal bool CanDeleteClippingBox(CMEntityInfo plate)
		{
			return !CanAddClippingBox(plate);
		}

		/// <summary>
		/// Builds the key that clipping boxes are matched on. Two entities can share an ActualId
		/// under different part types without colliding, because matching checks both fields.
		/// </summary>
		private SelectOpCmdWithFilterSwitchProp CreatePlateIndetificator(CMEntityInfo plate)
		{
			SelectOpCmdWithFilterSwitchProp pltIdent = new SelectOpCmdWithFilterSwitchProp();
			// A beam plate with a positive parent id is keyed by a composite of beam id and plate
			// index with part type Beam. Any other entity is keyed by an id combined from its
			// operation id and sub-id, with part type Command.
			if (plate.EntityType == DataContract.EntityType.BeamPlate && plate.ParentEntityID > 0)
			{
				pltIdent.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(plate.ParentEntityID, plate.PlateIndex);
				pltIdent.PartType = RequiredPartType.Beam;
			}
			else
			{
				pltIdent.ActualId = (int)ConnectionModelTools.GetIdentifier((uint)plate.OperationID, (uint)plate.OperationSubID);
				pltIdent.PartType = RequiredPartType.Command;
			}

			return pltIdent;
		}

		/// <summary>
		/// Adds one operation command, either cloned from src without its AddData or created empty
		/// with the id parsed from idCommand.
		/// </summary>
		internal void AddOpCommand(OpCommandWr src, string idCommand)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "AddCmd"));

			// -------create Command-------------
			OpCommandData pattern;
			if (src != null)
			{
				// When src is given, the clone keeps src's CommandId; idCommand is then only used
				// for the material check below.
				pattern = src.CloneValue();
				pattern.Data.AddData = null;
			}
			else
			{
				pattern = new OpCommandData();
				pattern.CommandId = new Guid(idCommand);
			}

			// For these two command ids, a default steel material is added inside the same
			// transaction when the model has no steel material yet.
			if (idCommand == "56f869bd-ee80-473a-ba50-ba63d11b1268" ||
					 idCommand == "484ca5b7-3b1d-47e0-af63-b4d37a508a9d")
			{

				// if create Fin plate and dont not exist material then AddMaterial default
				if (Materials.List.FirstOrDefault(m => m.MatType == MaterialType.TpSteel) == null)
				{
					AddMaterial( GetDefaultMaterial(MaterialType.TpSteel), false);
				}
			}

			// NameForNewOpCommand indexes OperationtTable, so a CommandId missing from the table
			// throws KeyNotFoundException.
			pattern.Name = NameForNewOpCommand(pattern.CommandId);

			OpCommandWr node = new OpCommandWr(null);
			node.Initialize(pattern, 0, null);
			OpCommands.AddItem(node);

			Recorder.Save();

		}

		/// <summary>
		/// Uses the supplied data as is and appends a generated name to whatever Name it already
		/// holds.
		/// </summary>
		internal void AddMissingWeldCommand(OpCommandData opCommandData, string generalWeldCommandId)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "AddCmd"));

			// The name is generated from generalWeldCommandId, not from opCommandData's own
			// CommandId.
			var id = new Guid(generalWeldCommandId);
			opCommandData.Name += NameForNewOpCommand(id);

			OpCommandWr node = new OpCommandWr(null);
			node.Initialize(opCommandData, 0, null);
			OpCommands.AddItem(node);
			
			Recorder.Save();
		}
		/// <summary>
		/// Adds a dissipative item, cloned from src without AddData or taken from the default when
		/// src is null.
		/// </summary>
		internal void AddDissipativeItem(DissipativeItemWr src)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "AddDissipativeItem"));

			DissipativeItemData pattern;
			if (src != null)
			{
				pattern = src.CloneValue();
				pattern.Data.AddData = null;
			}
			else
			{
				pattern = DissipativeItemData.Default;
			}

			// Numbered by the future item id, so the fourth item added gets the resource prefix
			// followed by 4.
			pattern.Name = $"{ConModeler.Properties.Resources.Diss_ItemName}{DissipativeZones.FutureItemId}";
			// The command id comes from the design code's country, overriding any CommandId
			// carried by a cloned src.
			var countryCodeForCommandGuid = CountryCodeExtensions.GetCountryCode(this.HeaderData.DesignCode);
			pattern.CommandId = DissipativeCmdTypes.GetCommandGuid(countryCodeForCommandGuid);

			var node = new DissipativeItemWr(null);
			node.Initialize(pattern, 0, null);
			DissipativeZones.AddItem(node);

			Recorder.Save();
		}

		/// <summary>
		/// Starts at one plus the number of existing commands with the same id, then increases
		/// until no command has that name. Example: two commands of this id named Cap1 and Cap3
		/// give a start of 3; Cap3 is taken, so Cap4 is returned.
		/// </summary>
		private string NameForNewOpCommand(Guid id)
		{
			string candidate = string.Empty;
			int numberInNameSpace = 1;
			foreach (var command in OpCommands.List)
			{
				if (command.CommandId == id)
				{
					numberInNameSpace++;
				}
			}

			string baseName = OperationtTable[id].Item1;
			candidate = baseName + numberInNameSpace.ToString();

			while (OpCommands.List.Any(cmd=> cmd.Name == candidate))
			{
				numberInNameSpace++;
				candidate = baseName + numberInNameSpace.ToString();
			}

			return candidate;
		}

		/// <summary>
		/// A null pattern adds a default load through AddItem(null); otherwise the given load is
		/// copied with CopyItem.
		/// </summary>
		internal int AddLoad(LoadEffectDataWr pattern)
		{
            Recorder.Open(TaskTable.TransactionID(TaskIdent.Loads, "AddLoad"));

			int index;
			if (pattern == null)// Adding of standard load
			{
				index = Loads.AddItem(null);
			}  
			else // Copying of load
			{
				index = Loads.CopyItem(pattern);
			}

            Recorder.Save();
			return index;
		}

		/// <summary>
		/// Deletes the load only when other deletable loads remain. Otherwise it clears the load in
		/// place.
		/// </summary>
		internal void DeleteLoad(LoadEffectDataWr loadEffect)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Loads, "DeleteLoad"));
			int fakeCount = 0;
			// A load with purpose MAXIMUM is excluded from the count. Example: loads {LE1,
			// MAXIMUM} give fakeCount 1 and Count 2, and 2 > 2 is false, so LE1 is cleared instead
			// of deleted.
			if (Loads.List.Any(le => le.Purpose == LoadEffectData.ePurpose.MAXIMUM)) // Now FO is not deleted
			{
				fakeCount = 1;
			}
			bool hasResistance = true;

			if (Loads.Count > 1 + fakeCount)
			{
				Loads.DeleteItem(loadEffect);
			}
			else // 1 loade effect is there because of lingering buckgrounds tables, it can not be deleted, it can be only cleared
			{
				// Each force is zeroed inside its own try, so a failing id does not stop the
				// remaining ids from being cleared.
				foreach (var item in loadEffect.InternalForcesIds)
				{
					try
					{
						ZeroInternalForce(item);
					}
					catch (Exception)
					{
						if (hasResistance)
						{
							hasResistance = false;
						}
					}	
				}
				// The cleared load is reset to the name "LE1" and its change is submitted inside
				// the same transaction.
				loadEffect.Name = "LE1";
				loadEffect.CanUpdate();
			}
			 
			Recorder.Save();
		}

        /// <summary>
        /// Removes one beam inside its own transaction; cascading effects depend on the
        /// collection's DeleteItem.
        /// </summary>
        internal void DeleteBeam(BeamWr bm)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "DeleteBeam"));

            Beams.DeleteItem(bm);

			Recorder.Save();
		}

		internal void DeleteOpCommand(OpCommandWr opCommandWr)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "DeleteOpCmd"));

			OpCommands.DeleteItem(opCommandWr);

			Recorder.Save();
		}

		internal void DeleteDissipativeItem(DissipativeItemWr item)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "DeleteDissipativeItem"));

			DissipativeZones.DeleteItem(item);

			Recorder.Save();
		}

		/// <summary>
		/// Opens and saves a transaction without changing any collection, whatever templateName is
		/// passed.
		/// </summary>
		internal void ApplyTemplateOpCommand(string templateName)
		{
			
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "ApplyTemplateOpCmd"));

			Recorder.Save();
		}

		/// <summary>
		/// Deletes from the end of the list until it is empty, so each DeleteItem runs on the
		/// current last item.
		/// </summary>
		internal void CleanOpCommands()
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "CleanOpCmd"));

			while (OpCommands.Count > 0)
			{
				OpCommands.DeleteItem(OpCommands.List.Last());
			}

			Recorder.Save();
		}

		/// <summary>
		/// Same last-first deletion as CleanOpCommands, applied to dissipative items inside one
		/// transaction.
		/// </summary>
		internal void CleanDissipativeZones()
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "CleanDissipativeZones"));

			while (DissipativeZones.Count > 0)
			{
				DissipativeZones.DeleteItem(DissipativeZones.List.Last());
			}

			Recorder.Save();
		}

		/// <summary>
		/// Sets all six components of the force with this id to zero, and does the same for the
		/// percentage entry when one exists. If Forces has no entry, dereferencing it throws, and
		/// callers catch that.
		/// </summary>
		private void ZeroInternalForce(int item)
		{
			var wr = Forces.GetAt(item);

			wr.N = 0;
			wr.Vy = 0;
			wr.Vz = 0;
			wr.Mx = 0;
			wr.My = 0;
			wr.Mz = 0;

			// The change is submitted before the percentage entry is read, so the load force is
			// updated even if the percentage step fails.
			Forces.CanUpdate(item);

			var percentageWr = ForcesPercentage.GetAt(item);
			if (percentageWr != null)
			{

				percentageWr.N  = 0;
				percentageWr.Vy = 0;
				percentageWr.Vz = 0;
				percentageWr.Mx = 0;
				percentageWr.My = 0;
				percentageWr.Mz = 0;

				ForcesPercentage.CanUpdate(item);
			}
		}

		/// <summary>
		/// Keeps one relevant load and removes the others. For a ULS check, only MAXIMUM loads are
		/// relevant; otherwise every other load is. Loads of the other kind are left untouched.
		/// </summary>
		internal void DeleteAllLoads()
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Loads, "DeleteAllLoads"));

			var analysisCheck = this.HeaderData.AnalysisCheck;
			Func<LoadEffectDataWr, bool> isRelevantLoad =
				l =>
				{
					if (analysisCheck == ConnectionHeaderData.AnalysisCheckType.ULS)
					{
						return l.Purpose == LoadEffectData.ePurpose.MAXIMUM;
					}
					else
					{
						return l.Purpose != LoadEffectData.ePurpose.MAXIMUM;

					}
				};
			// Collects the loads to delete first, so DeleteItem is not called while Loads.List is
			// being enumerated by the Where filter.
			List<LoadEffectDataWr> obsolete = new List<LoadEffectDataWr>();
			bool firstRelevantLoad = true;
			foreach (var item in Loads.List.Where(isRelevantLoad))
			{
				if (firstRelevantLoad)
				{
					firstRelevantLoad = false; ;
				}
				else
				{
					obsolete.Add(item);
				}
			}

			foreach (var item in obsolete)
			{
				Loads.DeleteItem(item);
			}

			firstRelevantLoad = true;

			// After deletion, the first relevant load left is the kept one. Its forces are zeroed,
			// each inside its own try.
			var control = Loads.List.FirstOrDefault(isRelevantLoad);
			if (control != null)
			{
				foreach (var item in control.InternalForcesIds)
				{
					try
					{
						ZeroInternalForce(item);
					}
					catch (Exception)
					{
						if (firstRelevantLoad)
						{
							firstRelevantLoad = false;
						}
					}
				}
				
				// The kept load is renamed "LE1" only for non-ULS checks; a ULS MAXIMUM load keeps
				// its name.
				if (analysisCheck != ConnectionHeaderData.AnalysisCheckType.ULS)
				{
					control.Name = "LE1";
				}

				control.CanUpdate();
			}

			Recorder.Save();
		}

		/// <summary>
		/// Adds CrossSection
		/// </summary>
		/// <param name="css"></param>
		/// <returns></returns>
		public int AddCrossSection(CrossSectionData css)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "AddCss"));

			CssDiWrapper node = new CssDiWrapper(null);

			node.Initialize(css, 0, null);

			int axWr = CrossSections.AddItem(node);

			Recorder.Save();
			return axWr;
		}


		/// <summary>
		/// Change the value of one property in the existing CrossSection 
		/// </summary>
		/// <remarks>The method does not call LateBoundEvent because In this situation, we do not need to update the CrossSection dependent properties.</remarks>
		/// <param name="cssId"></param>
		/// <param name="property"></param>
		public void UpdateCrossSectionProperty(int cssId, LibItemData property)
		{
			CrossSections.GetAt(cssId).OnUpdate(property);

		}

		/// <summary>
		/// Removes all beams and then all operation commands inside one transaction, both from the
		/// last item backwards.
		/// </summary>
		internal void DeleteAllBeams()
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "DeleteAllBeams"));
			// Delelting one by one is used because of selecting items
			while (Beams.Count > 0)
			{
				Beams.DeleteItem(Beams.List.Last());
			}
			while (OpCommands.Count > 0)
			{
				OpCommands.DeleteItem(OpCommands.List.Last());
			}
			Recorder.Save();
		}

		/// <summary>
		/// Sets the incoming data's Id to baId before rewriting, so the stored item keeps its id
		/// whatever dt carried.
		/// </summary>
		public void ChangeBoltAssembly(int baId, BoltAssemblyData dt)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "ChangeBA"));

			var fromWr = BoltAssembly.GetAt(baId);
			dt.Id = baId;
			fromWr.RewriteFrom(dt);
			fromWr.CanUpdate();

			Recorder.Save();
		}


		/// <summary>
		/// Universal method for modification of ConnectionHeader
		/// </summary>
		/// <remarks>It handles recording</remarks>
		/// <param name="actionModit"></param>
		public void ChangeConnHeader(Action<ConnHeaderDataWr> actionModit)
		{
			// If a transaction is already open, the change joins it and the caller saves.
			// Otherwise this method opens and saves its own, so nested use adds no second
			// transaction.
			if (actionModit == null)
				throw new ArgumentNullException("actionModit");
			bool isRecorder = false;
			if (Recorder.IsOpened)
				isRecorder = true;

			if (!isRecorder)
				Recorder.Open(TaskTable.TransactionID(TaskIdent.Header, "ChangeHeader"));

			// The action changes the live header wrapper; CanUpdate then submits the change.
			actionModit(this.HeaderData);
			this.HeaderData.CanUpdate();

			if (!isRecorder)
				Recorder.Save();
		}

		

		/// <summary>
		/// Before adding, this MaterialTestAndAdd overload checks the assembly's item data. When it
		/// returns true, the possibly changed data is written back to the wrapper.
		/// </summary>
		public int AddBoltAssembly(BoltAssemblyDataWr dt)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "AddBA"));
			LibItemData a =  dt.LibData;
			if(this.Materials.MaterialTestAndAdd(a, false))
			{
				dt.LibData = a;

			}
			int index =  BoltAssembly.AddItem(dt);
			Recorder.Save();
			return index;
		}

		/// <summary>
		/// Copies the value of the given wrapper, for example a clone from CloneDodeSetup, onto the
		/// stored code setup under id 1.
		/// </summary>
		internal void ChangeCodeSetup(IDiWrapper wr)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Beams, "ChangeCodeSetup"));
			var dt = myCodeSetup.GetAt(1);
			dt.RewriteFrom(wr.Value);
			dt.CanUpdate();
			Recorder.Save();
		}

		/// <summary>
		/// Only forces whose IsBegin is false get the beam id and My value; the other forces of the
		/// load stay unchanged.
		/// </summary>
		internal void UpdateLoadMy(LoadEffectDataWr pattern, int beamId, double beamMy)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Loads, "UpdateLoad"));

			foreach (var fo in pattern.InternalForcesIds)
			{
				var item = Forces.GetAt(fo);
				if (!item.IsBegin)
				{
					item.BeamId = beamId;
					item.My = beamMy;
					Forces.CanUpdate(fo);
				}
			}

			Recorder.Save();
		}

		/// <summary>
		/// Only loads whose state actually differs are changed and submitted, so unchanged loads
		/// produce no updates.
		/// </summary>
		internal void SetLoadActivity(bool isActive)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Loads, "SetLoadActivity"));

			foreach (var load in Loads.List)
			{
				if (load.IsActive != isActive)
				{
					load.IsActive = isActive;
					load.CanUpdate();
				}
			}

			Recorder.Save();
		}

		/// <summary>
		/// Activation walks the commands first to last, while deactivation walks last to first.
		/// Example: with three commands, activating visits 0, 1, 2 and deactivating visits 2, 1, 0.
		/// </summary>
		internal void SetOperationActivity(bool isActive)
		{
			Recorder.Open(TaskTable.TransactionID(TaskIdent.Operations, "SetOperationActivity"));

			// Relies on OpCommands.List being an IList; otherwise the cast yields null and
			// list.Count throws.
			var list = OpCommands.List as IList<OpCommandWr>;

			var first = isActive ? 0 : list.Count - 1;
			Predicate<int> cond = ii => isActive ? ii < list.Count : ii >= 0;
			Func<int, int> next = ii => isActive ? ii + 1 : ii - 1;

			for (int ii = first; cond(ii); ii = next(ii))
			{
				OpCommandWr item = list[ii];
				if (item.IsActive != isActive)
				{
					item.IsActive = isActive;
					item.CanUpdate();
				}
			}

			Recorder.Save();
		}
	}
}

/*
 * Defines a gusset-plate connection command. It declares the editor properties, fills them with
 * defaults for a new operation, shows or hides them as the user edits, and copies them between the
 * property store (LibItemData) and a GussetData model. CreateMyDefine registers every property
 * under a numeric id that the myID enum mirrors, and every other method reads and writes by those
 * ids. InitializeOperation picks members and fastener defaults, then calls CleanUpDefaultValues
 * without touching model welds. MyValidate, FromCM and ToCM each branch on the ConnectedTo choice
 * (new object, beam or plate), and delegate plate, weld and bolt properties to three static
 * sub-library objects shared by all instances.
 */
namespace ConModeler.ConnectionPlugIn
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;

	using SyneLin.Common;
	using SyneLin.Connections;
	using SyneLin.Connections.Commands;
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Model;
	using SyneLin.OpenModel.Parameters;
	using SyneLin.WsLib;
	using SyneLin.WsLibCssService;

	using GALVENO;
	using CI.ApplicationSettings.PreDesign;
	using CI.Common;
	using CI.Mathematics;
	using GALVENO.StructModel.Libraries.Material;

	using ConModeler.ConnectionPlugIn.DataContract;

	[Guid("541bb4fd-11b1-4782-a88b-6c057e61ed5c")]
	public class GussetLibCmd3 : LibCommandItem<GussetData>
	{
		#region My IDs
		/// <summary>
		/// Property ids of this command, in the same numbering CreateMyDefine uses with literal
		/// numbers. Values run without gaps from 0 to 30, so the Skip/Take in the static
		/// constructor can select a contiguous block by position.
		/// </summary>
		public enum myID
		{
			MainGroup = 0,
			ConnectedMember,
			ConnectedTo,
			Plate,
			Member,
			MemberPlate,
			PlateGroup,
			PlateBottomObjType,
			PlateBottomBeam,
			PlateBottomPlate,
			PlateSideObjType,
			PlateSideBeam,
			PlateSidePlate,
			PlateWidth,
			PlateHeight,
			PlatePositionX,
			PlateShapeCode,
			PlateShapeParam1,
			PlateShapeParam2,
			ConnectionGroup,
			ConnectionGap,
			ConnectionAlignment,
			ConnectionNotched,
			ConnectionType,
			Version,
			/// <summary>
			/// Explicit values from here on must keep matching the literal ids 25 to 30 passed to
			/// def.AddObject/AddGroupe in CreateMyDefine.
			/// </summary>
			WeldDataPlate = 25,
			ConnectionNotchGap,
			WeldGroup = 27,
			ConnectedPlate,
			R1Entity = 29,
			R2Entity = 30,
		}
		#endregion // My IDs

		#region Constants
		/// <summary>
		/// Cosine-like tolerance passed to GetParallelPlatesToVector; the trailing note reads it as
		/// a 5 degree angle.
		/// </summary>
		internal const double AngleTolerance = 0.08715574274765818; // 5°

		/// <summary>
		/// Offset added to a plate's list index to form the stored ConnectedPlate value, so 0 stays
		/// free for the "no plate" entry. For example, the third plate of a beam (index 2) is
		/// stored as 102.
		/// </summary>
		private const int PlateInxShift = 100;
		#endregion // Constants

		#region Fields

		/// <summary>
		/// Sub-libraries are static, so one instance of each serves every GussetLibCmd3; they keep
		/// their own property ids within the same LibItemData.
		/// </summary>
		private static readonly PlateDataSubLib basicPlateData;
		private static readonly WeldSubLibCmd weldData;
		private static readonly ConnectorsSubLibCmd3 boltsData3;
		/// <summary>
		/// Ids PlateGroup through PlateShapeParam2, hidden as a block when the gusset attaches to
		/// an existing beam or plate instead of a new plate.
		/// </summary>
		private static readonly myID[] plateEnums;
		#endregion // Fields
		static GussetLibCmd3()
		{
			basicPlateData = new PlateDataSubLib();
			weldData = new WeldSubLibCmd();
			boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.LeftTop);
			// Enum.GetValues returns the values sorted, so Skip(6) starts at PlateGroup (6) and
			// Take(13) ends at PlateShapeParam2 (18). Inserting or renumbering enum members shifts
			// this window.
			plateEnums = Enum.GetValues(typeof(myID)).Cast<myID>().Skip(6).Take(13).ToArray();
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public GussetLibCmd3(IConnectionEditorContextProvider contextProvider) : base(contextProvider, null)
		{
			// Falls back to a fresh UnitsProvider when the base constructor left none, because
			// CreateMyDefine passes myUnitsProvider to the plate sub-library.
			if (this.myUnitsProvider == null)
			{
				this.myUnitsProvider = new UnitsProvider();
			}
		}

		#region Public / Internal Methods
		/// <summary>
		/// Registers all editor properties with captions, tooltips and defaults. Numeric ids must
		/// match myID, since the other methods address properties only through that enum.
		/// </summary>
		internal override void CreateMyDefine(LibItemDefine def)
		{
			// Wizard settings supply the default weld material. They are kept only when a
			// connection workspace exists and its design code matches; otherwise defaults for that
			// code are built, or the settings are dropped entirely.
			WizardSettings set = SettingsStorage.ReadData<WizardSettings>();

			// default preffered rounding
			var rounding = default(CI.ApplicationSettings.PreDesign.PreferredRounding);

			// Without a context or workspace, the rounding stays at its default value and the weld
			// material default below becomes null.
			if (myContextProvider == null || myContextProvider.ActualContext.DataWs == null)
			{
				set = null;
			}
			else
			{
				var codeType = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
				if (set == null || codeType != set.DesignCode)
				{
					set = WizardSettings.Default(codeType);
				}

				rounding = myContextProvider.ActualContext.Rounding;
			}

			// Id 0 is MainGroup; ids 1 to 5 hold the member and target selections used by the
			// three ConnectedTo branches.
			def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_GussetPlateHeader, string.Empty);
			def.AddObject<SelectOpCmdProp>(1, Properties.Resources.Member, Properties.Resources.Guss_ConnectedMemberTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddEnum(2, Properties.Resources.ConnectedTo, Properties.Resources.Guss_ConnectedToTT, ConnectedToType.NewObject, LibCmdDefines.DefConnectedToNEFList);
			def.AddObject<SelectOpCmdProp>(3, Properties.Resources.Guss_Plates, Properties.Resources.Guss_PlatesTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddObject<SelectOpCmdProp>(4, Properties.Resources.Guss_Members, Properties.Resources.Guss_MembersTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddObject<SelectOpCmdProp>(5, Properties.Resources.Guss_MemberPlates, Properties.Resources.Guss_MemberPlatesTT, new SelectOpCmdProp(), savePrevious: true);
			// Ids 6 to 18 form the new-plate block that MyValidate hides as plateEnums.
			def.AddGroupe(6, Properties.Resources.Guss_ConnectedToNewPlate, string.Empty);
			
			def.AddEnum(7, Properties.Resources.Guss_BottomObjType, Properties.Resources.Guss_BottomObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);
			// Ids 8 and 9 (and 11 and 12 below) share caption and tooltip; ids 7 and 10 are the
			// matching object-type enums.
			def.AddObject<SelectOpCmdProp>(8, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddObject<SelectOpCmdProp>(9, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), savePrevious: true);

			def.AddEnum(10, Properties.Resources.Guss_SideObjType, Properties.Resources.Guss_SideObjTypeTT, RequiredPartType.None, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
			def.AddObject<SelectOpCmdProp>(11, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddObject<SelectOpCmdProp>(12, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), savePrevious: true);

			// R1Entity and R2Entity carry a filter switch preset to Beam and None respectively,
			// plus the serialized list of part types the user may switch between.
			def.AddObject(29, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, savePrevious: true, serializedEntities: DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
			def.AddObject(30, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.None }, savePrevious: true, serializedEntities: DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

			basicPlateData.AddMyDefine(def, this.myContextProvider.ActualContext, this.myUnitsProvider);
			// Defaults pass through GetClosestDefaultSize with the current rounding, so base
			// values such as 0.2 for width snap to the nearest preferred size.
			def.AddDouble(13, Properties.Resources.Cmd_Width, Properties.Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, rounding), ByDefaultUnit.Size);
			def.AddDouble(14, Properties.Resources.Cmd_Depth, Properties.Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, rounding), ByDefaultUnit.Size);
			def.AddDouble(15, Properties.Resources.Guss_ShiftingCaption, Properties.Resources.Guss_ShiftingTT, 0, ByDefaultUnit.Size);
			def.AddEnum(16, Properties.Resources.ShapeCaption, Properties.Resources.Guss_PltShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.PlateShapeCodeDefine);
			def.AddDouble(17, Properties.Resources.Cmd_Dimension_D1, Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), ByDefaultUnit.Size);
			def.AddDouble(18, Properties.Resources.Cmd_Dimension_D2, Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), ByDefaultUnit.Size);

			def.AddGroupe(19, Properties.Resources.Guss_Connection, string.Empty);
			def.AddDouble(20, Properties.Resources.Guss_Gap, Properties.Resources.Guss_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), ByDefaultUnit.Size);
			def.AddEnum(21, Properties.Resources.Guss_Alignment, Properties.Resources.Guss_AlignmentTT, PositionCode.MidWay, LibCmdDefines.FrontRearCentreDefine);
			// Id 28 is ConnectedPlate in myID. Its choices are filled by SetConnectedBeamPlates
			// during validation.
			def.AddObject<SelectOpCmdProp>(28, Properties.Resources.Guss_AlignedPlate, Properties.Resources.Guss_AlignedPlateTT, new SelectOpCmdProp(), savePrevious: true);
			def.AddEnum(22, Properties.Resources.Guss_Notched, Properties.Resources.Guss_NotchTT, GussetNotchType.NotNotched, LibCmdDefines.GussetNotchTypeDefine);
			def.AddDouble(26, Properties.Resources.Guss_NotchGap, Properties.Resources.Guss_NotchGapTT, 0, ByDefaultUnit.Size);

			def.AddEnum(23, Properties.Resources.ConnectionType, Properties.Resources.Cmd_GussetPlateConnectionTypeTT, ConnectionType.Welded, LibCmdDefines.DefConnectionTypeBoltWeld);

			def.AddGroupe(27, Properties.Resources.WeldsGroup, string.Empty);
			// Id 25 is WeldDataPlate, the gusset plate weld; it starts as a fillet of size 0 and
			// takes the default welding material only when settings exist.
			def.AddObject(25, Properties.Resources.PlateCaption, Properties.Resources.GussetWeldTT,
				new WeldDataCmdProp()
				{
					WeldType = WeldDataCmdProp.WeldTypeCode.Fillet,
					Size = 0,
					Material = (set == null) ? null : set.DefaultWeldingMaterial.IdMprl
				}, savePrevious: true);

			weldData.AddMyDefine(def, WeldTypeCode.DoubleFillet, Properties.Resources.MemberCaption, Properties.Resources.ConnectedMemberToGussetWeldTT, addUnvisible: true, myContextProvider.ActualContext);
			// Id 24 is Version: a caption-less integer that FromCM sets to 1 and MyValidate always
			// hides.
			def.AddInt(24, string.Empty, string.Empty);
			boltsData3.AddMyDefine(def, default(Fastener), rounding, ConnectorsSubLibCmd3.HeaderType.RowsPositions);
		}
		/// <summary>
		/// Writes default weld types and sizes, plate thickness and material into property ids 105,
		/// 25, 151 and 150. Nothing happens without a workspace or when the connected member has no
		/// plate. With cleanup true, it first resizes existing model welds of this operation and
		/// rounds up the gusset plate's thickness in the model. With cleanup false, as
		/// InitializeOperation calls it, fixed defaults are written without touching the model.
		/// </summary>
		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			ConnectionDataContract data = context?.DataWs;
			if (data == null) return;

			// Up rounding selects the larger default set: welds 0.00635 and plate 0.0127, instead
			// of 0.004 and 0.01.
			bool useNewRounding = pDSettings.PreferredRounding == PreferredRounding.Up;
			int currentOperationId = GetOperationID(libData);

			var allBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

			var connectedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
			IConnectedBeam connectedBeam = allBeams.Find(b => b.OperationId == connectedMember.ActualId);
			// The first plate of the connected member is the fallback target for the weld and
			// material writes when no gusset plate is found.
			var basePlate = (connectedBeam != null) ? connectedBeam.Plates.Values.FirstOrDefault() : null;

			if (basePlate != null)
			{
				double defWebWeldSize;
				double defNotWebWeldSize;

				defNotWebWeldSize = defWebWeldSize = useNewRounding ? 0.00635 : 0.004;
				double plateThickness = useNewRounding ? 0.0127 : 0.01;

				WeldDataCmdProp.WeldTypeCode defWebWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
				WeldDataCmdProp.WeldTypeCode defNotWebWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
				IPlate gussetPlate = null;
				if (cleanup)
				{
					// Prefers a plate created by this operation; only if none exists does it use
					// the plate chosen in the Plate property.
					gussetPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Plate);
					var selectedPlate = (context.ConnectionModel.PartByOperationId(libData.ReadObject<SelectOpCmdProp>((int)myID.Plate).ActualId) as IPlate);
					gussetPlate = gussetPlate ?? selectedPlate;

					var weldsWebAndFlange = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, connectedBeam, false);
					var weldsWebOrFlange = weldsWebAndFlange.Item1;
					var weldsNotWebOrFlange = weldsWebAndFlange.Item2;

					(double webWeldSize, double notWebWeldSize) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsWebOrFlange, weldsNotWebOrFlange);
					defWebWeldSize = webWeldSize;
					defNotWebWeldSize = notWebWeldSize;

					// Set up all welds that will be changed
					weldsWebOrFlange = weldsWebOrFlange?.Union(weldsNotWebOrFlange);
					weldsWebOrFlange?.ForEach(w => w.Size = defWebWeldSize); // The sizes which are changed

					IWeld tmpWeld = weldsWebOrFlange?.FirstOrDefault();
					// The first weld's type is used only if its numeric value exists in
					// WeldDataCmdProp.WeldTypeCode. If there is no weld or the value is unknown,
					// both size and type fall back to 0 and NotSpecified.
					if (tmpWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)tmpWeld.WeldType))
						defWebWeldType = tmpWeld.WeldType;
					else
					{
						defWebWeldSize = 0;
						defWebWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
					}

					// The variable is reused for the welds of the gusset plate itself. Only the
					// first (web) size from the helper is used, and it is written back to every
					// such weld.
					weldsNotWebOrFlange = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, gussetPlate, true).Item1;
					(double webWeldSize, double notWebWeldSize) tmpWeldSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsNotWebOrFlange, null);
					defNotWebWeldSize = tmpWeldSize.webWeldSize;

					weldsNotWebOrFlange?.ForEach(w => w.Size = defNotWebWeldSize); // The sizes which are changed

					tmpWeld = weldsNotWebOrFlange?.FirstOrDefault();
					if (tmpWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)tmpWeld.WeldType))
						defNotWebWeldType = tmpWeld.WeldType;
					else
					{
						defNotWebWeldSize = 0;
						defNotWebWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
					}

					// A missing plate or zero thickness gives 0.0127 or 0.012. Otherwise the
					// thickness is rounded up to PrecisionRoundingPltThickness and stored back on
					// the plate.
					plateThickness = (gussetPlate == null || gussetPlate.Thickness == 0) ? (useNewRounding ? 0.0127 : 0.012) : Rounding.Mround2(gussetPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
					if (gussetPlate != null) gussetPlate.Thickness = plateThickness;

				}
				// Member-to-gusset weld values go to id 105 and plate weld values to
				// WeldDataPlate. GetPropertyMap maps both ids to weld parts.
				libData.WriteWeld(defWebWeldType, defWebWeldSize, gussetPlate ?? basePlate, data, weldProperty: 105);
				libData.WriteWeld(defNotWebWeldType, defNotWebWeldSize, gussetPlate ?? basePlate, data, weldProperty: (int)myID.WeldDataPlate);
				libData.WritePlateThickness(plateThickness, 151);
				// basePlate is non-null inside this branch, so the material fallback is always
				// reachable.
				libData.WriteMaterial(gussetPlate?.Material ?? basePlate.Material, 150);
			}
		}

		/// <summary>
		/// Seeds a newly inserted operation: it chooses the connected member and the R1 reference
		/// object, sets a one-bolt fastener layout, and picks the connection type, alignment and
		/// notch from manufacturing preferences and the member's section. It ends with
		/// CleanUpDefaultValues in non-cleanup mode.
		/// </summary>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			GussetData data = cmdData as GussetData;

			int currentOperationId = GetOperationID(libData);
			var allBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
			// Connected member priority is: lowest-OperationId ended non-tube beam, then any ended
			// beam, then the first continuous beam. If no beam qualifies, the previously stored id
			// is kept.
			var firstended = allBeams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault(b => !b.IsTube()) ??
								allBeams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault();
			var firstContinuous = allBeams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault();

			var connectedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
			if (firstended != null)
			{
				connectedMember.ActualId = firstended.OperationId;
			}
			else if (firstContinuous != null)
			{
				connectedMember.ActualId = firstContinuous.OperationId;
			}
			libData.WriteObject((int)myID.ConnectedMember, new SelectOpCmdProp() { ActualId = connectedMember.ActualId });


			var plateOfBeam = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
			// R1 reference selection: a single beam refers to itself; all continuous picks a
			// continuous beam other than the first; all ended picks an ended beam other than the
			// connected one; a mix picks the first continuous. For example, beams 1 (continuous)
			// and 2 (ended) give connected member 2 and R1 beam 1.
			if (allBeams.Count == 1)
			{
				plateOfBeam.ActualId = connectedMember.ActualId;
			}
			else if (allBeams.Where(b => b.IsContinuous()).Count() == allBeams.Count)
			{
				var plateOfNotConnectedMember = allBeams.Where(b => b.IsContinuous()).FirstOrDefault(p => p.OperationId != firstContinuous.OperationId);
				plateOfBeam.ActualId = plateOfNotConnectedMember.OperationId;
			}
			else if (allBeams.Where(b => !b.IsContinuous()).Count() == allBeams.Count)
			{
				var plateOfConnectedMember = allBeams.Where(b => !b.IsContinuous()).FirstOrDefault(p => p.OperationId != firstended.OperationId);
				plateOfBeam.ActualId = plateOfConnectedMember.OperationId;
			}
			else
			{
				plateOfBeam.ActualId = firstContinuous.OperationId;
			}

			var path = LibCmdTools.GetBeamPath(plateOfBeam.ActualId, context);
			LibCmdTools.WriteBeamOrPlateSelection(libData, context, path, (int)myID.R1Entity, plateOfBeam);

			// Default bolt layout is one row at offset 0 and one column at 2 × 0.0254 = 0.0508
			// under Up rounding, or at 0.05 otherwise. It is pushed through the bolt sub-library
			// into libData.
			double sizeId = 0.0254;
			var valueCountsRows = new List<ValueCount>();
			var valueCountsCols = new List<ValueCount>();
			valueCountsRows.Add(ValueCount.Create(0.0, 1));
			if (pDSettings.PreferredRounding == PreferredRounding.Up)
			{
				valueCountsCols.Add(ValueCount.Create(2 * sizeId, 1));
			}
			else
			{
				valueCountsCols.Add(ValueCount.Create(0.05, 1));
			}
			data.Fastening.Rows = NumberGroups.Create(valueCountsRows);
			data.Fastening.Cols = NumberGroups.Create(valueCountsCols);
			boltsData3.FromCM(libData, data.Fastening, context);

			// r34709 Manufacturing settings apply only for newly inserted connections.
			ConnectionType defW = pDSettings.ManufacturingPreference == ManufacturingPreference.Welded ? ConnectionType.Welded : ConnectionType.Bolted;
			libData.WriteEnum((int)myID.ConnectionType, defW);

			var connectedBeam = allBeams.Find(b => b.OperationId == connectedMember.ActualId);
			if (connectedBeam != null)
			{
				// IsWingel or IsU members get front alignment and no notch. Others are centred
				// (MidWay), and welded connections default to the NotchedOtherWayAround notch
				// while bolted ones stay unnotched.
				if (connectedBeam.IsWingel() || connectedBeam.IsU()) // c-shape is U in code !!!
				{
					libData.WriteEnum((int)myID.ConnectionAlignment, PositionCode.FrontAlignment);
					libData.WriteEnum((int)myID.ConnectionNotched, GussetNotchType.NotNotched);
				}
				else
				{
					libData.WriteEnum((int)myID.ConnectionAlignment, PositionCode.MidWay);
					if (defW == ConnectionType.Bolted)
					{
						libData.WriteEnum((int)myID.ConnectionNotched, GussetNotchType.NotNotched);
					}
					else if (defW == ConnectionType.Welded)
					{
						libData.WriteEnum((int)myID.ConnectionNotched, GussetNotchType.NotchedOtherWayAround);
					}
				}
			}

			libData.WriteDouble((int)myID.ConnectionNotchGap, 0);

			// Passing false writes default weld and thickness values without resizing any existing
			// model welds.
			CleanUpDefaultValues(libData, context, pDSettings, false);
		}

		/// <summary>
		/// Sets filters and hides properties for the current state, then validates the plate, weld
		/// or bolt sub-library that applies. It returns false with ret.Message on a sub-library
		/// error, and otherwise stores data in ret.ResData and returns true. Hiding works by
		/// setting ret.UnVisibility entries to true.
		/// </summary>
		internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			bool isModified = false;

			var member = data.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);

			int operationId = GetOperationID(data);
			LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member, (int)myID.ConnectedMember, true, LibCmdTools.GetAddedMembers(context));

			PositionCode conAlignment = data.ReadEnum<PositionCode>((int) myID.ConnectionAlignment);
			// Front or rear alignment hides both notch properties; MidWay hides only the notch
			// gap, and only when no notch is chosen.
			if (conAlignment == PositionCode.FrontAlignment || conAlignment == PositionCode.RearAlignment)
			{
				ret.UnVisibility[(int)myID.ConnectionNotched] = true;
				ret.UnVisibility[(int)myID.ConnectionNotchGap] = true;
			}
			else if (data.ReadEnum<GussetNotchType>((int)myID.ConnectionNotched) == GussetNotchType.NotNotched)
			{
				ret.UnVisibility[(int)myID.ConnectionNotchGap] = true;
			}

			// The plate weld is hidden by default; only the NewObject branch shows it again.
			ret.UnVisibility[(int)myID.WeldDataPlate] = true;

			string errStr = null;
			var connectedTo = data.ReadEnum<ConnectedToType>((int) myID.ConnectedTo);
			switch (connectedTo)
			{
				case ConnectedToType.NewObject:
					// A new plate needs no existing target, so target selections and the older
					// bottom/side ids are hidden; R1Entity and R2Entity are used instead.
					ret.UnVisibility[(int)myID.Plate] = true;
					ret.UnVisibility[(int)myID.Member] = true;
					ret.UnVisibility[(int)myID.MemberPlate] = true;
					ret.UnVisibility[(int)myID.ConnectedPlate] = true;
					ret.UnVisibility[(int) myID.PlateBottomObjType] = true;
					ret.UnVisibility[(int)myID.PlateBottomBeam] = true;
					ret.UnVisibility[(int)myID.PlateBottomPlate] = true;
					ret.UnVisibility[(int)myID.PlateSideObjType] = true;
					ret.UnVisibility[(int)myID.PlateSideBeam] = true;
					ret.UnVisibility[(int)myID.PlateSidePlate] = true;

					{
						var plateOfBeamR1 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
						var plateOfBeamR2 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);

						// Each reference gets a beam filter or a plate filter, chosen by the part
						// type currently switched on in its property.
						if (plateOfBeamR1.PartType == RequiredPartType.Beam)
						{
							LibCmdTools.SetFilterForBeam(data, context, operationId, ret, plateOfBeamR1, (int)myID.R1Entity, false, (SelectOpCmdProp)null);
						}
						else
						{
							LibCmdTools.SetFilterForPlate(data, context, operationId, ret, plateOfBeamR1, (int)myID.R1Entity);
						}

						if (plateOfBeamR2.PartType == RequiredPartType.Beam)
						{
							LibCmdTools.SetFilterForBeam(data, context, operationId, ret, plateOfBeamR2, (int)myID.R2Entity, false, (SelectOpCmdProp)null);
							WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
						}
						else if (plateOfBeamR2.PartType == RequiredPartType.Plate)
						{
							LibCmdTools.SetFilterForPlate(data, context, operationId, ret, plateOfBeamR2, (int)myID.R2Entity);
							WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
						}
						else
						{
							// With no side object, the shape choice and its parameters are hidden;
							// ToCM then forces the shape to Rectangle.
							ret.UnVisibility[(int)myID.PlateShapeCode] = true;
							ret.UnVisibility[(int)myID.PlateShapeParam1] = true;
							ret.UnVisibility[(int)myID.PlateShapeParam2] = true;
						}
					}

					// D1 and D2 are shown only for the Step shape.
					if (data.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode) != PlateShapeCode.Step)
					{
						ret.UnVisibility[(int)myID.PlateShapeParam1] = true;
						ret.UnVisibility[(int)myID.PlateShapeParam2] = true;
					}
					ret.UnVisibility[(int)myID.WeldDataPlate] = false;
										
					errStr = basicPlateData.MyValidate(initialize, data, context, ret, ref isModified);
					if (!string.IsNullOrEmpty(errStr))
					{
						ret.Message = errStr;
						return false;
					}
					break;

				case ConnectedToType.Beam:
					// Attaching to an existing beam hides the whole new-plate block and every
					// plate sub-library property.
					LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);
					LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(true, ret.UnVisibility);

					ret.UnVisibility[(int)myID.Member] = true;
					ret.UnVisibility[(int)myID.MemberPlate] = true;

					if (member.ActualId > 0)
					{
						var beam = context.ConnectionModel.BeamByOperationId(member.ActualId);
						if (beam != null)
						{
							List<IPlate> vectorPlates;
							var plates = context.ConnectionModel.Parts.Values.OfType<IPlate>();
							// Only plates whose normal lies within AngleTolerance of the member's
							// connection direction are offered as the target plate; if none
							// qualify, no filter is set for Plate.
							if (ConnectionModelTools.GetParallelPlatesToVector(plates, beam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
							{
								var plate = data.ReadObject<SelectOpCmdProp>((int)myID.Plate);
								LibCmdTools.SetFilterForPlate(data, context, operationId, ret, plate, (int)myID.Plate, vectorPlates);
							}

							SetConnectedBeamPlates(data, context, operationId, ret, (int)myID.ConnectedPlate, GetConnectedBeamPlates(beam));
						}
					}
					break;

				case ConnectedToType.Plate:
					LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);
					LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(true, ret.UnVisibility);

					ret.UnVisibility[(int)myID.Plate] = true;

					var member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
					// The connected member is passed along so the second member filter can take it
					// into account.
					LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member2, (int)myID.Member, true, member);

					if (member.ActualId > 0 && member2.ActualId > 0)
					{
						// Set member plates
						var beam = context.ConnectionModel.BeamByOperationId(member.ActualId);
						if (beam != null)
						{
							var beam2 = context.ConnectionModel.BeamByOperationId(member2.ActualId);
							List<IPlate> vectorPlates;
							// Target plates come only from the second member's own plates,
							// filtered by parallelism to the connected member's direction, and are
							// offered for MemberPlate.
							if (beam2 != null && ConnectionModelTools.GetParallelPlatesToVector(beam2.Plates.Values, beam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
							{
								SetPlateOfBeamFiltering(data, ret, (int)myID.MemberPlate, vectorPlates, (int)myID.ConnectedMember);
							}

							SetConnectedBeamPlates(data, context, operationId, ret, (int)myID.ConnectedPlate, GetConnectedBeamPlates(beam));
						}
					}

					break;
				default:
					// ConnectedTo values other than the three handled ones throw; FromCM and ToCM
					// do the same.
					throw new NotImplementedException();
			}

			// Weld
			if (data.ReadEnum<ConnectionType>((int) myID.ConnectionType) ==	ConnectionType.Welded)
			{
				// Welded connections hide all bolt properties and validate the welds; a weld error
				// aborts before Version is hidden or ResData is set.
				boltsData3.HideAll(ret.UnVisibility);
				errStr = weldData.MyValidate(initialize, data, context, ret, ref isModified);
				if (!string.IsNullOrEmpty(errStr))
				{
					ret.Message = errStr;
					return false;
				}
			}
			else
			{
				weldData.SetVisibility(true, data, ret.UnVisibility);
				// Bolted connections keep the weld group visible only for a new plate, where the
				// plate weld still applies.
				if (connectedTo != ConnectedToType.NewObject)
				{
					ret.UnVisibility[(int)myID.WeldGroup] = true;
				}
				boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.EdgeDistances, ref isModified, vertAlign: true);
			}

			// Old versions
			ret.UnVisibility[(int)myID.Version] = true;

			// Validating
			ret.ResData = data;
			return true;
		}

		/// <summary>
		/// Builds the ConnectedPlate choice list: id 0 for "no plate", then each plate at its index
		/// plus PlateInxShift. For example, three plates give ids 0, 100, 101 and 102.
		/// </summary>
		private static void SetConnectedBeamPlates(LibItemData data, IConnectionEditorContext context, int currentOperationId, ValidateResult ret, int propId, IList<IPlate> plates)
		{
			var filteringData = FilterSelectOpCmdProp.Default;
			filteringData.List.Add(new FilterSelectOpCmdProp.Rec()
			{
				Id = 0,
				Name = Properties.Resources.NoPlate
			});

			for (int i = 0; i < plates.Count; i++)
			{
				var plate = plates[i];
				filteringData.List.Add(new FilterSelectOpCmdProp.Rec()
				{
					Id = i + PlateInxShift,
					Name = ConnectedBeamTools.GetPartTypeNameWithSequence(plate)
				});
			}

			ret.SetFiltering(propId, filteringData);
		}

		/// <summary>
		/// Reverses the SetConnectedBeamPlates encoding: a stored 101 returns plates[1]. It returns
		/// null for 0, for null data, or for indexes at or beyond the list length.
		/// </summary>
		private static IPlate GetConnectedBeamPlate(LibItemData data, IConnectionEditorContext context, int propId, IList<IPlate> plates)
		{
			var prop = data.ReadObject<SelectOpCmdProp>(propId);
			if (prop != null && prop.ActualId > 0 && prop.ActualId - PlateInxShift < plates.Count)
			{
				return plates[prop.ActualId - PlateInxShift];
			}
			return null;
		}

		/// <summary>
		/// Flange plates are excluded. Stored indexes stay valid only while this filter and the
		/// order of beam.Plates stay the same between validation, FromCM and ToCM.
		/// </summary>
		private static IList<IPlate> GetConnectedBeamPlates(IConnectedBeam beam)
		{
			if (beam == null)
				return new List<IPlate>();
			return beam.Plates.Values.Where(p => p.PartType != LibCmdDefines.ConnectionPartFlangePlate).ToArray();
		}

		/// <summary>
		/// Turns a plate-of-beam path into the encoded ConnectedPlate value by finding the plate
		/// with the parsed Id among the beam's non-flange plates. An empty path or no match leaves
		/// the property unchanged.
		/// </summary>
		private static void WriteConnectedBeamPlate(LibItemData libData, IConnectionEditorContext context, string path)
		{
			if (string.IsNullOrEmpty(path))
				return;
			int beamOperationId, plateId;
			ConnectionTemplatesTools.ParsePlateOfBeam(path, out beamOperationId, out plateId);
			var plates = GetConnectedBeamPlates(context.ConnectionModel.BeamByOperationId(beamOperationId));
			for (int i = 0; i < plates.Count; i++)
			{
				if (plates[i].Id == plateId)
				{
					libData.WriteObject((int)myID.ConnectedPlate, new SelectOpCmdProp() { ActualId = i + PlateInxShift });
					return;
				}
			}
		}

		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
			// nothing
		}

		/// <summary>
		/// Loads GussetData into the property store, following the same three ConnectedTo branches
		/// as ToCM. Version is always written as 1, and the connection, weld and bolt values are
		/// written in every branch.
		/// </summary>
		public override void FromCM(LibItemData libData, GussetData cmdData, IConnectionEditorContext context)
		{
			libData.WriteInt((int)myID.Version, 1);

			libData.WriteObject((int)myID.ConnectedMember, new SelectOpCmdProp()
			{
				ActualId = LibCommandItem<GussetData>.ParseBeamPath(cmdData.ConnectedMemberPath, context)
			});
			libData.WriteEnum((int)myID.ConnectedTo, cmdData.ConnectedTo);
			
			switch (cmdData.ConnectedTo)
			{
				case ConnectedToType.NewObject:

					// Bottom and side paths fill both the older id triples (beam, plate, object
					// type) and the R1/R2 switch selections.
					LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomObjectPath, (int)myID.PlateBottomBeam, (int)myID.PlateBottomPlate, (int)myID.PlateBottomObjType);
					LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.SideObjectPath, (int)myID.PlateSideBeam, (int)myID.PlateSidePlate, (int)myID.PlateSideObjType);

					var plateOfBeamR1Prop = new SelectOpCmdWithFilterSwitchProp();
					LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomObjectPath, (int)myID.R1Entity, plateOfBeamR1Prop);

					var plateOfBeamR2Prop = new SelectOpCmdWithFilterSwitchProp();
					LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.SideObjectPath, (int)myID.R2Entity, plateOfBeamR2Prop);

					basicPlateData.FromCM(libData, cmdData, context);
					libData.WriteDouble((int)myID.PlateWidth, cmdData.PlateWidth);
					libData.WriteDouble((int)myID.PlateHeight, cmdData.PlateHeight);
					libData.WriteDouble((int)myID.PlatePositionX, cmdData.PlatePositionX);
					libData.WriteEnum((int)myID.PlateShapeCode, cmdData.PlateShapeCode);
					libData.WriteDouble((int)myID.PlateShapeParam1, cmdData.PlateShapeParam1);
					libData.WriteDouble((int)myID.PlateShapeParam2, cmdData.PlateShapeParam2);

					// The plate weld is written only when the model has one; otherwise
					// WeldDataPlate keeps its earlier value.
					if (cmdData.PlateWeld != null)
					{
						var weldMaterial = ParseMaterial(cmdData.PlateWeld.WeldMaterialName, context.DataWs);

						WeldDataCmdProp weldProp = new WeldDataCmdProp()
						{
							WeldType = cmdData.PlateWeld.WeldType,
							Size = cmdData.PlateWeld.Size,
							Material = weldMaterial
						};
						libData.WriteObject((int)myID.WeldDataPlate, weldProp);
					}

					break;

				case ConnectedToType.Beam:
					// The beam that the target plate must be parallel to is parsed from
					// ConnectedMemberPath, the same path used for ConnectedMember above.
					int connectedToBeamOperationId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
					if (connectedToBeamOperationId > 0)
					{
						var connectedToBeam = context.ConnectionModel.BeamByOperationId(connectedToBeamOperationId);
						if (connectedToBeam != null)
						{
							var plates = context.ConnectionModel.Parts.Values.OfType<IPlate>();
							List<IPlate> vectorPlates;
							// The same AngleTolerance as in MyValidate and ToCM is used, so a
							// plate accepted there is restored here.
							if (ConnectionModelTools.GetParallelPlatesToVector(plates, connectedToBeam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
							{
								uint operationId, operationSubId;
								ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out operationId, out operationSubId);
								var plate = context.ConnectionModel.PartByOperationId((int)ConnectionModelTools.GetIdentifier(operationId, operationSubId));
								// The target plate is stored as its combined operation and sub id,
								// and only if it belongs to the parallel set. Otherwise Plate
								// keeps its earlier value.
								if (vectorPlates.Contains<IConnectionPart>(plate))
								{
									libData.WriteObject((int)myID.Plate, new SelectOpCmdProp()
									{
										ActualId = (int)ConnectionModelTools.GetIdentifier((uint)plate.OperationId, (uint)plate.OperationSubId)
									});
								}
							}
						}
					}
					WriteConnectedBeamPlate(libData, context, cmdData.ConnectedPlatePath);

					break;

				case ConnectedToType.Plate:
					int beamOperationId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
					if (beamOperationId > 0)
					{
						int beam2OperationId;
						int plateSubIndex;
						// The target path yields both the second member's operation id, stored in
						// Member at once, and a plate key within that member.
						ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedToPlatePath, out beam2OperationId, out plateSubIndex);

						libData.WriteObject((int)myID.Member, new SelectOpCmdProp()
						{
							ActualId = beam2OperationId
						});

						var connectedToBeam = context.ConnectionModel.BeamByOperationId(beamOperationId);
						if (connectedToBeam != null)
						{
							var connectedToBeam2 = context.ConnectionModel.BeamByOperationId(beam2OperationId);
							List<IPlate> vectorPlates;
							if (connectedToBeam2 != null && ConnectionModelTools.GetParallelPlatesToVector(connectedToBeam2.Plates.Values, connectedToBeam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
							{
								// plateSubIndex is used as a key into Plates, while the stored
								// MemberPlate value is a 1-based position in vectorPlates; ToCM
								// subtracts 1. A key that is no plate of the beam leaves it unset.
								connectedToBeam2.Plates.TryGetValue(plateSubIndex, out IPlate plate);
								int index = vectorPlates.IndexOf(plate);
								if (index >= 0)
								{
									libData.WriteObject((int)myID.MemberPlate, new SelectOpCmdProp()
									{
										ActualId = index + 1
									});
								}
							}
						}
					}
					WriteConnectedBeamPlate(libData, context, cmdData.ConnectedPlatePath);
					break;

				default:
					throw new NotImplementedException();
			}

			libData.WriteDouble((int)myID.ConnectionGap, cmdData.ConnectionGap);
			libData.WriteEnum((int)myID.ConnectionAlignment, cmdData.ConnectionAlignment);
			libData.WriteEnum((int)myID.ConnectionNotched, cmdData.ConnectionNotch);
			libData.WriteDouble((int)myID.ConnectionNotchGap, cmdData.ConnectionNotchGap);
			libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);

			// Weld and bolt data are loaded after the connection type, whatever the ConnectedTo
			// branch.
			weldData.FromCM(libData, cmdData.Weld, context);
			boltsData3.FromCM(libData, cmdData.Fastening, context);
		}

		/// <summary>
		/// Copies the property store back into GussetData, mirroring FromCM branch by branch. Paths
		/// are rebuilt from stored operation ids and plate indexes, and stay unset when a lookup
		/// fails.
		/// </summary>
		public override void ToCM(GussetData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			var member = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
			cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(member.ActualId, context);
			cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>((int)myID.ConnectedTo);

			switch (cmdData.ConnectedTo)
			{
				case ConnectedToType.NewObject:
					var plateOfBeamR1Prop = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
					// The same ActualId is passed as both the beam id and the plate id, and the
					// part type decides which one GetObjectPath uses.
					cmdData.BottomObjectPath = LibCmdTools.GetObjectPath(context, plateOfBeamR1Prop.ActualId, plateOfBeamR1Prop.ActualId, plateOfBeamR1Prop.PartType);

					var plateOfBeamR2Prop = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);
					cmdData.SideObjectPath = LibCmdTools.GetObjectPath(context, plateOfBeamR2Prop.ActualId, plateOfBeamR2Prop.ActualId, plateOfBeamR2Prop.PartType);

					basicPlateData.ToCM(cmdData, libData, context);
					cmdData.PlateWidth = libData.ReadDouble((int)myID.PlateWidth);
					cmdData.PlateHeight = libData.ReadDouble((int)myID.PlateHeight);
					cmdData.PlatePositionX = libData.ReadDouble((int)myID.PlatePositionX);
					cmdData.PlateShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode);
					cmdData.PlateShapeParam1 = libData.ReadDouble((int)myID.PlateShapeParam1);
					cmdData.PlateShapeParam2 = libData.ReadDouble((int)myID.PlateShapeParam2);

					var weldProp = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate);
					// The plate weld is converted using the workspace design code, so DataWs must
					// be present here.
					LibCmdTools.WeldToCM(weldProp, cmdData.PlateWeld, context.DataWs.HeaderData.DesignCode);

					if (plateOfBeamR2Prop.PartType == RequiredPartType.None)
					{
						cmdData.PlateShapeCode = PlateShapeCode.Rectangle;
					}

					break;

				case ConnectedToType.Beam:
					if (member.ActualId > 0)
					{
						var connectedToBeam = context.ConnectionModel.BeamByOperationId(member.ActualId);
						var plates = context.ConnectionModel.Parts.Values.OfType<IPlate>();
						List<IPlate> vectorPlates;
						// ConnectedToPlatePath is set only when the beam has parallel plates,
						// matching the condition under which MyValidate offered the Plate filter.
						if (connectedToBeam != null && ConnectionModelTools.GetParallelPlatesToVector(plates, connectedToBeam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
						{
							var plateId = libData.ReadObject<SelectOpCmdProp>((int) myID.Plate).ActualId;
							cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(plateId, context);
						}
						var connectedToPlate = GetConnectedBeamPlate(libData, context, (int)myID.ConnectedPlate, GetConnectedBeamPlates(connectedToBeam));
						if (connectedToPlate != null)
						{
							cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(member.ActualId, connectedToPlate.Id, context);
						}
					}
					break;

				case ConnectedToType.Plate:
					var member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
					if (member.ActualId > 0 && member2.ActualId > 0)
					{
						var connectedToBeam = context.ConnectionModel.BeamByOperationId(member.ActualId);
						var connectedToBeam2 = context.ConnectionModel.BeamByOperationId(member2.ActualId);
						List<IPlate> vectorPlates;
						if (connectedToBeam2 != null && connectedToBeam != null && ConnectionModelTools.GetParallelPlatesToVector(connectedToBeam2.Plates.Values, connectedToBeam.GetToConnectionDir().Direction, out vectorPlates, AngleTolerance))
						{
							// MemberPlate holds a 1-based position in vectorPlates, so a value of
							// 0 gives index -1 and leaves ConnectedToPlatePath unset.
							int index = libData.ReadObject<SelectOpCmdProp>((int)myID.MemberPlate).ActualId - 1;
							if (index >= 0 && index < vectorPlates.Count)
							{
								IPlate plate = vectorPlates[index];
								cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamPath(member2.ActualId, plate.Id, context);
							}
						}

						var connectedToPlate = GetConnectedBeamPlate(libData, context, (int)myID.ConnectedPlate, GetConnectedBeamPlates(connectedToBeam));
						if (connectedToPlate != null)
						{
							cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(member.ActualId, connectedToPlate.Id, context);
						}
					}
					break;

				default:
					throw new NotImplementedException();
			}


			cmdData.ConnectionGap = libData.ReadDouble((int)myID.ConnectionGap);
			cmdData.ConnectionAlignment = libData.ReadEnum<PositionCode>((int)myID.ConnectionAlignment);
			cmdData.ConnectionNotch = libData.ReadEnum<GussetNotchType>((int)myID.ConnectionNotched);
			cmdData.ConnectionNotchGap = libData.ReadDouble((int)myID.ConnectionNotchGap);
			cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);

			weldData.ToCM(cmdData.Weld, libData, context);
			boltsData3.ToCM(cmdData.Fastening, libData, context);
		}

		/// <summary>
		/// Adds the two weld properties written by CleanUpDefaultValues, ids 105 and 25
		/// (WeldDataPlate), as weld-info parts typed WeldDataCmdProp, on top of the base map.
		/// </summary>
		public override List<LibCommand.PropertyMapItem> GetPropertyMap()
		{
			List<LibCommand.PropertyMapItem> map = base.GetPropertyMap();
			map.Add(new LibCommand.PropertyMapItem()
			{
				PropertyID = 105,
				PartType = ConnectionPartType.WeldInfo,
				PropertyType = typeof(WeldDataCmdProp)
			});
			map.Add(new LibCommand.PropertyMapItem()
			{
				PropertyID = 25,
				PartType = ConnectionPartType.WeldInfo,
				PropertyType = typeof(WeldDataCmdProp)
			});
			return map;
		}
		#endregion // Public / Internal Methods
	}
}

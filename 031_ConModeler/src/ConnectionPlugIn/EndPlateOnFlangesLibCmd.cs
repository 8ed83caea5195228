/*
 * Builds and maintains the settings of a connection operation made of an end plate, a second
 * beam-side end plate, stiffeners, bolts and welds, all stored by integer id in a LibItemData.
 * CreateMyDefine lays out the entries, InitializeOperation picks the members and writes starting
 * values, and CleanUpDefaultValues reads the plates and welds already in the connection model back
 * into those entries. MyValidate hides entries according to the current choices, rejects bad input
 * and can pick a member automatically, while VersionUpdate migrates data stored under older global
 * versions. FromCM and ToCM copy the same ids to and from an EndPlateOnFlangesData object, and
 * GetPropertyMap ties some ids to model part types.
 */
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Connections.Properties;
using SyneLin.IdeaProject;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using static GALVENO.Extension;
using CI.Mathematics;
using CI.ApplicationSettings.PreDesign;

namespace ConModeler.ConnectionPlugIn
{
	[Guid("7F1C1F04-51EC-422B-BA60-BCAE72ADCD16")]
	public class EndPlateOnFlangesLibCmd : LibCommandItem<EndPlateOnFlangesData>
	{
		/// <summary>
		/// Passes null as the second base argument and creates a UnitsProvider, which the thickness
		/// validation in MyValidate uses later.
		/// </summary>
		public EndPlateOnFlangesLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider, null)
		{
			myUnitsProvider = new UnitsProvider();
		}
		/// <summary>
		/// The sub-library helpers below add their own entries during CreateMyDefine and are asked
		/// again, in the same order, when validating and when converting with FromCM and ToCM.
		/// </summary>
		static readonly EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01);

		static readonly ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
		static readonly ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(default(PolarInputType), 0);

		static readonly WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

		/// <summary>
		/// Ids of entries that this class reads, writes or hides without adding them in its own
		/// AddX calls. Their values (105 to 426) lie above the myID range (0 to 24), so the two
		/// sets never collide in the LibItemData.
		/// </summary>
		private const int PlateMaterialId = 150;
		private const int PlateThicknessId = 151;
		private const int PlateEditorId = 152;
		private const int WeldDataMemberId = 105;
		private const int WeldDataPlateId = 106;
		private const int PlateWidthId = 251;
		private const int PlateHeightId = 252;
		private const int PlateSizeMethodTypeId = 255;
		private const int ConnectionTypeId = 256;
		private const int BoltsTopBottomWidthId = 404;
		private const int FasteningDummyId = 408;
		private const int BoltsTopBottomHeightId = 409;
		private const int FasteningTopBottomWidthId = 425;
		private const int FasteningTopBottomHeightId = 426;

		#region LibCmd members

		/// <summary>
		/// Adds every entry of the operation to def. The order of the Add calls decides where each
		/// entry sits in def.Define, and the reordering step below depends on that order.
		/// </summary>
		internal override void CreateMyDefine(LibItemDefine def)
		{
			// Stored wizard settings are used only when they match the design code of the current
			// data. Otherwise the defaults for that code are used. Without a context they are
			// dropped, so both weld materials below come out null.
			WizardSettings defaultSettings = SettingsStorage.ReadData<WizardSettings>();
			PreferredRounding rounding = PreferredRounding.StandardUnit;
			if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
			{
				var designCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
				// Example: if the stored settings belong to a different design code than the
				// header of DataWs, WizardSettings.Default(designCode) replaces them and supplies
				// the weld material instead.
				if (defaultSettings == null || designCode != defaultSettings.DesignCode)
				{
					defaultSettings = WizardSettings.Default(designCode);
				}
				rounding = myContextProvider.ActualContext.Rounding;
			}
			else
				defaultSettings = null;

			// Member1, Member2 and RelatedMember hold beam operation ids, and MyValidate later
			// filters and auto-fills them.
			def.AddGroupe((int)myID.MainGroup, Resources.CmdName_EndPlateOnFlangesHeader, string.Empty);
			def.AddObject((int)myID.Member1, ConModeler.Properties.Resources.Member, ConModeler.Properties.Resources.Cmd_EndPlateMember1TT, new SelectOpCmdProp() { }, true);
			def.AddObject((int)myID.Member2, ConModeler.Properties.Resources.Member + " 2", ConModeler.Properties.Resources.Cmd_EndPlateMember2TT, new SelectOpCmdProp() { }, true);
			def.AddObject((int)myID.RelatedMember, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.Cmd_EndPlateOnFlangesRelatedToMemTT, new SelectOpCmdProp() { }, true);
			{
				basicPlateData.AddMyDefine(def, ConModeler.Properties.Resources.Cmd_EndPlateConnectionTypeTT, myContextProvider.ActualContext, myUnitsProvider);

				// Looks for the plate-size-method enum (id 255) that the basic plate sub-library
				// has just added. If it is missing, this block is skipped and HeightAutomatic
				// never gets defined.
				int plateSizeMethodTypeEnumIndex = def.Define.FindLastIndex(d => d.Id == PlateSizeMethodTypeId);
				if (plateSizeMethodTypeEnumIndex >= 0)
				{
					// Odstraní character
					for (int i = def.Define[plateSizeMethodTypeEnumIndex].EnumDef.Count - 1; i >= 0; i--)
					{
						// The loop walks backwards, so RemoveAt only shifts entries that have
						// already been checked and none is skipped.
						if (def.Define[plateSizeMethodTypeEnumIndex].EnumDef[i].Value == PlateSizeMethodTypes.Character.ToString())
							def.Define[plateSizeMethodTypeEnumIndex].EnumDef.RemoveAt(i);
					}

					// AddBool appends at the end of def.Define. The three steps that follow move
					// that new record to just after the size-method enum. Example: with the enum
					// at index 5 and 12 records, the bool goes from index 11 to index 6.
					def.AddBool((int)myID.HeightAutomatic, ConModeler.Properties.Resources.EndPlate_HeightAutomatic, ConModeler.Properties.Resources.EndPlate_HeightAutomaticTT, true);

					// Přesune poslední přidaný prvek za plateSizeMethodTypeEnumIndex
					var lastIndex = def.Define.Count - 1;
					var rec = def.Define[lastIndex];
					def.Define.RemoveAt(lastIndex);
					def.Define.Insert(plateSizeMethodTypeEnumIndex + 1, rec);
				}
			}
			//EndPlate on flanges beam
			{
				// This group describes the second end plate. MyValidate hides it unless the
				// connection type is Top_Bottom.
				def.AddGroupe((int)myID.BeamEndPlateGroup, Resources.CmdName_EndPlateOnFlangesBeamEndPlateHeader, string.Empty);
				def.AddObject<PlateMprlData>((int)myID.BeamEndPlateThickness, ConModeler.Properties.Resources.ThicknessCaption, ConModeler.Properties.Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"));
				def.AddEnum((int)myID.BeamPlateSize, ConModeler.Properties.Resources.PlateSizeInputMethod, ConModeler.Properties.Resources.PlateSizeInputMethodTT, PlateSizeMethodTypes.ManualWidthLength, LibCmdDefines.PlateSizeIdenticalNoCircleDefine);
				def.AddBool((int)myID.BeamPlateHeightAutomatic, ConModeler.Properties.Resources.EndPlate_HeightAutomatic, ConModeler.Properties.Resources.Cmd_EndPlateOnFlangesBeamHeightAutomaticTT, false);
				def.AddDouble((int)myID.BeamEndPlateOffsetTop, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetTop, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetTopTT, 0);
				def.AddDouble((int)myID.BeamEndPlateOffsetLeft, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetLeft, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetLeftTT, 0);
				def.AddDouble((int)myID.BeamEndPlateOffsetBottom, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetBottom, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetBottomTT, 0);
				def.AddDouble((int)myID.BeamEndPlateOffsetRight, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetRight, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetRightTT, 0);
			}
			def.AddGroupe((int)myID.StiffenerGroup, ConModeler.Properties.Resources.EndPlate_Stiffener, string.Empty);
			def.AddEnum((int)myID.StiffenerType, ConModeler.Properties.Resources.EndPlate_Stiff_Type, ConModeler.Properties.Resources.EndPlate_Stiff_TypeTT, EndPlateStiffener.One, LibCmdDefines.DefEndPlateStiffenerList);
			def.AddObject((int)myID.StiffenerMaterial, ConModeler.Properties.Resources.MaterialCaption, ConModeler.Properties.Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp() { Filter = MaterialType.Steel, DefaultValue = true });
			def.AddObject<PlateMprlData>((int)myID.StiffenerThickness, ConModeler.Properties.Resources.ThicknessCaption, ConModeler.Properties.Resources.StiffenerThicknessTT, SimpleCssFactory.Plate_T("0"));
			def.AddBool((int)myID.StiffenerChamferCorners, ConModeler.Properties.Resources.Cmd_Stiff_Tapered, ConModeler.Properties.Resources.Cmd_Stiff_TaperedTT, true);
			def.AddDouble((int)myID.StiffenerChamferSize, ConModeler.Properties.Resources.Cmd_Stiff_TaperSize, ConModeler.Properties.Resources.Cmd_Stiff_TaperSizeTT);

            // Both bolt sub-libraries define their entries under the anchoring fastener kind. They
            // use the same rounding preference as the plate data.
            boltsData.AddMyDefine(def, Fastener.Anchoring, rounding);
            boltsData3.AddMyDefine(def, Fastener.Anchoring, -0.03, -0.03, rounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight);

			def.AddGroupe((int)myID.WeldGroup, ConModeler.Properties.Resources.WeldsGroup, string.Empty);
			// The flange weld is added directly here, while the web and plate welds come from
			// weldData just below. All three later receive values from CleanUpDefaultValues.
			def.AddObject((int)myID.WeldDataMemberFlanges, ConModeler.Properties.Resources.FlangesCaption, ConModeler.Properties.Resources.FlangesWeldTT, new WeldDataCmdProp()
			{
				WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet,
				Size = 0d,
				Material = defaultSettings?.DefaultWeldingMaterial.IdMprl
			});
            // The webs weld defaults to a double fillet and the plate weld to a plain fillet. The
            // last argument hands over the current editor context.
            weldData.AddMyDefine(def, WeldTypeCode.DoubleFillet, ConModeler.Properties.Resources.WebsCaption, WeldTypeCode.Fillet, ConModeler.Properties.Resources.PlateCaption, ConModeler.Properties.Resources.WebsWeldTT, ConModeler.Properties.Resources.EndPlateWeldTT, true, myContextProvider.ActualContext);
			def.AddObject((int)myID.StiffenerWeld, ConModeler.Properties.Resources.EndPlate_Stiffener, ConModeler.Properties.Resources.EndPlateStiffenerWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0d, Material = defaultSettings?.DefaultWeldingMaterial.IdMprl });
			
			// The two plate-editor entries start with no operations and no edges. Their PartType
			// is what FromCM and VersionUpdate use to tell them apart.
			def.AddObject((int)myID.StiffenerPlateData, ConModeler.Properties.Resources.PlateEditor, "",
				new PlateEditorData()
				{
					PartType = PartType.EndPlateOnFlangesStiffener,
					Operations = new List<object>(),
					CountEdge = 0,
					IsWeldEdge = false
				});
			def.AddObject((int)myID.BeamEndPlateData,
				ConModeler.Properties.Resources.PlateEditor,
				"",
				new PlateEditorData()
				{
					PartType = PartType.EndPlateOnFlangesBeam,
					Operations = new List<object>(),
					CountEdge = 0,
					IsWeldEdge = false
				});

			// The Version entry starts at 0. VersionUpdate writes 1 into it after migrating old
			// data.
			def.AddInt((int)myID.Version, "Version", "", 0);
		}

		/// <summary>
		/// Fills the plate materials, thicknesses and weld types and sizes from the model. With
		/// cleanup false, no plates or welds are read, so only the default thicknesses and weld
		/// sizes are written, and the materials come from the first plates of Member1 and
		/// RelatedMember.
		/// </summary>
		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			// The Imperial preference selects the alternative default thicknesses and weld sizes
			// below.
			var rounding = pDSettings.PreferredRounding == PreferredRounding.Imperial;
			ConnectionDataContract data = null;
			if (context != null)
				data = context.DataWs;

			int currentOperationId = GetOperationID(libData);

			// Only beams that CheckBeamOperationId accepts for the current operation are searched
			// for the selected members.
			List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

			var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
			IConnectedBeam m1 = beams.Find(b => b.OperationId == member1.ActualId);
			// A hollow Member1 changes the starting weld types: a fillet towards the outside on
			// the web, and NotSpecified elsewhere.
			bool isHollow = m1.IsHollowSection();

			var member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
			IConnectedBeam m2 = beams.Find(b => b.OperationId == member2.ActualId);

			// A member plate is used only when the selection has a value. These plates are the
			// fallback source of material and weld base when the operation's own plates are
			// absent.
			IPlate plateM1 = member1.HasValue() ? m1?.Plates?.Values.FirstOrDefault() : null;
			IPlate plateEP = null;
			IPlate plateEP2 = null;
			IPlate stiffener = null;
			IPlate plateM2 = member2.HasValue() ? m2?.Plates?.Values.FirstOrDefault() : null;

			// Example: with the Imperial preference every plate thickness starts at 0.0127,
			// otherwise at 0.012. A thickness keeps this value whenever no plate is found or the
			// plate thickness is 0.
			var defaultValue = rounding ? 0.0127 : 0.012;
			double ShiftedEpThickness = defaultValue, EpThickness = defaultValue, StiffThickness = defaultValue;

			var ep_webWeldSize = rounding ? 0.00635 : 0.004;
			var ep_flangeWeldSize = rounding ? 0.00635 : 0.004;
			var shiftedEp_weldSize = rounding ? 0.00635 : 0.004;
			var stiff_notWebWeldSize = rounding ? 0.00635 : 0.004;

			var ep_web       = isHollow ? WeldDataCmdProp.WeldTypeCode.FilletWeldTowardsOutside : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
			var ep_notWeb    = isHollow ? WeldDataCmdProp.WeldTypeCode.NotSpecified : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
			var ep_shifted   = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
			var stiff_NotWeb = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

			// Each of the three plate blocks follows the same pattern. It finds the plate by
			// operation id and part type, sizes its welds with CalculateCleanUpWeldSize and writes
			// that size back to the welds. It takes the weld type from the first weld and rounds
			// the plate thickness, writing it back to the model.
			if (cleanup)
			{
				plateEP = context.ConnectionModel.AllPlates?.Values.Where(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.EndPlate).FirstOrDefault();
				var allWeldsEP = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, plateEP);

				// A weld counts as a web weld when the first connected part that is not the end
				// plate is a plate whose IsFlange() is false. If no such part exists, the null
				// comparison fails and the weld falls into otherWelds instead.
				var webWeldsFlange = allWeldsEP.Item1
					.Select(p => new { p, parts = p.ConnectedParts })
					.Select(a => new { a.p, notEp = a.parts?.FirstOrDefault(d => !(d is IPlate p && p.PartType == ConnectionPartType.EndPlate)) as IPlate })
					.Where(a => a.notEp?.IsFlange() == false)
					.Select(a => a.p);

				// nastavení velikosti svarů
				var weldSizing = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webWeldsFlange);
				// The computed size is written to every web weld in the model, not only to the
				// value stored in libData.
				ep_webWeldSize = weldSizing.weldSize;
				webWeldsFlange?.ForEach(w => w.Size = ep_webWeldSize);
				IWeld web_firstWeld = webWeldsFlange?.FirstOrDefault();
				if (web_firstWeld != null)
				{
					// For a hollow Member1, SetWeldPosition is applied to a clone of the first
					// weld and the type is read from that clone, so the model weld is not passed
					// to SetWeldPosition.
					if (m1 != null
						&& m1.IsHollowSection())
					{
						var tmp = web_firstWeld.Clone();
						(tmp).SetWeldPosition(m1);
						ep_web = tmp.WeldType;
					}
					else
					{
						ep_web = web_firstWeld.WeldType;
					}
				}
				else
				{
					// No web weld exists, so the stored size is 0 and the type NotSpecified.
					ep_webWeldSize = 0;
					ep_web = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}

				// The remaining end-plate welds, including those whose connected part could not be
				// identified, are sized and typed as the flange welds.
				var otherWelds = allWeldsEP.Item1.Except(webWeldsFlange);
				weldSizing = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, otherWelds);
				ep_flangeWeldSize = weldSizing.weldSize;
				otherWelds?.ForEach(w => w.Size = ep_flangeWeldSize);
				IWeld other_firstWeld = otherWelds?.FirstOrDefault();
				if (other_firstWeld != null)
				{
					if (m1 != null
						&& m1.IsHollowSection())
					{
						var tmp = other_firstWeld.Clone();
						tmp.SetWeldPosition(m1);
						ep_notWeb = tmp.WeldType;
					}
					else
					{
						ep_notWeb = other_firstWeld.WeldType;
					}
				}
				else
				{
					ep_flangeWeldSize = 0;
					ep_notWeb = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}

				// A plate with a nonzero thickness is rounded by Mround2 with the "up" mode at the
				// plate-thickness precision, and the result is written back into plateEP.
				EpThickness = (plateEP != null && plateEP.Thickness != 0) ? CI.Mathematics.Rounding.Mround2(plateEP.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : defaultValue;
				if (plateEP != null)
				{
					plateEP.Thickness = EpThickness;
				}

				// PartType and ConnectionPartType are different enums, so the part type is matched
				// by its numeric value.
				plateEP2 = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(p => p.OperationId == currentOperationId && (int)p.PartType == (int)PartType.EndPlateOnFlangesBeam);

				var allWeldsshiftedEP = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, plateEP2);

				weldSizing = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, allWeldsshiftedEP.Item1);
				shiftedEp_weldSize = weldSizing.weldSize;
				allWeldsshiftedEP.Item1?.ForEach(w => w.Size = shiftedEp_weldSize);
				IWeld shiftedEndPlate_firstWeld = allWeldsshiftedEP.Item1?.FirstOrDefault();
				// Only a weld type that is a defined WeldDataCmdProp.WeldTypeCode value is kept.
				// Any other value, or having no weld at all, stores size 0 and NotSpecified. The
				// web and flange welds above get no such check.
				if (shiftedEndPlate_firstWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)shiftedEndPlate_firstWeld.WeldType))
					ep_shifted = shiftedEndPlate_firstWeld.WeldType;
				else
				{
					shiftedEp_weldSize = 0;
					ep_shifted = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}

				ShiftedEpThickness = (plateEP2 != null && plateEP2.Thickness != 0) ? CI.Mathematics.Rounding.Mround2(plateEP2.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : defaultValue;
				if (plateEP2 != null)
				{
					plateEP2.Thickness = ShiftedEpThickness;
				}

				// The stiffener is found by its own part type. Its welds and thickness go through
				// the same size, type and rounding steps as the two end plates.
				stiffener = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.EndPlateOnFlangesStiffener);
				var allWeldsStiff = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, stiffener).Item1;

				weldSizing = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, allWeldsStiff);
				stiff_notWebWeldSize = weldSizing.weldSize;
				allWeldsStiff?.ForEach(w => w.Size = stiff_notWebWeldSize);
				var stiff_firstWeld = allWeldsStiff?.FirstOrDefault();
				if (stiff_firstWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)stiff_firstWeld.WeldType))
					stiff_NotWeb = stiff_firstWeld.WeldType;
				else
				{
					stiff_notWebWeldSize = 0;
					stiff_NotWeb = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}

				StiffThickness = (stiffener != null && stiffener.Thickness != 0) ? CI.Mathematics.Rounding.Mround2(stiffener.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : defaultValue;
				if (stiffener != null)
				{
					stiffener.Thickness = StiffThickness;
				}

			}

			// When a plate was not found, its material falls back to a member plate: the end plate
			// to Member1's plate, the stiffener to RelatedMember's plate.
			LibItemDataExtensions.WriteMaterial(libData, plateEP?.Material ?? plateM1?.Material, PlateMaterialId);
			LibItemDataExtensions.WriteMaterial(libData, stiffener?.Material ?? plateM2?.Material, (int)myID.StiffenerMaterial);

			// The end-plate thickness goes to BeamEndPlateThickness and the beam-side plate
			// thickness to PlateThicknessId. This matches GetPropertyMap, which ties those ids to
			// EndPlate and EndPlateOnFlangesBeam.
			LibItemDataExtensions.WritePlateThickness(libData, EpThickness, (int)myID.BeamEndPlateThickness);
			LibItemDataExtensions.WritePlateThickness(libData, ShiftedEpThickness, PlateThicknessId);
			LibItemDataExtensions.WritePlateThickness(libData, StiffThickness, (int)myID.StiffenerThickness);
			// Each weld is written against its own plate, or against the member plate when that
			// plate is absent, together with the current DataWs.
			LibItemDataExtensions.WriteWeld(libData, ep_notWeb, ep_flangeWeldSize, plateEP ?? plateM1, data, (int)myID.WeldDataMemberFlanges);
			LibItemDataExtensions.WriteWeld(libData, ep_web, ep_webWeldSize, plateEP ?? plateM1, data, WeldDataMemberId);
			LibItemDataExtensions.WriteWeld(libData, ep_shifted, shiftedEp_weldSize, plateEP2 ?? plateM1, data, WeldDataPlateId);
			LibItemDataExtensions.WriteWeld(libData, stiff_NotWeb, stiff_notWebWeldSize, stiffener ?? plateM2, data, (int)myID.StiffenerWeld);
		}



		/// <summary>
		/// Writes the starting values for a new operation. When DataWs is available it ends with
		/// CleanUpDefaultValues in non-cleanup mode, which only writes defaults and member-plate
		/// materials.
		/// </summary>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			var rounding = pDSettings.PreferredRounding == PreferredRounding.Imperial;
			InitializeOperationTools.GetRoundings(pDSettings);
			int currentOperationId = GetOperationID(libData);
			// Ended beams count here only if they carry a plate. An ended beam is preferred as
			// Member1, and a continuous beam is the fallback.
			var firtstContBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
			var firtstEndedBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, onlyWithPlate: true);
			IConnectedBeam connectedMember = firtstEndedBeam ?? firtstContBeam;
			if (connectedMember != null)
			{
				libData.WriteObject((int)myID.Member1, new SelectOpCmdProp()
				{
					ActualId = connectedMember.OperationId
				});

				var firstPlate = connectedMember.Plates.Values.FirstOrDefault();
			}
			// RelatedMember prefers a continuous beam, then another ended beam, then Member1
			// itself. Example: with no continuous beam and ended beams A (with a plate) and B,
			// Member1 is A and RelatedMember is B.
			var firstBeam = firtstContBeam
				?? InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId).FirstOrDefault(b => b != connectedMember)
				?? connectedMember;
			if (firstBeam != null)
			{
				libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp()
				{
					ActualId = firstBeam.OperationId
				});

				var firstPlate = firstBeam.Plates.Values.FirstOrDefault();
			}
			// The connection type comes from the manufacturing preference. Its value decides in
			// MyValidate which plate and bolt entries are shown.
			libData.WriteEnum(ConnectionTypeId, pDSettings.ManufacturingPreference);
			libData.WriteEnum(PlateSizeMethodTypeId, PlateSizeMethodTypes.ManualThickness);
			libData.WriteEnum((int)myID.BeamPlateSize, PlateSizeMethodTypes.ManualThickness);
			libData.WriteEnum((int)myID.StiffenerType, EndPlateStiffener.Two);
			libData.WriteBool((int)myID.StiffenerChamferCorners, false);
			libData.WriteDouble((int)myID.StiffenerChamferSize, 0);

            // The Imperial preference chooses the alternative values. Each group is written under
            // both the Bolts and the Fastening ids, so both bolt sub-libraries start from the same
            // layout.
            var boltPlateWidth = NumberGroups.Create(rounding ? -0.0508 : -0.05);
            var boltPlateHeight = NumberGroups.Create(rounding ? -0.0254 : -0.03);

			libData.WriteObject(BoltsTopBottomWidthId, boltPlateWidth);
			libData.WriteObject(FasteningTopBottomWidthId, boltPlateWidth);

			libData.WriteObject(BoltsTopBottomHeightId, boltPlateHeight);
			libData.WriteObject(FasteningTopBottomHeightId, boltPlateHeight);

			// Without workspace data there is no model to read, so the plate and weld defaults are
			// not written.
			if (context?.DataWs == null)
				return;

			CleanUpDefaultValues(libData, context, pDSettings, false);
		}


		/// <summary>
		/// Sets ret.UnVisibility from the current choices and may change the member selections. It
		/// returns false with ret.Message on the first invalid input. When anything changed, it
		/// returns the changed data in ret.ResData.
		/// </summary>
		internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			bool bRefresh = false;

			//jen referenční hodnoty
			ret.UnVisibility.Add((int)myID.Version, true);
			// These three entries only carry reference data and are never shown, whatever the
			// other choices are.
			ret.UnVisibility.Add((int)myID.StiffenerPlateData, true);
			ret.UnVisibility.Add((int)myID.BeamEndPlateData, true);

			ret.UnVisibility[(int)myID.BeamPlateHeightAutomatic] = true;

			int currentOperationId = GetOperationID(data);

			var relatedMemberSO = data.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
			var prevOpId = relatedMemberSO.ActualId;

			// The RelatedMember filter runs first, because the Member1 auto-pick below compares
			// against its possibly corrected id. Any change to the id requests a refresh.
			LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, relatedMemberSO, (int)myID.RelatedMember, ignoreUnequeOpId: false);
			bRefresh |= prevOpId != relatedMemberSO.ActualId;

			var member1SO = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
			var prevOpId1 = member1SO.ActualId;

			// Choosing first available member
			if (member1SO.ActualId == 0 || member1SO.ActualId == relatedMemberSO.ActualId)
			{
				// Takes the first workspace beam whose key differs from RelatedMember. Example:
				// RelatedMember 3, Member1 3 and beam keys 3 and 5 give Member1 5. If every key
				// equals RelatedMember, Member1 is left as it was.
				foreach (var beam in context.DataWs.Beams)
				{
					if (beam.Key != relatedMemberSO.ActualId)
					{
						member1SO.ActualId = beam.Key;
						bRefresh = true;
						break;
					}
				}
			}
			LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member1SO, (int)myID.Member1, ignoreUnequeOpId: false);
			bRefresh |= prevOpId1 != member1SO.ActualId;

			var member2SO = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);
			// Member2 is filtered with ignoreUnequeOpId set to true and is always hidden.
			LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member2SO, (int)myID.Member2, ignoreUnequeOpId: true);
			ret.UnVisibility.Add((int)myID.Member2, true);

			// With automatic height on, the manual width and height entries of the basic plate are
			// hidden.
			if (data.ReadBool((int)myID.HeightAutomatic))
				ret.UnVisibility[PlateWidthId] = ret.UnVisibility[PlateHeightId] = true;

			// This value is read as a ConnectionType from id 256. Any type other than Top_Bottom
			// hides the whole beam-side end plate group.
			ConnectionType plateSizeMethodType = data.ReadEnum<ConnectionType>(ConnectionTypeId);
			if (plateSizeMethodType != ConnectionType.Top_Bottom)
			{
				ret.UnVisibility[(int)myID.BeamEndPlateGroup] = true;
				ret.UnVisibility[(int)myID.BeamEndPlateThickness] = true;
				ret.UnVisibility[(int)myID.BeamPlateSize] = true;
				ret.UnVisibility[(int)myID.BeamEndPlateOffsetBottom] = true;
				ret.UnVisibility[(int)myID.BeamEndPlateOffsetLeft] = true;
				ret.UnVisibility[(int)myID.BeamEndPlateOffsetRight] = true;
				ret.UnVisibility[(int)myID.BeamEndPlateOffsetTop] = true;
			}
			else
			{
				PlateSizeMethodTypes beamPlateSizeType = data.ReadEnum<PlateSizeMethodTypes>((int)myID.BeamPlateSize);
				if (beamPlateSizeType == PlateSizeMethodTypes.ManualWidthLength)
				{
					//Není definice šířky ani výšky
					ret.UnVisibility[(int)myID.BeamEndPlateOffsetBottom] = true;
					ret.UnVisibility[(int)myID.BeamEndPlateOffsetLeft] = true;
					ret.UnVisibility[(int)myID.BeamEndPlateOffsetRight] = true;
					ret.UnVisibility[(int)myID.BeamEndPlateOffsetTop] = true;
				}
				else
				{
					// With the Identical flag, only the top and left offsets stay visible, because
					// ToCM copies them to bottom and right.
					bool isIdentical = beamPlateSizeType.HasFlag(PlateSizeMethodTypes.Identical);
					if (isIdentical)
					{
						ret.UnVisibility[(int)myID.BeamEndPlateOffsetBottom] = true;
						ret.UnVisibility[(int)myID.BeamEndPlateOffsetRight] = true;
					}
				}
			}

			// A single stiffener hides the stiffener material, thickness, chamfer and weld
			// entries. Otherwise the stiffener thickness must pass ValidatePlateThickness before
			// the method goes on.
			if (data.ReadEnum<EndPlateStiffener>((int)myID.StiffenerType) == EndPlateStiffener.One)
			{
				ret.UnVisibility.Add((int)myID.StiffenerMaterial, true);
				ret.UnVisibility.Add((int)myID.StiffenerThickness, true);
				ret.UnVisibility.Add((int)myID.StiffenerChamferCorners, true);
				ret.UnVisibility.Add((int)myID.StiffenerChamferSize, true);
				ret.UnVisibility[(int)myID.StiffenerWeld] = true;
			}
			else
			{
				var prt = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.StiffenerThickness).Thickness, myUnitsProvider);
				if (!string.IsNullOrEmpty(prt))
				{
					ret.Message = prt;
					return false;
				}
			}
			bool _bRefresh = false;
			// The basic plate sub-library reports its own refresh through _bRefresh, which is
			// folded into bRefresh right after.
			string message = basicPlateData.MyValidate(initialize, data, context, ret, ref _bRefresh);
			if (!string.IsNullOrEmpty(message))
			{
				ret.Message = message;
				return false;
			}
			bRefresh |= _bRefresh;

			// A negative chamfer size is rejected, even when chamfering is switched off.
			if (data.ReadDouble((int)myID.StiffenerChamferSize) < 0)
			{
				ret.Message = string.Format(ConModeler.Properties.Resources.NegativeValue, ConModeler.Properties.Resources.Cmd_Stiff_Tapered);
				return false;
			}


			// Top_Bottom validates both bolt sub-libraries against the plate size method (id 255)
			// and hides the dummy fastening entry. Left_Right hides every bolt entry.
			switch (plateSizeMethodType)
			{
				case ConnectionType.Top_Bottom:
					var bpSizeMethodType = data.ReadEnum<PlateSizeMethodTypes>(PlateSizeMethodTypeId);
					boltsData.MyValidate(initialize, data, context, ret, bpSizeMethodType, ref _bRefresh);
					boltsData3.MyValidate(initialize, data, context, ret, bpSizeMethodType, ref _bRefresh, false);
					ret.UnVisibility[FasteningDummyId] = true;
					break;
				case ConnectionType.Left_Right:
					boltsData.HideAll(ret.UnVisibility);
					boltsData3.HideAll(ret.UnVisibility);
					break;
				// Any other connection type throws. VersionUpdate rewrites the older MultiRow
				// value to Left_Right.
				default:
					throw new NotImplementedException("Not implemented connection type visibility.");
			}

			weldData.MyValidate(initialize, data, context, ret, ref _bRefresh);
			bRefresh |= _bRefresh;

			// Returning the data only on a change tells the caller that values such as the
			// auto-picked Member1 were rewritten.
			if (bRefresh)
				ret.ResData = data;

			return true;
		}

		/// <summary>
		/// Migrates stored data step by step, according to the global version it was saved with.
		/// The weld sub-library gets its own update first, for every version.
		/// </summary>
		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
			weldData.VersionUpdate(libData, globalVersion);

			bool writeVersion = false;

			// Below version 3, the flange weld takes the type and size of the member weld (id
			// 105). A missing flange weld object is created new.
			if (globalVersion < 3)
			{
				writeVersion = true;
				WeldDataCmdProp obj_wdms = libData.ReadObject<WeldDataCmdProp>(WeldDataMemberId);
				WeldDataCmdProp obj_wdm2 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
				if (obj_wdm2 == null)
					obj_wdm2 = new WeldDataCmdProp();

				obj_wdm2.WeldType = obj_wdms.WeldType;
				obj_wdm2.Size = obj_wdms.Size;
				libData.WriteObject((int)myID.WeldDataMemberFlanges, obj_wdm2);

				var endPlateEditorData = libData.ReadObject<PlateEditorData>(PlateEditorId);
				if (endPlateEditorData != null)
				{
					endPlateEditorData.PartType = PartType.EndPlate;
					libData.WriteObject(PlateEditorId, endPlateEditorData);
				}

				// MultiRow data is moved to Left_Right with both welds set to NotSpecified. After
				// this, MyValidate only has to handle Top_Bottom and Left_Right.
				if (libData.ReadEnum<ConnectionType>(ConnectionTypeId) == ConnectionType.MultiRow)
				{
					// Both names point at the same objects as obj_wdms and obj_wdm2, so the type
					// change also applies to those. The flange weld written just above is
					// overwritten with it.
					var shiftedWeldData = obj_wdms;
					var mainWeldData = obj_wdm2;
					mainWeldData.WeldType = shiftedWeldData.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;

					libData.WriteObject(WeldDataMemberId, shiftedWeldData);
					libData.WriteObject((int)myID.WeldDataMemberFlanges, mainWeldData);
					libData.WriteEnum(ConnectionTypeId, ConnectionType.Left_Right);
				}

				boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);

				// The stiffener weld takes a copy of the plate weld stored at id 106.
				WeldDataCmdProp obj_wdss = libData.ReadObject<WeldDataCmdProp>(WeldDataPlateId);
				libData.WriteObject((int)myID.StiffenerWeld, obj_wdss);
			}


			// Below version 6, the beam-side plate editor data is marked with the
			// EndPlateOnFlangesBeam part type.
			if (globalVersion < 6)
			{
				var endPlateEditorData = libData.ReadObject<PlateEditorData>((int)myID.BeamEndPlateData);
				if (endPlateEditorData != null)
				{
					endPlateEditorData.PartType = PartType.EndPlateOnFlangesBeam;
					libData.WriteObject((int)myID.BeamEndPlateData, endPlateEditorData);
				}
			}

			// Below version 14, the bolt data is converted to the fastener form using the stored
			// plate size method.
			if (globalVersion < 14)
			{
				ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(PlateSizeMethodTypeId), Fastener.Anchoring);
				writeVersion = true;
			}

			// Because every version below 6 is also below 14, Version is written as 1 for every
			// globalVersion below 14. Example: version 5 runs the 6 and 14 steps and writes 1,
			// while version 14 writes nothing.
			if (writeVersion)
				libData.WriteInt((int)myID.Version, 1);
		}

		/// <summary>
		/// Copies an EndPlateOnFlangesData object into libData. The helpers are called in the same
		/// order as in ToCM, so the two stay symmetric.
		/// </summary>
		public override void FromCM(LibItemData libData, EndPlateOnFlangesData cmdData, IConnectionEditorContext context)
		{
			libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.RelatedMember, context) });
			libData.WriteObject((int)myID.Member1, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.Member1, context) });
			libData.WriteObject((int)myID.Member2, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.Member2, context) });

			basicPlateData.FromCM(libData, cmdData, context);

			libData.WriteBool((int)myID.HeightAutomatic, cmdData.HeightAutomatic);

			libData.WriteEnum((int)myID.BeamPlateSize, cmdData.BeamPlateSize);
			// Thickness is given in metres and passed to Plate_T as a millimetre string with two
			// decimals. Example: 0.012 becomes "12.00".
			libData.WriteObject((int)myID.BeamEndPlateThickness, SimpleCssFactory.Plate_T((cmdData.BeamEndPlateThickness * 1000).ToString("F2")));

			libData.WriteDouble((int)myID.BeamEndPlateOffsetTop, cmdData.BeamEndPlateOffsetTop);
			libData.WriteDouble((int)myID.BeamEndPlateOffsetLeft, cmdData.BeamEndPlateOffsetLeft);
			libData.WriteDouble((int)myID.BeamEndPlateOffsetBottom, cmdData.BeamEndPlateOffsetBottom);
			libData.WriteDouble((int)myID.BeamEndPlateOffsetRight, cmdData.BeamEndPlateOffsetRight);


			libData.WriteEnum((int)myID.StiffenerType, cmdData.StiffenerType);

			// Only a name starting with "#" gives a material id: "#42" gives 42, and anything else
			// leaves 0. This mirrors ToCM, which writes "#" followed by the id, or null when the
			// id is below 1.
			int id = 0;
			if (!string.IsNullOrEmpty(cmdData.StiffenerMaterialName) && cmdData.StiffenerMaterialName.Substring(0, 1).Equals("#"))
				id = int.Parse(cmdData.StiffenerMaterialName.Substring(1, cmdData.StiffenerMaterialName.Length - 1));

			MatOpCmdProp matObj = libData.ReadObject<MatOpCmdProp>((int)myID.StiffenerMaterial);
			matObj.MatId = id;
			libData.WriteObject((int)myID.StiffenerMaterial, matObj);
			libData.WriteObject((int)myID.StiffenerThickness, SimpleCssFactory.Plate_T((cmdData.StiffenerThickness * 1000).ToString("F2")));
			libData.WriteDouble((int)myID.StiffenerChamferSize, cmdData.StiffenerChamferSize);
			libData.WriteBool((int)myID.StiffenerChamferCorners, cmdData.StiffenerChamferCorners);

			boltsData.FromCM(libData, cmdData.Anchoring, context);
			boltsData3.FromCM(libData, cmdData.Fastening, context);

			// The member and plate welds are taken over only when welding is enabled and a member
			// weld is present.
			if (cmdData.IsWeld && cmdData.MemberWeld != null)
				weldData.FromCM(libData, cmdData.MemberWeld, cmdData.PlateWeld, context);

			// The stiffener editor data is found by part type. If there is none, a default is
			// created and marked with the stiffener part type, so the entry always holds data of
			// the right kind.
			PlateEditorData eData = null;
			if (cmdData.ShapeData != null)
				eData = cmdData.ShapeData.FirstOrDefault(x => x.PartType == PartType.EndPlateOnFlangesStiffener);

			if (eData == null)
			{
				eData = PlateEditorData.Default;
				eData.PartType = PartType.EndPlateOnFlangesStiffener;
			}
			libData.WriteObject((int)myID.StiffenerPlateData, eData);
			// End distance EP plate

			eData = null;
			// The beam-side plate is matched by numeric part type value and filled with the same
			// default-and-mark fallback as the stiffener.
			if (cmdData.ShapeData != null)
				eData = cmdData.ShapeData.FirstOrDefault(x => (int)x.PartType == (int)PartType.EndPlateOnFlangesBeam);

			if (eData == null)
			{
				eData = PlateEditorData.Default;
				eData.PartType = PartType.EndPlateOnFlangesBeam;
			}
			libData.WriteObject((int)myID.BeamEndPlateData, eData);
			// Main flanges weld
			if (cmdData.MemberFlangesWeld != null)
			{
				// The flange and stiffener welds are written only when the incoming data has them.
				// Otherwise the values already in libData stay in place.
				MaterialMprlData weld_matInfo = ParseMaterial(cmdData.MemberFlangesWeld.WeldMaterialName, context.DataWs);
				WeldDataCmdProp weldObj = new WeldDataCmdProp()
				{
					WeldType = cmdData.MemberFlangesWeld.WeldType,
					Size = cmdData.MemberFlangesWeld.Size,
					Material = weld_matInfo
				};
				libData.WriteObject((int)myID.WeldDataMemberFlanges, weldObj);
			}
			//EP stiffener weld
			if (cmdData.StiffenerWeld != null)
			{
				MaterialMprlData weld_matInfo = ParseMaterial(cmdData.StiffenerWeld.WeldMaterialName, context.DataWs);
				WeldDataCmdProp weldObj = new WeldDataCmdProp()
				{
					WeldType = cmdData.StiffenerWeld.WeldType,
					Size = cmdData.StiffenerWeld.Size,
					Material = weld_matInfo
				};
				libData.WriteObject((int)myID.StiffenerWeld, weldObj);
			}
		}

		/// <summary>
		/// Fills an EndPlateOnFlangesData object from libData. Member ids are turned back into beam
		/// paths, or null when GetBeamPathOrNull finds none.
		/// </summary>
		public override void ToCM(EndPlateOnFlangesData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember).ActualId, context);
			cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member1).ActualId, context);
			cmdData.Member2 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);

			basicPlateData.ToCM(cmdData, libData, context);

			cmdData.HeightAutomatic = libData.ReadBool((int)myID.HeightAutomatic);

			cmdData.BeamPlateSize = libData.ReadEnum<PlateSizeMethodTypes>((int)myID.BeamPlateSize);
			cmdData.BeamEndPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BeamEndPlateThickness).Thickness;
			// Offsets are exported only when the size method is not ManualWidthLength. With the
			// Identical bit set, bottom equals top and right equals left. Example: top 0.02 and
			// left 0.01 give bottom 0.02 and right 0.01.
			if (cmdData.BeamPlateSize != PlateSizeMethodTypes.ManualWidthLength)
			{
				bool identical = ((int)cmdData.BeamPlateSize & (int)PlateSizeMethodTypes.Identical) > 0;
				cmdData.BeamEndPlateOffsetTop = libData.ReadDouble((int)myID.BeamEndPlateOffsetTop);
				cmdData.BeamEndPlateOffsetLeft = libData.ReadDouble((int)myID.BeamEndPlateOffsetLeft);
				if (identical)
				{
					cmdData.BeamEndPlateOffsetBottom = cmdData.BeamEndPlateOffsetTop;
					cmdData.BeamEndPlateOffsetRight = cmdData.BeamEndPlateOffsetLeft;
				}
				else
				{
					cmdData.BeamEndPlateOffsetBottom = libData.ReadDouble((int)myID.BeamEndPlateOffsetBottom);
					cmdData.BeamEndPlateOffsetRight = libData.ReadDouble((int)myID.BeamEndPlateOffsetRight);
				}
			}

			cmdData.StiffenerType = libData.ReadEnum<EndPlateStiffener>((int)myID.StiffenerType);
			MatOpCmdProp matObj = libData.ReadObject<MatOpCmdProp>((int)myID.StiffenerMaterial);
			// A material id below 1 exports as a null name, so FromCM later reads it back as id 0.
			if (matObj.MatId < 1)
				cmdData.StiffenerMaterialName = null;
			else
				cmdData.StiffenerMaterialName = "#" + matObj.MatId.ToString();

			cmdData.StiffenerThickness = libData.ReadObject<PlateMprlData>((int)myID.StiffenerThickness).Thickness;
			cmdData.StiffenerChamferSize = libData.ReadDouble((int)myID.StiffenerChamferSize);
			cmdData.StiffenerChamferCorners = libData.ReadBool((int)myID.StiffenerChamferCorners);

			var bp_sizeMT = libData.ReadEnum<PlateSizeMethodTypes>(PlateSizeMethodTypeId);
			boltsData.ToCM(cmdData.Anchoring, libData, context, bp_sizeMT);
			// Fastening is exported only when the bolt sub-library reports that the data comes
			// from the open model. Otherwise it is set to null.
			if (boltsData3.IsFromOpenModel(libData))
				boltsData3.ToCM(cmdData.Fastening, libData, context);
			else
				cmdData.Fastening = null;

			if (cmdData.IsWeld)
				weldData.ToCM(cmdData.MemberWeld, cmdData.PlateWeld, libData, context);

			// End distance
			PlateEditorData eDataSt = libData.ReadObject<PlateEditorData>((int)myID.StiffenerPlateData);
			// Both editor entries are appended to ShapeData, which must already exist. FromCM
			// later finds them by part type, not by position.
			cmdData.ShapeData.Add(eDataSt);

			// End distance EP plate
			PlateEditorData eDataPl = libData.ReadObject<PlateEditorData>((int)myID.BeamEndPlateData);
			cmdData.ShapeData.Add(eDataPl);

			// Weld conversion uses the design code from the workspace header, so DataWs must be
			// present here.
			LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges), cmdData.MemberFlangesWeld, context.DataWs.HeaderData.DesignCode);
			LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.StiffenerWeld), cmdData.StiffenerWeld, context.DataWs.HeaderData.DesignCode);
		}
		#endregion

		/// <summary>
		/// Extends the base map so that the flange, stiffener, member and plate weld ids and the
		/// three thickness ids are tied to the part types they describe in the model.
		/// </summary>
		public override List<PropertyMapItem> GetPropertyMap()
		{
			var map = base.GetPropertyMap();
			map.Add(new PropertyMapItem() { PropertyID = (int)myID.WeldDataMemberFlanges, PartType = ConnectionPartType.Left_Right_Bolt_Op, PropertyType = typeof(WeldDataCmdProp) });
			map.Add(new PropertyMapItem() { PropertyID = (int)myID.StiffenerWeld, PartType = ConnectionPartType.EndPlateOnFlangesStiffener, PropertyType = typeof(WeldDataCmdProp) });
			map.Add(new PropertyMapItem() { PropertyID = WeldDataMemberId, PartType = ConnectionPartType.Top_Bottom_Bolt_Op, PropertyType = typeof(WeldDataCmdProp) });
			map.Add(new PropertyMapItem() { PropertyID = WeldDataPlateId, PartType = ConnectionPartType.Left_Right_Bolt_Op, PropertyType = typeof(WeldDataCmdProp) });
			map.Add(new PropertyMapItem() { PropertyID = PlateThicknessId, PartType = ConnectionPartType.EndPlateOnFlangesBeam, PropertyType = typeof(PlateMprlData) });
			map.Add(new PropertyMapItem() { PropertyID = (int)myID.BeamEndPlateThickness, PartType = ConnectionPartType.EndPlate, PropertyType = typeof(PlateMprlData) });
			map.Add(new PropertyMapItem() { PropertyID = (int)myID.StiffenerThickness, PartType = ConnectionPartType.EndPlateOnFlangesStiffener, PropertyType = typeof(PlateMprlData) });
			return map;
		}

		/// <summary>
		/// Ids of the entries this class adds itself. They must stay distinct from the private
		/// constant ids, because stored data is looked up by these numbers.
		/// </summary>
		public enum myID : int
		{
			MainGroup = 0,
			Member1 = 1,
			Member2 = 2,
			RelatedMember = 3,
			HeightAutomatic = 4,
			StiffenerGroup = 5,
			StiffenerType = 6,
			StiffenerMaterial = 7,
			StiffenerThickness = 8,
			StiffenerChamferCorners = 9,
			StiffenerChamferSize = 10,
			Version = 11,
			StiffenerPlateData = 12,
			WeldGroup = 13,
			WeldDataMemberFlanges = 14,
			StiffenerWeld = 15,
			BeamEndPlateGroup = 16,
			BeamPlateSize = 17,
			BeamPlateHeightAutomatic = 18,
			BeamEndPlateOffsetTop = 19,
			BeamEndPlateOffsetBottom = 20,
			BeamEndPlateOffsetLeft = 21,
			BeamEndPlateOffsetRight = 22,
			BeamEndPlateData = 23,
			BeamEndPlateThickness = 24,
		}
	}
}

/*
 * Defines a library command that cuts one plate, the modified part, by another plate or a member,
 * the cutting part, and keeps its parameters as numbered items in a LibItemData. CreateMyDefine
 * declares the items, and InitializeOperation picks default parts from the connection model and
 * then calls CleanUpDefaultValues to derive the weld. MyValidate decides which items the editor
 * hides. FromCM and ToCM convert between the item store and a CutPlateData object. VersionUpdate
 * migrates older layouts, with UpdateToV17 folding the separate beam, plate-of-beam and plate
 * selectors into the single ModifiedEntity and CuttingEntity items. A shared static weld
 * sub-command handles the weld items in the define, validate, version and conversion steps.
 */
using CI.ApplicationSettings.PreDesign;
using CI.ApplicationSettings.User;
using CI.Connections.UI;
using CI.Connections.WS.DTO;
using static GALVENO.Extension;
using ConModeler.Globals;
using SyneLin.Checkbones.CM.Mechanical.Cutting;
using SyneLin.Common;
using SyneLin.WsLib;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The fixed Guid gives the command type a stable identity through the interop attribute, so it
	/// should stay unchanged.
	/// </summary>
	[Guid("d0873661-dd20-4aa0-bbe9-370df692caaa")]
	public class CutPlateCmd : LibCommandItem<CutPlateData>
	{
        /// <summary>
        /// Static, so one WeldSubLibCmd instance serves every CutPlateCmd; it adds, validates,
        /// migrates and converts the weld items alongside this command's own items.
        /// </summary>
        private static readonly WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// Item ids under which values are written to and read from LibItemData. UpdateToV17 still
        /// reads the legacy ids 1 to 4 and 6 to 9 from stored data, so existing numbers must not be
        /// reassigned.
        /// </summary>
        public enum myID : int
        {
            MainGroup = 0,
            CuttingItemType = 1,
            CuttingBeam = 2,
            CuttingBeamPlate = 3,
            CuttingPlate = 4,
            CuttingSurface = 5,
            ModifiedItemType = 6,
            ModifiedBeam = 7,
            ModifiedBeamPlate = 8,
            ModifiedPlate = 9,
            Gap = 10,
            IsWeld = 11,
            RemainingPart = 12,
            PlateAdjustment = 13,
            ModifiedItemGroup = 14,
            CutByItemGroup = 15,
            Version = 16,
            Method = 17,
            CuttingEntity = 18,
            ModifiedEntity = 19,
            CutMethodSurface = 20,
        };

        public CutPlateCmd(IConnectionEditorContextProvider contextProvider) 
			: base(contextProvider)
		{
		}

		/// <summary>
		/// Registers all items in three groups: main settings, the modified part and the cut-by
		/// part. The weld items come last, followed by the hidden Version integer.
		/// </summary>
		public override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_CutPlate, "");

			// PlateAdjustment defaults to None. MyValidate uses this value to decide whether
			// RemainingPart, CuttingSurface, Gap and the weld items are shown.
			def.AddEnum((int)myID.PlateAdjustment, Resources.Type, Resources.PlateCutType, PlateAdjustmentType.None, LibCmdDefines.PlateAdjustmentTypeList);
			def.AddDouble((int)myID.Gap, Resources.OffsetCaption, Resources.CutCmd_OffsetTT, 0, SyneLin.Common.TypeUnit.Distance);
			def.AddBool((int)myID.IsWeld, Resources.IsWeldedCaption, Resources.IsWeldedCaptionTT, true);

			def.AddGroupe((int)myID.ModifiedItemGroup, Resources.ModifiedItemCaption, ""); //"Modified part"
			def.AddEnum((int)myID.ModifiedItemType, Resources.Cmd_PltCut_ModifiedItemType, Resources.Cmd_PltCut_ModifiedItemTypeTT, RequiredPartType.Plate, LibCmdDefines.ConnectionPartBeamPlateDefine);
            def.AddObject((int)myID.ModifiedBeam, Resources.Cmd_PltCut_ModifiedMember, Resources.Cmd_PltCut_ModifiedMemberTT, new SelectOpCmdProp());
            def.AddObject((int)myID.ModifiedBeamPlate, Resources.Cmd_PltCut_ModifiedMemberPart, Resources.Cmd_PltCut_ModifiedMemberPartTT, new SelectOpCmdProp());
            def.AddObject((int)myID.ModifiedPlate, Resources.Cmd_PltCut_ModifiedPlate, Resources.Cmd_PltCut_ModifiedPlateTT, new SelectOpCmdProp());
            // ModifiedEntity replaces the three ModifiedBeam, ModifiedBeamPlate and ModifiedPlate
            // selectors. It carries a part-type switch whose allowed types are serialized from
            // ConnectionPartBeamPlateLst, and it defaults to Plate.
            def.AddObject((int)myID.ModifiedEntity, Resources.ModifiedItemCaption, Resources.ModifiedItemCaption, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate }, true, TypeUnit.NotSpecified, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddEnum((int)myID.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT,
								PlateSideCode.PlusSide, LibCmdDefines.PlateSidePlusMininusDefine);

			def.AddGroupe((int)myID.CutByItemGroup, Resources.CutCmd_CutBy, "");
			def.AddEnum((int)myID.CuttingItemType, Resources.Cmd_PltCut_CuttingItemType, Resources.Cmd_PltCut_CuttingItemTypeTT, RequiredPartType.Plate, LibCmdDefines.ItemTypeDefine);
            def.AddObject((int)myID.CuttingBeam, Resources.Cmd_PltCut_CuttingMember, Resources.Cmd_PltCut_CuttingMemberTT,new SelectOpCmdProp());
            def.AddObject((int)myID.CuttingBeamPlate, Resources.Cmd_PltCut_CuttingMemberPart, Resources.Cmd_PltCut_CuttingMemberPartTT, new SelectOpCmdProp());
            def.AddObject((int)myID.CuttingPlate, Resources.Cmd_PltCut_CuttingPlate, Resources.Cmd_PltCut_CuttingPlateTT, new SelectOpCmdProp());
            // CuttingEntity is the combined cut-by selector, built the same way as ModifiedEntity.
            // Its ActualId holds either a plate id or a beam/plate-of-beam id, depending on
            // PartType.
            def.AddObject((int)myID.CuttingEntity, Resources.CutCmd_CutBy, Resources.CutCmd_CutByTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate }, true, TypeUnit.NotSpecified, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddEnum((int)myID.CuttingSurface, Resources.Cmd_PltCut_CuttingSurface, Resources.Cmd_PltCut_CuttingSurfaceTT, PlateSideCode.PlusSide, LibCmdDefines.PlateSidePlusMininusDefine);
			def.AddEnum((int)myID.Method, Resources.Cmd_CuttingMethod, Resources.Cmd_CuttingMethodTT, CutMethod.Cut,  LibCmdDefines.CutMethodTypeDefine);
			// CutMethodSurface reuses the Method caption but its own list. MyValidate shows it in
			// place of Method only when a compressed timber beam is involved.
			def.AddEnum((int)myID.CutMethodSurface, Resources.Cmd_CuttingMethod, Resources.Cmd_CuttingMethodTT_Surface, CutMethod.Surface, LibCmdDefines.CutMethodSurfaceTypeDefine);

			// Weld items default to a corner fillet.
			weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.CornerFillet, Resources.AllWelds, Resources.AllWeldsTT, false, myContextProvider.ActualContext);
			def.AddInt((int)myID.Version, "Version", "", 0);
		}

		/// <summary>
		/// Resolves the modified and cutting plates from the two entity items and writes the
		/// resulting weld type and size to weld item 105. When cleanup is false, the weld lookup is
		/// skipped and the defaults DoubleFillet and the rounding-dependent size are written.
		/// </summary>
		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			ConnectionDataContract dataWS = context?.DataWs;
            // Golden-ratio rounding selects the 6.35e-3 default weld size further down; any other
            // rounding selects 4.0e-3.
            bool useGoldenRatio = pDSettings.PreferredRounding == PreferredRounding.GoldenRatio;
            int currentOperationId = GetOperationID(libData);

            // Modified part
            var modifiedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            IPlate modifiedPlate = null;
            // A plate entity's ActualId is a part operation id. Any other part type stores a
            // composite beam/plate-of-beam id that must be split first.
            if (modifiedEntity.PartType == RequiredPartType.Plate)
            {
                modifiedPlate = context.ConnectionModel.PartByOperationId(modifiedEntity.ActualId) as IPlate;
            }
            else
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(modifiedEntity.ActualId, out var memberInx, out var plateInx);
                var beam = context.ConnectionModel.BeamByOperationId(memberInx);
                if (beam != null)
                {
                    // A negative plate index means the whole member was chosen, so the member's
                    // first plate stands in. An index past the end of the plate list leaves
                    // modifiedPlate null.
                    if (plateInx >= 0)
                    {
                        var plates = LibCmdTools.GetPlatesOfBeam(beam);
                        if (plates.Count > plateInx)
                        {
                            modifiedPlate = plates[plateInx];
                        }
                    }
                    else
                    {
						modifiedPlate = beam?.Plates?.Values?.FirstOrDefault();
					}
                }
            }

            // Cutting part
            var cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);
            IPlate cuttingPlate = null;
            // Same resolution as for the modified part, applied to the cut-by selection.
            if (cuttingEntity.PartType == RequiredPartType.Plate)
            {
                cuttingPlate = context.ConnectionModel.PartByOperationId(cuttingEntity.ActualId) as IPlate;
            }
            else
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out var memberInx, out var plateInx);
                var beam = context.ConnectionModel.BeamByOperationId(memberInx);
                if (beam != null)
                {
                    if (plateInx >= 0)
                    {
                        var plates = LibCmdTools.GetPlatesOfBeam(beam);
                        if (plates.Count > plateInx)
                        {
                            cuttingPlate = plates[plateInx];
                        }
                    }
                    else
                    {
						cuttingPlate = beam?.Plates?.Values?.FirstOrDefault();
					}
                }
            }


            // weld


            double wSize = useGoldenRatio ? 6.35e-3 : 4.0e-3;
            var wType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            // Only with cleanup and a resolved modified plate are the existing welds of this
            // operation queried. Every such weld is resized to the computed clean-up size.
            if (cleanup && StrategyHelper.HasValue(modifiedPlate))
            {
                var welds = SyneLin.Connections.Commands.ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, modifiedPlate, true).Item1;
                var cleanUpWeldSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                wSize = cleanUpWeldSize.Item1;
                welds?.ForEach(w => w.Size = wSize);
                IWeld welda = welds?.FirstOrDefault();
                // The first weld's type is kept only if it maps to a defined WeldTypeCode. When no
                // weld exists, or its type is unknown, the size becomes 0 and the type
                // NotSpecified, which records that no weld is present.
                if (welda != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)welda.WeldType))
                {
                    wType = (WeldDataCmdProp.WeldTypeCode)welda.WeldType;
                }
                else
                {
                    wSize = 0.0;
                    wType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
            }

            //write to libdata
            libData.WriteWeld(wType, wSize, modifiedPlate, cuttingPlate, dataWS, 105);
        }

		/// <summary>
		/// Sets default values for a new operation and picks a default modified plate and cutting
		/// beam from the model. It finishes with CleanUpDefaultValues without weld clean-up when a
		/// web-service context is present.
		/// </summary>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			// decimals
			var roundType = pDSettings.PreferredRounding;
			var rounding = InitializeOperationTools.GetRoundings(pDSettings);

            // main body
            int opId = GetOperationID(libData);
            // The first continuous and first ended beam of this operation drive the fallback
            // choice of parts below.
            var contiBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, opId);
            var endedBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, opId, true);

			libData.WriteEnum((int)myID.PlateAdjustment, PlateAdjustmentType.None);

			libData.WriteDouble((int)myID.Gap, 0);
			libData.WriteEnum((int)myID.RemainingPart, PlateSideCode.PlusSide);

            // initialize modified part
            var modifiedPlate = context.ConnectionModel.AllPlates.Values.FirstOrDefault(p => p.Parameters is IGeneralPlateParam) ?? context.ConnectionModel.AllPlates.Values.FirstOrDefault(p => p.Assembly == null);

            // First non-rod, non-timber beam. It serves as the default cutting beam when a
            // standalone plate was found, and as the last-resort source of the modified plate
            // otherwise.
            var activeBeam = context.ConnectionModel.Beams.Values.First(b => !b.IsRod() && !b.IsTimberSection());
            SelectOpCmdWithFilterSwitchProp modifiedEntity = new SelectOpCmdWithFilterSwitchProp();
            if (modifiedPlate != null)
            {
                modifiedEntity.PartType = RequiredPartType.Plate;
                modifiedEntity.ActualId = modifiedPlate.OperationId;
            }
            else
            {   
                modifiedEntity.PartType = RequiredPartType.Beam;
                // Takes the first plate of the first ended beam, or else of the active beam. The
                // modified entity then stores the owning beam with plate index 0 as a composite
                // id.
                modifiedPlate = endedBeam?.Plates?.Values.FirstOrDefault() ?? activeBeam.Plates.Values.First();
                var modifiedBeam = modifiedPlate.Assembly as IConnectedBeam;
                modifiedEntity.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(modifiedBeam.OperationId, 0);
                var mcontinuousBeams = InitializeOperationTools.GetContinuousBeams(context.ConnectionModel, opId).Where(b => b != contiBeam);
                var mendedBeams = InitializeOperationTools.GetEndedBeams(context.ConnectionModel, opId).Where(b => b != endedBeam);
                // Picks a continuous beam other than the first one, then the first continuous
                // beam, then another ended beam, then the first ended beam. In most connections
                // this makes the cutting beam differ from the ended beam whose plate is modified.
                activeBeam = mcontinuousBeams.FirstOrDefault() ?? contiBeam ?? mendedBeams.FirstOrDefault() ?? endedBeam;
            }
            libData.WriteObject((int)myID.ModifiedEntity, modifiedEntity);

            // initialize cutting beam
            libData.WriteObject((int)myID.CuttingEntity, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam, ActualId = activeBeam.OperationId});

            // Cutting rectangular (L sections, RHS, etc. needs cutting as Surface, not as rectangle as default)
            libData.WriteEnum((int)myID.Method, CutMethod.Surface);

            // Without DataWs, the weld items keep whatever the weld define supplied.
            if (context?.DataWs is null)
                return;

            this.CleanUpDefaultValues(libData, context, pDSettings, false);
		}

		/// <summary>
		/// Fills ret.UnVisibility, where true hides an item, based on the selected parts, the plate
		/// adjustment and timber members. It may also force Method to Surface in data, and it
		/// always returns true.
		/// </summary>
		public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			// CutMethodSurface, IsWeld and Version start hidden. The timber branches below are the
			// only places that show CutMethodSurface again.
			ret.UnVisibility[(int)myID.CutMethodSurface] = true;
            LibCmdTools.SetVisibilityFor((int)myID.IsWeld, true, ret.UnVisibility);
            LibCmdTools.SetVisibilityFor((int)myID.Version, true, ret.UnVisibility);

            int currentOperationId = GetOperationID(data);

            // Cutting entity
            var cuttingEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);
            // Beams that belong to this operation, used to find the beam behind each entity.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // ActualId may be a plain beam id, as written by InitializeOperation, or a composite
            // one; when the direct match fails, the beam part of the composite is tried.
            var activeBeam = beams?.Find(beam => beam.OperationId == cuttingEntity.ActualId);
            if (activeBeam == null)
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int bInx, out int _);
                activeBeam = beams?.Find(beam => beam.OperationId == bInx);
            }

            bool visibleRemainingPart = false;
            bool visibleGapSize = false;
            bool visibleCuttingMethod = false;
            bool visibleWeld = true;
            // The stored IsWeld flag sets the starting weld visibility. Only PlateAdjustment All
            // can force it back on, and timber members force it off.
            visibleWeld = data.ReadBool((int)myID.IsWeld);
            bool visibleWeldData = false;

            weldData.MyValidate(initialize, data, context, ret, ref visibleWeldData);
            ret.UnVisibility[(int)myID.Method] = true;

            // The legacy per-kind selectors are always hidden, because the entity items replace
            // them in the editor.
            ret.UnVisibility[(int)myID.CuttingItemType] = true;
            ret.UnVisibility[(int)myID.CuttingBeam] = true;
            ret.UnVisibility[(int)myID.CuttingBeamPlate] = true;
            ret.UnVisibility[(int)myID.CuttingPlate] = true;
            // modified
            ret.UnVisibility[(int)myID.ModifiedItemType] = true;
            ret.UnVisibility[(int)myID.ModifiedBeam] = true;
            ret.UnVisibility[(int)myID.ModifiedBeamPlate] = true;
            ret.UnVisibility[(int)myID.ModifiedPlate] = true;

            if (cuttingEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, cuttingEntity, (int)myID.CuttingEntity);
            }
            else
            {
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, cuttingEntity, (int)myID.CuttingEntity);
                // For a whole cutting member, Method and CuttingSurface become visible. This
                // happens when the entity is a plain beam id whose extracted beam does not exist,
                // or when the plate index is negative. Selecting a plate of a member keeps both
                // hidden.
                if (cuttingEntity.PartType == RequiredPartType.Beam)
                {
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int beamInx, out int plateInx);
                    if (activeBeam != null)
                    {
                        if (context.ConnectionModel.BeamByOperationId(beamInx) == null || plateInx < 0)
                        {
							ret.UnVisibility[(int)myID.Method] = false;
							visibleGapSize = true;
						}
                    }
                    else
                    {
                        if (plateInx < 0)
                        {
                            ret.UnVisibility[(int)myID.Method] = false;
                            visibleGapSize = true;
                        }
                    }
                }
            }

            // Validation modified entity
            var modifiedEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            var activeModBeam = beams?.Find(beam => beam.OperationId == modifiedEntity.ActualId);
            if (activeModBeam == null)
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(modifiedEntity.ActualId, out int bInx, out int _);
                activeModBeam = beams?.Find(beam => beam.OperationId == bInx);
            }
            if (modifiedEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, modifiedEntity, (int)myID.ModifiedEntity);
            }
            else
            {
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, modifiedEntity, (int)myID.ModifiedEntity);
            }

            // ShortenCut shows RemainingPart and CuttingSurface; All additionally shows Gap and
            // forces the weld items visible. Example: with None and a whole-beam cutting entity,
            // Method and CuttingSurface show while Gap and RemainingPart stay hidden.
            var plateAdj = data.ReadEnum<PlateAdjustmentType>((int)myID.PlateAdjustment);
            if (plateAdj == PlateAdjustmentType.ShortenCut)
            {
                visibleRemainingPart = true;
                visibleGapSize = true;
            }
            else if (plateAdj == PlateAdjustmentType.All)
            {
                visibleWeld = true;
                visibleCuttingMethod = true;
                visibleRemainingPart = true;
                visibleGapSize = true;
            }

            // A compressed timber cutting beam hides Gap and the welds and swaps Method for
            // CutMethodSurface. It also writes Surface into Method, so the stored value matches
            // the only visible choice. RemainingPart stays visible only when the whole member
            // cuts.
            if (activeBeam != null && activeBeam.BeamType == BeamType.CompressedTimber)
            {
                visibleCuttingMethod = false;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int _, out int plateInx);
                visibleRemainingPart = plateInx < 0;
                visibleWeld = false;

                ret.UnVisibility[(int)myID.Method] = true;
                ret.UnVisibility[(int)myID.CutMethodSurface] = false;
                data.WriteEnum((int)myID.Method, CutMethod.Surface);
			}
            // A compressed timber modified beam applies the same surface-only rule but leaves
            // RemainingPart as decided above.
            if (activeModBeam != null && activeModBeam.BeamType == BeamType.CompressedTimber)
            {
                visibleCuttingMethod = false;
                visibleWeld = false;
                ret.UnVisibility[(int)myID.Method] = true;
                ret.UnVisibility[(int)myID.CutMethodSurface] = false;
                data.WriteEnum((int)myID.Method, CutMethod.Surface);
            }

            // visibleCuttingMethod governs the Gap item and visibleGapSize governs the
            // CuttingSurface item.
            if (!visibleCuttingMethod)
            {
                ret.UnVisibility.Add((int)myID.Gap, true);
            }

            if (!visibleRemainingPart)
            {
                ret.UnVisibility.Add((int)myID.RemainingPart, true);
            }

            if (!visibleGapSize)
            {
                ret.UnVisibility.Add((int)myID.CuttingSurface, true);
            }

            // When the weld is hidden, every weld sub-item is hidden through the shared weld
            // command.
            if (!visibleWeld)
            {
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }

            ret.ResData = data;
			return true;
		}

		/// <summary>
		/// Migrates stored items step by step from globalVersion. Data older than 3 gets only the
		/// weld-flag conversion. Versions 3 to 16 get only the UpdateToV17 entity conversion.
		/// Version 17 and later change only through the weld command's own update.
		/// </summary>
		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
            weldData.VersionUpdate(libData, globalVersion);
            var OK = false;
            bool visibleWeld = true;
            visibleWeld = libData.ReadBool((int)myID.IsWeld);
            // Before version 3 a false IsWeld meant no weld. It is turned into weld type
            // NotSpecified in item 105 and IsWeld is reset to true, so the weld type alone now
            // carries that state.
            if (globalVersion < 3)
            {
				var wd = libData.ReadObject<WeldDataCmdProp>(105);
                if (visibleWeld == false)
                {
                    wd.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject(105, wd);
                    libData.WriteBool((int)myID.IsWeld, true);
                }
                OK = true;
            }

            if (OK)
            {
                // The Version item is written as 1 only on the pre-3 path.
                libData.WriteInt((int)myID.Version, 1);
            }

            if (globalVersion < 17 && globalVersion > 2)
            {
                CutPlateCmd.UpdateToV17(libData);
            }
		}

        /// <summary>
        /// Copies a CutPlateData into the items. It writes both the combined entity items and the
        /// legacy per-kind selectors, and it always passes the weld to the weld command, whatever
        /// IsWeld holds.
        /// </summary>
        public override void FromCM(LibItemData libData, CutPlateData cmdData, IConnectionEditorContext context)
        {
            libData.WriteBool((int)myID.IsWeld, cmdData.IsWeld);
            libData.WriteEnum((int)myID.PlateAdjustment, cmdData.PlateAdjustment);
            libData.WriteDouble((int)myID.Gap, cmdData.Offset);

            // modified
            if(!String.IsNullOrEmpty(cmdData.ModifiedMemberPath))
            {
				int modifiedId = cmdData.ModifiedMemberPath.ParseBeamOperationId();
                SelectOpCmdWithFilterSwitchProp entity = new SelectOpCmdWithFilterSwitchProp { ActualId = modifiedId, PartType = RequiredPartType.Beam };
                if (!String.IsNullOrEmpty(cmdData.ModifiedPlatePath))
                {
                    cmdData.ModifiedPlatePath.ParsePlateOfBeam(out int beamId, out int plateIndex);
                    entity.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamId, plateIndex);
                }
                libData.WriteObject((int)myID.ModifiedEntity, entity);
            }
            else
            {
                cmdData.ModifiedPlatePath.ParsePartOperationId(out uint editedBeamId, out uint editedPlateId);
				libData.WriteObject((int)myID.ModifiedEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = (int)ConnectionModelTools.GetIdentifier(editedBeamId, editedPlateId), PartType = RequiredPartType.Plate });
            }

            if (!String.IsNullOrEmpty(cmdData.ModifiedMemberPath))
            {
				int modifiedId = cmdData.ModifiedMemberPath.ParseBeamOperationId();
				libData.WriteObject((int)myID.ModifiedBeam, new SelectOpCmdProp { ActualId = modifiedId });
				// The legacy ModifiedItemType is set only to Beam or Plate. A plate of a member is
				// expressed by the extra ModifiedBeamPlate index.
				libData.WriteEnum((int)myID.ModifiedItemType, RequiredPartType.Beam);
                if (!String.IsNullOrEmpty(cmdData.ModifiedPlatePath))
                {
                    cmdData.ModifiedPlatePath.ParsePlateOfBeam(out int beamId, out int plateIndex);
                    libData.WriteObject((int)myID.ModifiedBeamPlate, new SelectOpCmdProp { ActualId = plateIndex });
                }
            }
            else
            {
                cmdData.ModifiedPlatePath.ParsePartOperationId(out uint editedBeamId, out uint editedPlateId);
                libData.WriteObject((int)myID.ModifiedPlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier(editedBeamId, editedPlateId) });
                libData.WriteEnum((int)myID.ModifiedItemType, RequiredPartType.Plate);
            }

			// cutting 
			if(!String.IsNullOrEmpty(cmdData.CuttingMemberPath))
			{
				int cuttingId = cmdData.CuttingMemberPath.ParseBeamOperationId();
				// The cutting member starts as a composite with plate index -1, meaning the whole
				// member, so CleanUpDefaultValues and MyValidate read a negative plate index. A
				// plate path then swaps in its real plate index.
				SelectOpCmdWithFilterSwitchProp entity = new SelectOpCmdWithFilterSwitchProp { ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(cuttingId, - 1), PartType = RequiredPartType.Beam };
				if(!String.IsNullOrEmpty(cmdData.CuttingPlatePath))
				{
					cmdData.CuttingPlatePath.ParsePlateOfBeam(out int beamId, out int plateIndex);
					entity.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamId, plateIndex);
				}
				libData.WriteObject((int)myID.CuttingEntity, entity);
			}
			else
			{
				cmdData.CuttingPlatePath.ParsePartOperationId(out uint cuttingBeamId, out uint cuttingPlateId);
				libData.WriteObject((int)myID.CuttingEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = (int)ConnectionModelTools.GetIdentifier(cuttingBeamId, cuttingPlateId), PartType = RequiredPartType.Plate });
			}

			if (String.IsNullOrEmpty(cmdData.CuttingMemberPath))
			{
				cmdData.CuttingPlatePath.ParsePartOperationId(out uint cuttingBeamId, out uint cuttingPlateId);
				libData.WriteObject((int)myID.CuttingPlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier(cuttingBeamId, cuttingPlateId) });
				libData.WriteEnum((int)myID.CuttingItemType, RequiredPartType.Plate);
			}
			else
			{
				int cuttingId = cmdData.CuttingMemberPath.ParseBeamOperationId();
				libData.WriteObject((int)myID.CuttingBeam, new SelectOpCmdProp { ActualId = cuttingId });
				// Unlike the modified side, the legacy cutting type distinguishes Beam from
				// PlateOfBeam, depending on whether a plate path exists.
				if (String.IsNullOrEmpty(cmdData.CuttingPlatePath))
				{
					libData.WriteEnum((int)myID.CuttingItemType, RequiredPartType.Beam);
				}
				else
				{
					libData.WriteEnum((int)myID.CuttingItemType, RequiredPartType.PlateOfBeam);
					cmdData.CuttingPlatePath.ParsePlateOfBeam(out int beamId, out int plateIndex);
					libData.WriteObject((int)myID.CuttingBeamPlate, new SelectOpCmdProp { ActualId = plateIndex });
				}
			}

			libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);
			libData.WriteEnum((int)myID.CuttingSurface, cmdData.CuttingSurface);

			libData.WriteEnum((int)myID.Method, cmdData.Method);
            weldData.FromCM(libData, cmdData.Weld, context);
		}

		/// <summary>
		/// Builds member and plate paths in a CutPlateData from the entity items, then copies the
		/// enums, the offset and, only when IsWeld is set, a new WeldData filled by the weld
		/// command.
		/// </summary>
		public override void ToCM(CutPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
            var cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);

			if(cuttingEntity.PartType == RequiredPartType.Plate)
			{
				cmdData.CuttingPlatePath = cuttingEntity.ActualId.GetPlatePath(context);
			}
			else
			{
                LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int memberInx, out int plateInx);
				IConnectedBeam bm = context.ConnectionModel.BeamByOperationId(memberInx);
				// If the extracted beam is unknown, ActualId is tried as a plain beam id. On a
				// match the plate index becomes -1, so the whole member is exported with no plate
				// path.
				if (bm == null)
				{
                    int currentOperationId = GetOperationID(libData);
                    var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
                    bm = beams?.Find(beam => beam.OperationId == cuttingEntity.ActualId);
                    if (bm != null)
					{
                        plateInx = -1;
                    }
				}
				if(bm != null)
				{
					cmdData.CuttingMemberPath = bm.OperationId.GetBeamPathOrNull(context);
					if(plateInx >= 0)
					{
						// A plate path is set only for an index within the beam's plate list. An
						// out-of-range index leaves CuttingPlatePath unchanged rather than
						// cleared.
						if(LibCmdTools.GetPlatesOfBeam(bm).Count > plateInx && plateInx > -1)
						{
							cmdData.CuttingPlatePath = LibCmdTools.GetPlateOfBeamByInxPath(memberInx, plateInx, context);
						}
					}
					else
					{
						cmdData.CuttingPlatePath = null;
					}
				}
			}

			// modification block
			var modifiedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
			if(modifiedEntity.PartType == RequiredPartType.Plate)
			{
				cmdData.ModifiedPlatePath = modifiedEntity.ActualId.GetPlatePath(context);
			}
			else
			{
                // The modified side has no plain-id fallback. A beam id that does not resolve
                // leaves both modified paths unchanged.
                LibCmdTools.ExtractBeamAndPlateOfBeamID(modifiedEntity.ActualId, out int beamIdx, out int plateInx);
				IConnectedBeam bm = context.ConnectionModel.BeamByOperationId(beamIdx);
				if(bm != null)
				{
					cmdData.ModifiedMemberPath = bm.OperationId.GetBeamPathOrNull(context);
					if(plateInx >= 0)
					{
						if(LibCmdTools.GetPlatesOfBeam(bm).Count > plateInx && plateInx > -1)
						{
							cmdData.ModifiedPlatePath = LibCmdTools.GetPlateOfBeamByInxPath(beamIdx, plateInx, context);
						}
					}
					else
					{
						cmdData.ModifiedPlatePath = null;
					}
				}
			}

			cmdData.CuttingSurface = libData.ReadEnum<PlateSideCode>((int)myID.CuttingSurface);
			cmdData.RemainingPart = libData.ReadEnum<PlateSideCode>((int)myID.RemainingPart);
			cmdData.Offset = libData.ReadDouble((int)myID.Gap);
			cmdData.PlateAdjustment = libData.ReadEnum<PlateAdjustmentType>((int)myID.PlateAdjustment);
			cmdData.Method = libData.ReadEnum<CutMethod>((int)myID.Method);

            var isWeld = libData.ReadBool((int)myID.IsWeld);
            cmdData.IsWeld = isWeld;
            if (isWeld)
			{
				cmdData.Weld = new WeldData();
				weldData.ToCM(cmdData.Weld, libData, context);
			}
		}

        /// <summary>
        /// Converts the legacy per-kind cutting and modified selectors into the two entity items.
        /// For a cutting PlateOfBeam with beam 7 and plate 2, the entity becomes a Beam holding the
        /// composite of 7 and 2.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            var beamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.CuttingBeamPlate);
            var beam = libData.ReadObject<SelectOpCmdProp>((int)myID.CuttingBeam);
            var plate = libData.ReadObject<SelectOpCmdProp>((int)myID.CuttingPlate);
            var iType = libData.ReadEnum<RequiredPartType>((int)myID.CuttingItemType);
            var item = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.ActualId, beamPlate.ActualId);
            SelectOpCmdWithFilterSwitchProp entity = new SelectOpCmdWithFilterSwitchProp();
            if (iType == RequiredPartType.PlateOfBeam)
            {
                entity.PartType = RequiredPartType.Beam;
                entity.ActualId =  item;
            }
            else
            {
                // A cutting Beam keeps the plain beam id and any other type keeps the plate id, so
                // only PlateOfBeam produces a composite on the cutting side.
                entity.PartType = iType;
                entity.ActualId = iType == RequiredPartType.Beam ? beam.ActualId : plate.ActualId;
            }
			// Write in new format
			libData.WriteObject((int)myID.CuttingEntity, entity);

            var modBeamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.ModifiedBeamPlate);
            var modBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.ModifiedBeam);
            var modPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.ModifiedPlate);
            var modType = libData.ReadEnum<RequiredPartType>((int)myID.ModifiedItemType);
            var modItem = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(modBeam.ActualId, modBeamPlate.ActualId);
            SelectOpCmdWithFilterSwitchProp modEntity = new SelectOpCmdWithFilterSwitchProp();
            modEntity.PartType = modType;
            // On the modified side a Beam always gets the composite of beam and plate-of-beam
            // index, while every other type takes the legacy plate id.
            modEntity.ActualId = modType == RequiredPartType.Beam ? modItem : modPlate.ActualId;
			// Write in new format
			libData.WriteObject((int)myID.ModifiedEntity, modEntity);
        }
	}
}

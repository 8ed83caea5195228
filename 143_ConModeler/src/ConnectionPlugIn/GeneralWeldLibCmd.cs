/*
 * Connects a general weld item's stored settings to the weld command data and to the dialog that
 * edits them. CreateMyDefine declares the items. FromCM fills them from command data.
 * InitializeOperation picks default parts from the connection model. MyValidate sets which items
 * are hidden and adjusts some values while the dialog is open. ToCM turns the selections back into
 * part paths and weld data. The older per-field selectors are kept; UpdateToV17 folds them into
 * one combined edge selector and one combined surface selector, and the other methods read only
 * those combined selectors.
 */
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using SyneLin.Common;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SyneLin.Connections.PDesign;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("48eaad94-b6f8-4102-a466-3c32db68b329")]
    public class GeneralWeldLibCmd : LibCommandItem<GeneralWeldData>
    {
        /// <summary>
        /// Shared by every instance of this command; it declares, validates and converts the weld
        /// detail items that are appended after this command's own items.
        /// </summary>
        private static WeldSubLibCmd weldSubLibCmd = new WeldSubLibCmd();

        /// <summary>
        /// Each member's numeric value is the key under which libData stores that item, and values
        /// follow declaration order. Reordering or inserting members would make stored items read
        /// back under different names.
        /// </summary>
        public enum myID
        {
            MainGroup,
            EdgeItemType,
            EdgeBeam,
            EdgeBeamPlate,
            EdgePlate,
            EdgeInx,
            SurfaceItemType,
            SurfaceBeam,
            SurfaceBeamPlate,
            SurfacePlate,
            SurfaceInx,
            WeldPlacement,
            WeldOrContact,
            FirstPlateGroup,
            SecondPlateGroup,
            EdgeEntity,
            SurfaceEntity,
        }

        /// <summary>
        /// No second argument is passed to the base class; this command's items come only from
        /// CreateMyDefine.
        /// </summary>
        public GeneralWeldLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
        }

        /// <summary>
        /// Items appear in the order declared: placement and weld/contact type, then the first
        /// plate (edge) group, then the second plate (surface) group.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.MainGroup, Resources.CmdName_Weld);
            // Defaults to welding around the profile; MyValidate hides the surface index while
            // this placement is selected.
            def.AddEnum((int)myID.WeldPlacement, Properties.Resources.WeldPlacement, Properties.Resources.WeldPlacement_TT, GeneralWeldPlacement.AroundProfile, LibCmdDefines.DefWeldPlacementList);
            def.AddEnum((int)myID.WeldOrContact, Properties.Resources.Type, string.Empty, WeldOrContact.Weld, LibCmdDefines.WeldOrContactDefine);
            def.AddGroupe((int)myID.FirstPlateGroup, Properties.Resources.Cmd_Weld_FirstPlate);
            // EdgeItemType, EdgeBeam, EdgeBeamPlate and EdgePlate are the older selectors.
            // MyValidate always hides them, and UpdateToV17 reads them to build EdgeEntity.
            def.AddEnum((int)myID.EdgeItemType, Properties.Resources.Cmd_Weld_EdgeItemType, Properties.Resources.Cmd_Weld_EdgeItemTypeTT, RequiredPartType.Plate, LibCmdDefines.ItemTypeDefine);
            def.AddObject((int)myID.EdgeBeam, Properties.Resources.Cmd_Weld_EdgeBeam, Properties.Resources.Cmd_Weld_EdgeBeamTT, new SelectOpCmdProp());
            def.AddObject((int)myID.EdgeBeamPlate, Properties.Resources.Cmd_Weld_EdgePlate, Properties.Resources.Cmd_Weld_EdgePlateTT, new SelectOpCmdProp());
            def.AddObject((int)myID.EdgePlate, Properties.Resources.Cmd_Weld_EdgePlate, Properties.Resources.Cmd_Weld_EdgePlateTT, new SelectOpCmdProp());
            // The combined selector starts on plates. The serialized part-type list sets which
            // kinds of part its filter switch can offer.
            def.AddObject((int)myID.EdgeEntity, Properties.Resources.MemberOrPlate, Properties.Resources.Cmd_Weld_EdgeItemTypeTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate }, true, SyneLin.Common.TypeUnit.NoUnit, SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            // Edge indexes are stored as a list starting with 1, whereas the surface index below
            // is a single int, also 1.
            def.AddObject((int)myID.EdgeInx, Properties.Resources.Cmd_Weld_EdgeInx, Properties.Resources.Cmd_Weld_EdgeInxTT, new Integers { 1 }, false);
            def.AddGroupe((int)myID.SecondPlateGroup, Properties.Resources.Cmd_Weld_SecondPlate);
            // Uses a different part-type list from the edge side.
            def.AddEnum((int)myID.SurfaceItemType, Properties.Resources.Cmd_Weld_SurfaceItemType, Properties.Resources.Cmd_Weld_SurfacetemTypeTT, RequiredPartType.Plate, LibCmdDefines.ItemTypePltBeamPltDefine);
            def.AddObject((int)myID.SurfaceBeam, Properties.Resources.Cmd_Weld_SurfaceBeam, Properties.Resources.Cmd_Weld_SurfaceBeamTT, new SelectOpCmdProp());
            def.AddObject((int)myID.SurfaceBeamPlate, Properties.Resources.Cmd_Weld_SurfacePlate, Properties.Resources.Cmd_Weld_SurfacePlateTT, new SelectOpCmdProp());
            def.AddObject((int)myID.SurfacePlate, Properties.Resources.Cmd_Weld_SurfacePlate, Properties.Resources.Cmd_Weld_SurfacePlateTT, new SelectOpCmdProp());
            def.AddObject((int)myID.SurfaceEntity, Properties.Resources.Cmd_Weld_SurfacePlate, Properties.Resources.Cmd_Weld_EdgeItemTypeTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Plate }, true, SyneLin.Common.TypeUnit.NoUnit, SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddInt((int)myID.SurfaceInx, Properties.Resources.Cmd_Weld_EdgeInx, Properties.Resources.Cmd_Weld_EdgeInxTT, 1);
            // Weld detail items are added last, using the provider's current context.
            weldSubLibCmd.AddMyDefine(def, myContextProvider.ActualContext);
        }

        /// <summary>
        /// When cleanup is true, defaults are taken from the model weld that has this item's
        /// operation id. When it is false, they are taken from the parts chosen in EdgeEntity and
        /// SurfaceEntity. Weld data is written only if both plates are found; otherwise the stored
        /// weld data is left as it is.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            //Fill weld in lib if any is assigned
            ConnectionDataContract ws = null;
            // Without a context, ws stays null and is still passed to WriteWeld.
            if (context != null)
            {
                ws = context.DataWs;
            }

            bool predefinedValuesMetric = pDSettings.PreferredRounding == PreferredRounding.Metric;
            int currentOperationId = GetOperationID(libData);
            WeldDataCmdProp.WeldTypeCode weldTypeCode = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            // The default size is in metres. 0.00635 m equals 1/4 inch and applies to the imperial
            // preferred rounding. The other value, 0.004 m equals 4 mm.
            double weldSize = predefinedValuesMetric ? 0.004 : 0.00635;

            IPlate edgePlate = null;
            IPlate surfacePlate = null;

            // The cleanup branch starts from the weld already in the model for this operation, so
            // its type, size and plates replace the defaults.
            if (cleanup)
            {
                IWeld weld = context.ConnectionModel.Welds.Values.FirstOrDefault(w => w.OperationId == currentOperationId);
                if (StrategyHelper.HasValue(weld))
                {
                    // A weld type number with no matching command-side code is ignored, and the
                    // double fillet default stays.
                    if (Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)weld.WeldType))
                    {
                        weldTypeCode = (WeldDataCmdProp.WeldTypeCode)weld.WeldType;
                    }
                    // A model size of 0 falls back to the same default as above (for example 0.004
                    // with metric rounding). Any other size is rounded with the weld precision,
                    // passing "up".
                    weldSize = weld.Size == 0 ? (predefinedValuesMetric ? 0.004 : 0.00635) : Rounding.Mround2(weld.Size, pDSettings.PrecisionRoundingWeld, "up");
                    // The second connected part becomes the edge plate and the first becomes the
                    // surface plate. A part that is not an IPlate becomes null, so the check at
                    // the end skips the write.
                    if (weld.ConnectedParts.Count > 1)
                    {
                        edgePlate = weld.ConnectedParts[1] as IPlate;
                        surfacePlate = weld.ConnectedParts[0] as IPlate;
                    }
                }
            }
            else
            {
                // Not cleaning up means the dialog selections are already set, for example by
                // InitializeOperation just before this call.
                SelectOpCmdWithFilterSwitchProp edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
                SelectOpCmdWithFilterSwitchProp surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);

                // A plate selection holds the plate's operation id directly. Any other part type
                // holds a composite beam/plate id.
                if (edgeEntity.PartType == RequiredPartType.Plate)
                {
                    edgePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == edgeEntity.ActualId);
                }
                else
                {
                    // Only the beam id is used here: the beam's first plate stands in for the part
                    // whatever plate index was encoded.
                    int beamID, plateIndex;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out beamID, out plateIndex);
                    var beam = context.ConnectionModel.BeamByOperationId(beamID);
                    if (beam != null) edgePlate = beam.Plates.Values.FirstOrDefault();
                }

                if (surfaceEntity.PartType == RequiredPartType.Plate)
                {
                    surfacePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == surfaceEntity.ActualId);
                }
                else
                {
                    int beamID, plateIndex;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(surfaceEntity.ActualId, out beamID, out plateIndex);
                    var beam = context.ConnectionModel.BeamByOperationId(beamID);
                    if (beam != null) surfacePlate = beam.Plates.Values.FirstOrDefault();
                }
            }

            // Both plates are needed; if either is missing, no weld is written.
            if (StrategyHelper.HasValue(edgePlate) && StrategyHelper.HasValue(surfacePlate))
            {
                libData.WriteWeld(weldTypeCode, weldSize, edgePlate, surfacePlate, ws, (int)WeldSubLibCmd.WeldID.WeldData);
            }
        }

        //to command dialog
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            // Chooses starting selections for a new item. The edge prefers the first plate that
            // belongs to none of this operation's beams, and falls back to the first beam. The
            // surface is a beam other than the edge's. The weld defaults then follow from those
            // two parts.
            int currentOperationId = GetOperationID(libData);

            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // Tubes and timber sections are skipped as default beams. If every beam is one of
            // these, firstBeam is null and the edge id below becomes 0.
            var firstBeam = beams?.FirstOrDefault(b => !b.IsTube() && !b.IsTimberSection());
            var secondBeam = beams?.FirstOrDefault(b => b != firstBeam && !b.IsTube() && !b.IsTimberSection());

            var allBeamPlates = beams.SelectMany(b => b.Plates.Values).ToList();
            // Plates owned by a beam are removed, so only separate plates are left.
            var plates = context.ConnectionModel.AllPlates?.Values?.Where(plt => !allBeamPlates.Contains(plt))?.ToList();

            var edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);

            // If there are no separate plates and no beams, the edge selection keeps its stored
            // value.
            if (plates.Count > 0)
            {
                var firstPlate = plates?[0];
                edgeEntity.PartType = RequiredPartType.Plate;
                edgeEntity.ActualId = firstPlate.OperationId;
            }
            else if(beams.Count > 0)
            {
                edgeEntity.PartType = RequiredPartType.Beam;
                edgeEntity.ActualId = firstBeam?.OperationId ?? 0;
            }
            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity, edgeEntity);

            var surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
            if (beams.Count > 0)
            {
                // If the edge is on the first beam, the surface takes the second beam. Otherwise,
                // for example when the edge is a separate plate, the surface takes the first beam.
                var firstOrSecondBeam = edgeEntity.ActualId == firstBeam?.OperationId ? secondBeam : firstBeam;
                if (firstOrSecondBeam != null)
                {
                    // Takes the first non-timber plate. If there is none, IndexOf returns -1, and
                    // the composite id then stands for the beam as a whole, with no plate path.
                    var plate = firstOrSecondBeam?.Plates?.Values?.FirstOrDefault(p => (int)p.PartType != (int)PartType.TimberPlate);
                    int id = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(firstOrSecondBeam.OperationId, firstOrSecondBeam.Plates.Values.ToList().IndexOf(plate));
                    surfaceEntity.PartType = RequiredPartType.Beam;
                    surfaceEntity.ActualId = id;
                }
                else
                {
                    // Example: an I-section with id 10 and a tube with id 11, no separate plates.
                    // The edge becomes beam 10, secondBeam is null because tubes are skipped, so
                    // the surface also becomes 10.
                    surfaceEntity.ActualId = edgeEntity.ActualId;
                    surfaceEntity.PartType = RequiredPartType.Beam;
                }
            }
            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity, surfaceEntity);

            // cleanup is false, so the defaults come from the selections just written, not from a
            // model weld.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Validation also edits data: line placement forces a bevel type. The result is always
        /// true, with the possibly changed data returned in ret.ResData.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool co = false;
            // Weld detail items are validated first; the flag it sets is not used afterwards.
            weldSubLibCmd.MyValidate(initialize, data, context, ret, ref co, true);

            int currentOperationId = GetOperationID(data);

            GeneralWeldPlacement placement = data.ReadEnum<GeneralWeldPlacement>((int)myID.WeldPlacement);

            if (placement == GeneralWeldPlacement.AroundProfile)
            {
                ret.UnVisibility.Add((int)myID.SurfaceInx, true);
            }

            // Line placement allows only a bevel. Any other weld type is switched to Bevel with
            // size 0, and the change is written back to data.
            if (placement == GeneralWeldPlacement.LineWeld && weldSubLibCmd.GetWeldType(data) != WeldDataCmdProp.WeldTypeCode.Bevel)
            {
                WeldDataCmdProp prop = data.ReadObject<WeldDataCmdProp>((int)WeldSubLibCmd.WeldID.WeldData);
                prop.WeldType = WeldDataCmdProp.WeldTypeCode.Bevel;
                prop.Size = 0;
                data.WriteObject<WeldDataCmdProp>((int)WeldSubLibCmd.WeldID.WeldData, prop);
            }

            // The older edge selectors are always hidden; only EdgeEntity is shown.
            ret.UnVisibility[(int)myID.EdgeItemType] = true;
            ret.UnVisibility[(int)myID.EdgePlate] = true;
            ret.UnVisibility[(int)myID.EdgeBeam] = true;
            ret.UnVisibility[(int)myID.EdgeBeamPlate] = true;


            var edgeEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
            if (edgeEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, edgeEntity, (int)myID.EdgeEntity);
            }
            else
            {
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, edgeEntity, (int)myID.EdgeEntity);

                // A composite id with a negative plate index means the whole member is selected.
                // The edge index is then hidden.
                if (edgeEntity.PartType == RequiredPartType.Beam)
                {
                    int beamID, plateIndex;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out beamID, out plateIndex);
                    if (plateIndex < 0)
                    {
                        ret.UnVisibility[(int)myID.EdgeInx] = true;
                    }
                }
            }

            ret.UnVisibility[(int)myID.SurfaceItemType] = true;
            ret.UnVisibility[(int)myID.SurfaceBeam] = true;
            ret.UnVisibility[(int)myID.SurfaceBeamPlate] = true;
            ret.UnVisibility[(int)myID.SurfacePlate] = true;

            var surfaceEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
            if (surfaceEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, surfaceEntity, (int)myID.SurfaceEntity);
            }
            else
            {
                // The surface side passes its own flag values to the beam/plate filter, unlike the
                // edge side.
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, surfaceEntity, (int)myID.SurfaceEntity, false, true,true, false);
            }

            var weldOrContact = data.ReadEnum<WeldOrContact>((int)myID.WeldOrContact);
            // Contact hides the weld detail items through the sub command. A weld whose type has
            // all the Bevel bits set hides only the offsets and transition factors.
            if (weldOrContact == WeldOrContact.Contact)
            {
                weldSubLibCmd.SetVisibility(true, data, ret.UnVisibility);
            }
            else if (weldOrContact == WeldOrContact.Weld && weldSubLibCmd.GetWeldType(data).HasFlag(WeldDataCmdProp.WeldTypeCode.Bevel))
            {
                ret.UnVisibility[(int)WeldSubLibCmd.WeldID.WeldAxisOffsetGroup] = true;
                ret.UnVisibility[(int)WeldSubLibCmd.WeldID.BeginOffset] = true;
                ret.UnVisibility[(int)WeldSubLibCmd.WeldID.EndOffset] = true;
                ret.UnVisibility[(int)WeldSubLibCmd.WeldID.TransFactorLeft] = true;
                ret.UnVisibility[(int)WeldSubLibCmd.WeldID.TransFactorRight] = true;
            }

            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Weld detail items are updated first. Stored data older than global version 17 then gets
        /// its combined selectors built from the older items.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldSubLibCmd.VersionUpdate(libData, globalVersion);

            if (globalVersion < 17)
            {
                UpdateToV17(libData);
            }
        }

        //from cm data
        public override void FromCM(LibItemData libData, GeneralWeldData cmdData, IConnectionEditorContext context)
        {
            // A single edge index of 0 or more replaces the whole index list. Example:
            // WeldedEdgeInx 2 with indexes {0, 1} gives {2}. This also changes cmdData.
            if (cmdData.WeldedEdgeInx > -1)
            {
                cmdData.WeldedEdgeIndexes.Clear();
                cmdData.WeldedEdgeIndexes.Add(cmdData.WeldedEdgeInx);
            }
            libData.WriteObject<Integers>((int)myID.EdgeInx, cmdData.WeldedEdgeIndexes);
            libData.WriteInt((int)myID.SurfaceInx, cmdData.SurfaceEdgeInx);
            libData.WriteEnum((int)myID.WeldPlacement, cmdData.WeldPlacement);

            // With no member path the edge is a separate plate. Its beam and plate operation ids
            // are joined into one identifier, and the item type is set to Plate.
            if (string.IsNullOrEmpty(cmdData.WeldedMemberEdgePath))
            {
                ConnectionTemplatesTools.ParsePartOperationId(cmdData.WeldedPlateEdgePath, out uint beamOperationId, out uint plateOperationId);
                libData.WriteObject<SelectOpCmdProp>((int)myID.EdgePlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationId, plateOperationId) });
                libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.Plate);
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationId, plateOperationId), PartType = RequiredPartType.Plate });
            }
            else
            {
                int edgeBeamIdAndEdgePlate;
                // A member path without a plate path selects the whole beam; -1 is stored as its
                // plate index.
                if (string.IsNullOrEmpty(cmdData.WeldedPlateEdgePath))
                {
                    edgeBeamIdAndEdgePlate = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.WeldedMemberEdgePath);
                    libData.WriteObject<SelectOpCmdProp>((int)myID.EdgeBeam, new SelectOpCmdProp { ActualId = edgeBeamIdAndEdgePlate });
                    libData.WriteObject<SelectOpCmdProp>((int)myID.EdgeBeamPlate, new SelectOpCmdProp { ActualId = -1 });
                    libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.Beam);
                }
                else
                {
                    int indexPlateEdgeInBeam;
                    ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.WeldedPlateEdgePath, out edgeBeamIdAndEdgePlate, out indexPlateEdgeInBeam);
                    // The plate's position in GetPlatesOfBeam's list is stored, not the index
                    // parsed from the path. The beam is looked up without a null check.
                    var plates = LibCmdTools.GetPlatesOfBeam(context.ConnectionModel.BeamByOperationId(edgeBeamIdAndEdgePlate));
                    var plateToWeld = context.ConnectionModel.BeamByOperationId(edgeBeamIdAndEdgePlate).GetPlate(indexPlateEdgeInBeam);
                    int actualIndexInModel = plates.IndexOf(plateToWeld);

                    libData.WriteObject<SelectOpCmdProp>((int)myID.EdgeBeam, new SelectOpCmdProp { ActualId = edgeBeamIdAndEdgePlate });
                    libData.WriteObject<SelectOpCmdProp>((int)myID.EdgeBeamPlate, new SelectOpCmdProp { ActualId = actualIndexInModel });
                    libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.PlateOfBeam);
                }
                edgeBeamIdAndEdgePlate = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.WeldedMemberEdgePath);
            }

            // Surface parts are read the same way, but a member path always gets the PlateOfBeam
            // type, with plate index -1 when there is no plate path.
            if (string.IsNullOrEmpty(cmdData.WeldedMemberSurfacePath))
            {
                ConnectionTemplatesTools.ParsePartOperationId(cmdData.WeldedPlateSurfacePath, out uint beamOperationId, out uint plateOperationId);
                libData.WriteObject<SelectOpCmdProp>((int)myID.SurfacePlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationId, plateOperationId) });
                libData.WriteEnum((int)myID.SurfaceItemType, RequiredPartType.Plate);
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationId, plateOperationId), PartType = RequiredPartType.Plate });
            }
            else
            {
                int surfaceBeamIdAndSurfacePlate = 0;
                int indexPlateSufraceInBeam = -1;
                if (!string.IsNullOrEmpty(cmdData.WeldedPlateSurfacePath))
                {
                    ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.WeldedPlateSurfacePath, out surfaceBeamIdAndSurfacePlate, out int index);
                    var plates = LibCmdTools.GetPlatesOfBeam(context.ConnectionModel.BeamByOperationId(surfaceBeamIdAndSurfacePlate));
                    var surPlate = context.ConnectionModel.BeamByOperationId(surfaceBeamIdAndSurfacePlate).GetPlate(index);
                    indexPlateSufraceInBeam = plates.IndexOf(surPlate);
                }
                else if (!string.IsNullOrEmpty(cmdData.WeldedMemberSurfacePath))
                {
                    surfaceBeamIdAndSurfacePlate = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.WeldedMemberSurfacePath);
                }

                libData.WriteObject<SelectOpCmdProp>((int)myID.SurfaceBeam, new SelectOpCmdProp { ActualId = surfaceBeamIdAndSurfacePlate });
                libData.WriteObject<SelectOpCmdProp>((int)myID.SurfaceBeamPlate, new SelectOpCmdProp { ActualId = indexPlateSufraceInBeam });
                libData.WriteEnum((int)myID.SurfaceItemType, RequiredPartType.PlateOfBeam);
            }

            // Contact is stored in the weld/contact item and the weld's type is changed to Weld in
            // cmdData before the sub command reads it. ToCM puts Contact back.
            if (cmdData.Weld != null && cmdData.Weld.WeldType == WeldTypeCode.Contact)
            {
                cmdData.Weld.WeldType = WeldTypeCode.Weld;
                libData.WriteEnum<WeldOrContact>((int)myID.WeldOrContact, WeldOrContact.Contact);
            }
            else
            {
                libData.WriteEnum<WeldOrContact>((int)myID.WeldOrContact, WeldOrContact.Weld);
            }

            if (cmdData.Weld != null)
            {
                weldSubLibCmd.FromCM(libData, cmdData.Weld, context);
            }

            // Rebuilds both combined selectors from the older items just written. This replaces
            // the values written directly above, and fills EdgeEntity and SurfaceEntity in the
            // member branches, which wrote only the older items.
            UpdateToV17(libData);
        }

        //command data to cm
        public override void ToCM(GeneralWeldData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // -1 tells the command data to use the index list rather than a single edge index.
            cmdData.WeldedEdgeInx = -1;
            cmdData.WeldedEdgeIndexes = libData.ReadObject<Integers>((int)myID.EdgeInx);
            cmdData.SurfaceEdgeInx = libData.ReadInt((int)myID.SurfaceInx);
            cmdData.WeldPlacement = libData.ReadEnum<GeneralWeldPlacement>((int)myID.WeldPlacement);

            var edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
            if (edgeEntity.PartType == RequiredPartType.Plate)
            {
                cmdData.WeldedPlateEdgePath = LibCmdTools.GetPlatePath(edgeEntity.ActualId, context);
            }
            else
            {
                // Beam selections decode the composite id. If the beam is not found, both edge
                // paths keep whatever cmdData already held.
                int beamID, plateIndex;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out beamID, out plateIndex);
                var beam = context.ConnectionModel.BeamByOperationId(beamID);

                if (beam != null)
                {
                    cmdData.WeldedMemberEdgePath = LibCmdTools.GetBeamPathOrNull(beam.OperationId, context);
                    // A non-negative index outside the beam's plate list leaves the plate path
                    // unchanged; a negative index clears it.
                    if (plateIndex >= 0)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beam);
                        if (plates.Count > plateIndex && plateIndex > -1)
                        {
                            IPlate edgePlate = plates[plateIndex];
                            cmdData.WeldedPlateEdgePath = LibCmdTools.GetPlateOfBeamPath(beamID, edgePlate.Id, context);
                        }
                    }
                    else
                    {
                        cmdData.WeldedPlateEdgePath = null;
                    }
                }
            }

            var surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
            if (surfaceEntity.PartType == RequiredPartType.Plate)
            {
                cmdData.WeldedPlateSurfacePath = LibCmdTools.GetPlatePath(surfaceEntity.ActualId, context);
            }
            else
            {
                // Surface paths are rebuilt with the same beam/plate rules as the edge.
                int beamID, plateIndex;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(surfaceEntity.ActualId, out beamID, out plateIndex);
                var beam = context.ConnectionModel.BeamByOperationId(beamID);

                if (beam != null)
                {
                    cmdData.WeldedMemberSurfacePath = LibCmdTools.GetBeamPathOrNull(beam.OperationId, context);

                    if (plateIndex >= 0)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beam);
                        if (plates.Count > plateIndex && plateIndex > -1)
                        {
                            var sfPlate = plates[plateIndex];
                            cmdData.WeldedPlateSurfacePath = LibCmdTools.GetPlateOfBeamPath(beamID, sfPlate.Id, context);
                        }
                    }
                    else
                    {
                        cmdData.WeldedPlateSurfacePath = null;
                    }
                }
            }

            // A new WeldData is filled by the sub command before the contact and fillet overrides
            // below are applied.
            cmdData.Weld = new WeldData();
            weldSubLibCmd.ToCM(cmdData.Weld, libData, context);

            var weldOrContact = libData.ReadEnum<WeldOrContact>((int)myID.WeldOrContact);
            if (weldOrContact == WeldOrContact.Contact)
            {
                cmdData.Weld.WeldType = WeldTypeCode.Contact;
            }
            else if (weldOrContact == WeldOrContact.Weld && cmdData.Weld.WeldType.HasFlag(WeldTypeCode.Fillet))
            {
                cmdData.Weld.WeldType = WeldTypeCode.Fillet;
                cmdData.Weld.BeginOffset = cmdData.Weld.EndOffset = 0.0;
            }
        }

        /// <summary>
        /// Used both for stored data older than version 17 and at the end of FromCM. It reads the
        /// older per-field items and writes EdgeEntity and SurfaceEntity, replacing what they held.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            var edgePlate = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgePlate);
            var edgeBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgeBeam);
            var edgeBeamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgeBeamPlate);
            var edgeItemType = libData.ReadEnum<RequiredPartType>((int)myID.EdgeItemType);

            int edgeID = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(edgeBeam.ActualId, edgeBeamPlate.ActualId);
            SelectOpCmdWithFilterSwitchProp edgeEntityVal = new SelectOpCmdWithFilterSwitchProp();

            // On the edge side, Beam and PlateOfBeam both become a Beam selection holding the
            // composite of beam id and plate index, so a plate index of -1 means the whole beam.
            if (edgeItemType == RequiredPartType.PlateOfBeam || edgeItemType == RequiredPartType.Beam)
            {
                edgeEntityVal.PartType = RequiredPartType.Beam;
                edgeEntityVal.ActualId = edgeID;
            }
            else
            {
                edgeEntityVal.PartType = edgeItemType;
                // Only Plate and any other non-beam types reach here, so the plate id is the one
                // used.
                edgeEntityVal.ActualId = edgeItemType == RequiredPartType.Beam ? edgeBeam.ActualId : edgePlate.ActualId;
            }
            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity, edgeEntityVal);


            var surfPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfacePlate);
            var surBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfaceBeam);
            var surBeamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfaceBeamPlate);
            var surItemType = libData.ReadEnum<RequiredPartType>((int)myID.SurfaceItemType);
            int surID = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(surBeam.ActualId, surBeamPlate.ActualId);
            SelectOpCmdWithFilterSwitchProp surfaceEntityVal = new SelectOpCmdWithFilterSwitchProp();

            // On the surface side only PlateOfBeam gets the composite id. A Beam type keeps the
            // plain beam id as its ActualId.
            if (surItemType == RequiredPartType.PlateOfBeam)
            {
                surfaceEntityVal.PartType = RequiredPartType.Beam;
                surfaceEntityVal.ActualId = surID;
            }
            else
            {
                surfaceEntityVal.PartType = surItemType;
                surfaceEntityVal.ActualId = surItemType == RequiredPartType.Beam ? surBeam.ActualId : surfPlate.ActualId;
            }
            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity, surfaceEntityVal);
        }
    }
}

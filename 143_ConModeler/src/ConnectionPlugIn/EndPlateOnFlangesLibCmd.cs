/*
 * Maps an end-plate-on-flanges connection between a model editor and a property list keyed by
 * integer ids. CreateMyDefine builds the property list from the class's own items and from shared
 * sub-commands for the end plate, connectors and welds. InitializeOperation writes first defaults
 * and then calls CleanUpDefaultValues without cleanup, which fills materials, thicknesses and weld
 * rows from the model. MyValidate runs on each edit to set visibility, reject bad values and
 * report changed data. VersionUpdate migrates stored data, while ToCM and FromCM copy values to
 * and from EndPlateOnFlangesData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using ConModeler.ConnectionPlugIn.BelowPlateAnchorDesigner;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Tools;
using ConModeler.Properties;
using ConModeler.ConnectionPlugIn.LibCommand;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Library command item bound to EndPlateOnFlangesData, so ToCM and FromCM receive that type;
    /// the GUID attribute gives the class a fixed identity value.
    /// </summary>
    [Guid("7F1C1F04-51EC-422B-BA60-BCAE72ADCD16")]
    public class EndPlateOnFlangesLibCmd : LibCommandItem<EndPlateOnFlangesData>
    {
        /// <summary>
        /// Shared static sub-commands used by every instance; each one adds its own block of
        /// property ids to the definition and takes part in validation and conversion for that
        /// block. The constructor arguments are passed as given.
        /// </summary>
        private static readonly EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01, UniqueType.NotUnique);
        private static readonly ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
        private static readonly ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(default(PolarInputType), 0);
        private static readonly WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

        // ids of the items defined by the end plate and connector sub-commands
        private const int EndPlateWebWeldCmdId = 105;
        /// <summary>
        /// Ids of items created by the sub-commands, read and written directly here; they must
        /// match the ids those sub-commands define, or reads and writes hit the wrong or a missing
        /// property.
        /// </summary>
        private const int EndPlateNotWebWeldCmdId = 106;
        private const int EndPlateMaterialCmdId = 150;
        private const int EndPlateThicknessCmdId = 151;
        private const int EndPlateShapeDataCmdId = 152;
        private const int EndPlateHeightCmdId = 251;
        private const int EndPlateHeightOffsetCmdId = 252;
        private const int EndPlateSizeMethodCmdId = 255;
        private const int EndPlateConnectionTypeCmdId = 256;
        private const int ConnectorsEdgeShiftCmdId = 404;
        private const int ConnectorsHiddenWhenBoltedCmdId = 408;
        private const int ConnectorsPitchCmdId = 409;
        private const int ConnectorsEdgeShift2CmdId = 425;
        private const int ConnectorsPitch2CmdId = 426;

        /// <summary>
        /// Property ids for the items this class defines itself. The values are implicit, starting
        /// at 0, and they are used as keys in LibItemData. Inserting or reordering members would
        /// shift every later id so that stored data maps to different properties; new members
        /// belong at the end.
        /// </summary>
        public enum myID{
            MainGroup,
            Member1,
            Member2,
            RelatedMember,
            HeightAutomatic,
            StiffenerGroup,
            StiffenerType,
            StiffenerMaterial,
            StiffenerThickness,
            StiffenerChamferCorners,
            StiffenerChamferSize,
            Version,
            StiffenerPlateData,
            WeldGroup,
            WeldDataMemberFlanges,
            StiffenerWeld,
            BeamEndPlateGroup,
            BeamPlateSize,
            BeamPlateHeightAutomatic,
            BeamEndPlateOffsetTop,
            BeamEndPlateOffsetBottom,
            BeamEndPlateOffsetLeft,
            BeamEndPlateOffsetRight,
            BeamEndPlateData,
            BeamEndPlateThickness
        }

        /// <summary>
        /// Passes null as the second base argument and creates its own units provider, which later
        /// feeds the end plate definition and the stiffener thickness validation.
        /// </summary>
        public EndPlateOnFlangesLibCmd(IConnectionEditorContextProvider contextProvider):base(contextProvider, null)
        {
            myUnitsProvider = new UnitsProvider();
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            // Stored wizard settings are used only when they exist and match the design code of
            // the current data. Otherwise defaults for that code are built. Without a context or
            // data workspace, pdSet ends up null, so the default weld material in the weld items
            // below becomes null.
            var pdSet = SettingsStorage.ReadData<WizardSettings>(null);
            PreferredRounding rounding = default(PreferredRounding);

            if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
            {
                CodeType design_code = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (pdSet == null || design_code != pdSet.DesignCode)
                {
                    pdSet = WizardSettings.Default(design_code);
                }
                rounding = myContextProvider.ActualContext.Rounding;
            }
            else pdSet = null;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_EndPlateOnFlangesHeader, string.Empty);
            def.AddObject((int)myID.Member1, Resources.Member, Resources.Cmd_EndPlateMember1TT, new SelectOpCmdProp(), true);
            def.AddObject((int)myID.Member2, Resources.Member+" 2", Resources.Cmd_EndPlateMember2TT, new SelectOpCmdProp(), true);
            def.AddObject((int)myID.RelatedMember, Resources.ConnectedTo, Resources.Cmd_EndPlateOnFlangesRelatedToMemTT, new SelectOpCmdProp(), true);

            basicPlateData.AddMyDefine(def, Resources.Cmd_EndPlateConnectionTypeTT, myContextProvider.ActualContext, myUnitsProvider);
            // Looks up the size-method enum that basicPlateData has just added. FindLastIndex
            // returns -1 when it is missing, and then neither the option removal nor the
            // HeightAutomatic item happens.
            int plateTypeEnumIndex = def.Define.FindLastIndex(d => d.Id == EndPlateSizeMethodCmdId);
            if (plateTypeEnumIndex >= 0)
            {
                // Walks the options backwards so that RemoveAt does not shift entries not yet
                // visited. Every ByOverhangs option is removed from the list shown to the user.
                for (int e = def.Define[plateTypeEnumIndex].EnumDef.Count - 1; e >= 0; e--)
                {
                    if (def.Define[plateTypeEnumIndex].EnumDef[e].Value == PlateSizeMethodTypes.ByOverhangs.ToString())
                        def.Define[plateTypeEnumIndex].EnumDef.RemoveAt(e);
                }

                // AddBool appends the item at the end, so it is taken off the end and reinserted
                // right after the size-method enum. For example, with the enum at index 7 and the
                // bool at index 20, the bool moves to index 8.
                def.AddBool((int)myID.HeightAutomatic, Resources.EndPlate_HeightAutomatic, Resources.EndPlate_HeightAutomaticTT, true);
                int lastIndex = def.Define.Count - 1;
                var lastItem = def.Define[lastIndex];
                def.Define.RemoveAt(lastIndex);
                def.Define.Insert(plateTypeEnumIndex + 1, lastItem);
            }

            // Properties of the beam end plate. MyValidate shows them only for bolted connections,
            // and which offsets appear depends on the size method.
            def.AddGroupe((int)myID.BeamEndPlateGroup, SyneLin.Connections.Properties.Resources.CmdName_EndPlateOnFlangesBeamEndPlateHeader, string.Empty);
            def.AddObject((int)myID.BeamEndPlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            // Defaults to ByEnd, under which MyValidate hides all four offsets and ToCM leaves
            // them untouched.
            def.AddEnum((int)myID.BeamPlateSize, Resources.PlateSizeInputMethod, Resources.PlateSizeInputMethodTT, PlateSizeMethodTypes.ByEnd, LibCmdDefines.PlateSizeIdenticalNoCircleDefine);
            def.AddBool((int)myID.BeamPlateHeightAutomatic, Resources.EndPlate_HeightAutomatic, Resources.Cmd_EndPlateOnFlangesBeamHeightAutomaticTT, false);
            def.AddDouble((int)myID.BeamEndPlateOffsetTop, Resources.Cmd_BasePlate_OffsetTop, Resources.Cmd_BasePlate_OffsetTopTT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.BeamEndPlateOffsetLeft, Resources.Cmd_BasePlate_OffsetLeft, Resources.Cmd_BasePlate_OffsetLeftTT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.BeamEndPlateOffsetBottom, Resources.Cmd_BasePlate_OffsetBottom, Resources.Cmd_BasePlate_OffsetBottomTT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.BeamEndPlateOffsetRight, Resources.Cmd_BasePlate_OffsetRight, Resources.Cmd_BasePlate_OffsetRightTT, 0, TypeUnit.Length);

            // Stiffener properties default to NoStiff, and with that value MyValidate hides
            // material, thickness, chamfer and weld.
            def.AddGroupe((int)myID.StiffenerGroup, Resources.EndPlate_Stiffener, string.Empty);
            def.AddEnum((int) myID.StiffenerType, Resources.EndPlate_Stiff_Type, Resources.EndPlate_Stiff_TypeTT,
                EndPlateStiffener.NoStiff, LibCmdDefines.DefEndPlateStiffenerList);
            def.AddObject((int) myID.StiffenerMaterial, Resources.MaterialCaption, Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp { Filter = MaterialType.Steel, DefaultValue = true},
                true);
            def.AddObject((int) myID.StiffenerThickness, Resources.ThicknessCaption, Resources.StiffenerThicknessTT,
                SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            def.AddBool((int)myID.StiffenerChamferCorners, Resources.Cmd_Stiff_Tapered, Resources.Cmd_Stiff_TaperedTT, true);
            def.AddDouble((int)myID.StiffenerChamferSize , Resources.Cmd_Stiff_TaperSize, Resources.Cmd_Stiff_TaperSizeTT,0.0,TypeUnit.Length);

            // Adds both connector blocks as anchors. Their edge-shift and pitch items (404, 409,
            // 425, 426) and the item hidden when bolted (408) come from here.
            boltsData.AddMyDefine(def, Fastener.Anchor, rounding);
            boltsData3.AddMyDefine(def, Fastener.Anchor, -0.03, -0.03, rounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight);

            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, string.Empty);
            // Weld items default to a double fillet of size 0, with the design code's default
            // welding material when wizard settings are available.
            def.AddObject((int)myID.WeldDataMemberFlanges, Resources.FlangesCaption, Resources.FlangesWeldTT, new WeldDataCmdProp{WeldType =  WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0.0, Material = pdSet == null? null: pdSet.DefaultWeldingMaterial.IdMprl},true);
            weldData.AddMyDefine(def, WeldTypeCode.YesNoGap, Resources.WebsCaption, WeldTypeCode.FilletTwoSides, Resources.PlateCaption, Resources.WebsWeldTT, Resources.EndPlateWeldTT, true, myContextProvider.ActualContext);
            def.AddObject((int)myID.StiffenerWeld, Resources.EndPlate_Stiffener, Resources.EndPlateStiffenerWeldTT, new WeldDataCmdProp{WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet,  Size = 0.0, Material = pdSet == null ? null : pdSet.DefaultWeldingMaterial.IdMprl  }, true);
            // Plate editor items hold shape data for the stiffener and the beam end plate. They
            // start with no operations, are always hidden by MyValidate and are copied to and from
            // ShapeData.
            def.AddObject((int) myID.StiffenerPlateData, Resources.PlateEditor, string.Empty, new PlateEditorData {PartType = PartType.Stiffener, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false}, true);
            def.AddObject((int) myID.BeamEndPlateData, Resources.PlateEditor, string.Empty, new PlateEditorData {PartType = PartType.BeamEndPlate, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false} , true);

            // Data version marker. VersionUpdate sets it to 1 after any migration step that flags
            // a change.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }



        /// <summary>
        /// Derives plate thicknesses, weld types and weld sizes for this operation and writes them
        /// into libData. With cleanup true, it also rounds thicknesses up and resizes welds in the
        /// model itself. With cleanup false, only the defaults and the materials and weld reference
        /// plates of the member plates are written.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, Boolean cleanup=true)
        {
            ConnectionDataContract data = null;
            if (context != null)
                data = context.DataWs;

            // Fabrication rounding selects 12.7 mm plates and 6.35 mm welds; any other rounding
            // selects 12 mm and 4 mm. All lengths are in metres.
            bool metric = pDSettings.PreferredRounding == PreferredRounding.Fabrication;

            int currentOperationId = GetOperationID(libData);

            IConnectedBeam member1 = null;
            IConnectedBeam member2 = null;

            // Limits the search to beams that belong to this operation, as decided by
            // CheckBeamOperationId.
            var _beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList(); 

            IPlate plate1 = null;
            IPlate plate2 = null;
            IPlate endPlate = null;
            IPlate stiffenerPlate = null;
            IPlate beamEndPlate = null;

            SelectOpCmdProp member1Prop = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            // Find returns null when no filtered beam has the stored id, so member1 may be null
            // from here on.
            member1 = _beams.Find(b => b.OperationId == member1Prop.ActualId);

            bool isMember1Hs = member1.IsHollowSection();

            SelectOpCmdProp member2Prop = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            member2 = _beams.Find(b => b.OperationId == member2Prop.ActualId);

            // The first plate of each member is the fallback source of material and weld reference
            // plate when this operation has no end plate or stiffener in the model.
            plate1 = member1Prop.HasValue() && member1 != null ? member1.Plates?.Values.FirstOrDefault() : null;
            plate2 = member2Prop.HasValue() && member2 != null ? member2.Plates?.Values.FirstOrDefault() : null;

            double minDefaultBeamThickness = metric ? 0.0127 : 0.012;
            double y = minDefaultBeamThickness, stiffenerThickness = minDefaultBeamThickness;
            double x = minDefaultBeamThickness;
            double defaultWeldSize = metric ? 0.00635 : 0.004;
            double ep_webWeldSize = defaultWeldSize, ep_flangeWeldSize = defaultWeldSize, shiftedEp_weldSize = defaultWeldSize, stiff_notWebWeldSize = defaultWeldSize;

            // A hollow-section member starts with the default flange weld type and YesNoGap for
            // the web. Other members start with two-sided fillets for both.
            WeldDataCmdProp.WeldTypeCode memberFlangesType = isMember1Hs ? default(WeldDataCmdProp.WeldTypeCode) : WeldDataCmdProp.WeldTypeCode.FilletTwoSides,
                memberWeb = isMember1Hs ? WeldDataCmdProp.WeldTypeCode.YesNoGap : WeldDataCmdProp.WeldTypeCode.FilletTwoSides,
                shiftedEp_weldType = WeldDataCmdProp.WeldTypeCode.FilletTwoSides,
                stiff_notWebWeldType = WeldDataCmdProp.WeldTypeCode.FilletTwoSides;

            if (cleanup)
            {
                double staticWeldResitance;

                // Takes the first end plate created by this operation, and then the welds that
                // GetWeldsForOperationAndMember reports for it.
                endPlate = context.ConnectionModel.AllPlates?.Values
                    .Where(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.EndPlate)
                    .FirstOrDefault();
                var memberFlangesWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, endPlate).welds;

                // welds attached to bolt group
                var memberFlangesWelds_eps_webs = memberFlangesWelds.Select(p => new
                {
                    p,
                    notEp = p.ConnectedParts?.FirstOrDefault(d => !(d is IPlate) || ((IPlate)d).PartType != ConnectionPartType.EndPlate) as IPlate
                }).Where(a => a.notEp != null && !a.notEp.IsFlange()).Select(a => a.p);
                // welds attached to beam end
                var memberFlangesWelds_eps_flanges = memberFlangesWelds.Except(memberFlangesWelds_eps_webs);

                (ep_webWeldSize, staticWeldResitance) = InitializeOperationTools.CalculateCleanUpWeldSize(context,
                    pDSettings, memberFlangesWelds_eps_webs);
                // The calculated size is pushed onto each model weld in the set. The returned
                // static resistance is not used and is overwritten by each later call.
                memberFlangesWelds_eps_webs?.ForEach(w => w.Size = ep_webWeldSize);

                // The web weld type is taken from the first weld. For hollow members a clone is
                // repositioned against member1, so the model weld itself is not moved. Without
                // welds, the size becomes 0 and the type NotSpecified.
                var firstWeldForPlate = memberFlangesWelds_eps_webs?.FirstOrDefault();
                if (firstWeldForPlate != null)
                {
                    if (member1 != null && member1.IsHollowSection())
                    {
                        var tmpWeld = firstWeldForPlate.Clone();
                        tmpWeld.SetWeldPosition(member1);
                        memberWeb = (WeldDataCmdProp.WeldTypeCode)tmpWeld.WeldType;
                    }
                    else
                    {
                        memberWeb = (WeldDataCmdProp.WeldTypeCode)firstWeldForPlate.WeldType;
                    }
                }
                else
                {
                    ep_webWeldSize = 0.0;
                    memberWeb = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                (ep_flangeWeldSize, staticWeldResitance) = InitializeOperationTools.CalculateCleanUpWeldSize(context,
                    pDSettings,
                    memberFlangesWelds_eps_flanges);
                memberFlangesWelds_eps_flanges?.ForEach(w => w.Size = ep_flangeWeldSize);

                // Same derivation as for the web welds, here giving the flange weld type from the
                // flange set.
                firstWeldForPlate = memberFlangesWelds_eps_flanges?.FirstOrDefault();
                if (firstWeldForPlate != null)
                {
                    if (member1 != null && member1.IsHollowSection())
                    {
                        var tmpWeld = firstWeldForPlate.Clone();
                        tmpWeld.SetWeldPosition(member1);
                        memberFlangesType = (WeldDataCmdProp.WeldTypeCode)tmpWeld.WeldType;
                    }
                    else
                    {
                        memberFlangesType = (WeldDataCmdProp.WeldTypeCode)firstWeldForPlate.WeldType;
                    }
                }
                else
                {
                    ep_flangeWeldSize = 0.0;
                    memberFlangesType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // A missing plate or a zero thickness falls back to the default, for example
                // 0.0127 under Fabrication rounding. Otherwise the thickness is rounded up to the
                // settings' plate precision and written back to the model plate.
                x = endPlate != null && endPlate.Thickness != 0 ? Rounding.Mround2(endPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : minDefaultBeamThickness;
                if (endPlate != null)
                    endPlate.Thickness = x;
                //
                beamEndPlate = context.ConnectionModel.AllPlates?.Values
                    .Where(p => p.OperationId == currentOperationId && (int)p.PartType == (int)PartType.BeamEndPlate)
                    .FirstOrDefault();
                var shiftedEp_flangeWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, beamEndPlate).welds;
                (shiftedEp_weldSize, staticWeldResitance) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings,
                    shiftedEp_flangeWelds);
                shiftedEp_flangeWelds?.ForEach(w => w.Size = shiftedEp_weldSize);

                firstWeldForPlate = shiftedEp_flangeWelds?.FirstOrDefault();
                // Only a weld type defined in WeldTypeCode is copied. Otherwise the reported size
                // is reset to 0 and the type to NotSpecified, although the model welds keep the
                // calculated size set above.
                if (firstWeldForPlate != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), firstWeldForPlate.WeldType))
                    shiftedEp_weldType = (WeldDataCmdProp.WeldTypeCode)firstWeldForPlate.WeldType;
                else
                {
                    shiftedEp_weldSize = 0.0;
                    shiftedEp_weldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
                //
                y = beamEndPlate != null && beamEndPlate.Thickness != 0 ? Rounding.Mround2(beamEndPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : minDefaultBeamThickness;
                if (beamEndPlate != null)
                    beamEndPlate.Thickness = y;
                //
                stiffenerPlate = context.ConnectionModel.AllPlates?.Values
                    .Where(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Stiffener)
                    .FirstOrDefault();
                // Same sequence for the stiffener: its welds are resized, then its type is checked
                // and its thickness rounded.
                var stiffNotWebWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, stiffenerPlate).welds;
                (stiff_notWebWeldSize, staticWeldResitance) = InitializeOperationTools.CalculateCleanUpWeldSize(context,
                    pDSettings,
                    stiffNotWebWelds);
                stiffNotWebWelds?.ForEach(w => w.Size = stiff_notWebWeldSize);

                firstWeldForPlate = stiffNotWebWelds?.FirstOrDefault();
                if (firstWeldForPlate != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), firstWeldForPlate.WeldType))
                    stiff_notWebWeldType = (WeldDataCmdProp.WeldTypeCode)firstWeldForPlate.WeldType;
                else
                {
                    stiff_notWebWeldSize = 0.0;
                    stiff_notWebWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
                //
                stiffenerThickness = stiffenerPlate != null && stiffenerPlate.Thickness != 0 ? Rounding.Mround2(stiffenerPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : minDefaultBeamThickness;
                if (stiffenerPlate != null)
                    stiffenerPlate.Thickness = stiffenerThickness;

            }

            // Material comes from the model plate of this operation when there is one, else from
            // the first plate of the member.
            libData.WriteMaterial(endPlate?.Material ?? plate1?.Material, EndPlateMaterialCmdId);
            libData.WriteMaterial(stiffenerPlate?.Material ?? plate2?.Material, (int)myID.StiffenerMaterial);
            // x comes from the end plate and y from the beam end plate. They are written to these
            // two ids in this order.
            libData.WritePlateThickness(x, (int)myID.BeamEndPlateThickness);
            libData.WritePlateThickness(y, EndPlateThicknessCmdId);
            libData.WritePlateThickness(stiffenerThickness, (int)myID.StiffenerThickness);

            // Each weld row is written with its reference plate: the model part when present, else
            // the member's first plate, which may also be null.
            libData.WriteWeld(memberFlangesType, ep_flangeWeldSize, endPlate ?? plate1, data, (int)myID.WeldDataMemberFlanges);
            libData.WriteWeld(memberWeb, ep_webWeldSize, endPlate ?? plate1, data, EndPlateWebWeldCmdId);
            libData.WriteWeld(shiftedEp_weldType, shiftedEp_weldSize, beamEndPlate ?? plate1, data, EndPlateNotWebWeldCmdId);
            libData.WriteWeld(stiff_notWebWeldType, stiff_notWebWeldSize, stiffenerPlate ?? plate2, data, (int)myID.StiffenerWeld);
        }

        /// <summary>
        /// Picks the members, writes fixed defaults for size methods, stiffener and connector
        /// spacing, then fills the remaining values through CleanUpDefaultValues without touching
        /// the model.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData,
            IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
            bool metric = pDSettings.PreferredRounding == PreferredRounding.Fabrication;

            // Called with the settings before any values are derived.
            InitializeOperationTools.GetRoundings(pDSettings);

            var operationId = GetOperationID(libData);
            # region members
            // Member1 prefers the first ended beam and falls back to the first continuous beam.
            // With ended beam A and continuous beam C, Member1 is A.
            IConnectedBeam firstContinuousBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, operationId);
            IConnectedBeam firstEndedBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, operationId, true);
            IConnectedBeam connectedMember = firstEndedBeam ?? firstContinuousBeam;
            if (connectedMember != null)
            {
                libData.WriteObject((int)myID.Member1, new SelectOpCmdProp{ActualId=connectedMember.OperationId});
                var firstPlate = connectedMember.Plates.Values.FirstOrDefault();
            }
            // The related member prefers a continuous beam, then another ended beam, then Member1
            // itself. With two ended beams A and B and no continuous one, it is B.
            IConnectedBeam relatedMember = firstContinuousBeam ?? InitializeOperationTools.GetEndedBeams(context.ConnectionModel, operationId).FirstOrDefault(b => b != connectedMember) ?? connectedMember;
            if (relatedMember != null)
            {
                libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = relatedMember.OperationId });
                var firstPlate = relatedMember.Plates.Values.FirstOrDefault();
            }
            #endregion

            #region others

            // The connection type follows the manufacturing preference, and both plates start
            // sized by overhangs, although ByOverhangs was removed from the end plate's enum
            // options in the definition.
            libData.WriteEnum(EndPlateConnectionTypeCmdId, pDSettings.ManufacturingPreference);
            libData.WriteEnum(EndPlateSizeMethodCmdId, PlateSizeMethodTypes.ByOverhangs);
            libData.WriteEnum((int)myID.BeamPlateSize, PlateSizeMethodTypes.ByOverhangs);
            libData.WriteEnum((int) myID.StiffenerType, EndPlateStiffener.ColumnSide);
            libData.WriteBool((int)myID.StiffenerChamferCorners, false);
            libData.WriteDouble((int)myID.StiffenerChamferSize, 0);

            // Both connector blocks share the same edge-shift and pitch groups, chosen by the
            // rounding preference.
            NumberGroups defaultEdgeShift = NumberGroups.Create(metric ? -0.0508 : -0.05);
            NumberGroups defaultPitch = NumberGroups.Create(metric ? -0.0254 : -0.03);

            libData.WriteObject(ConnectorsEdgeShiftCmdId, defaultEdgeShift);
            libData.WriteObject(ConnectorsEdgeShift2CmdId, defaultEdgeShift);
            libData.WriteObject(ConnectorsPitchCmdId, defaultPitch);
            libData.WriteObject(ConnectorsPitch2CmdId, defaultPitch);

            // CleanUpDefaultValues dereferences the context's model, so it runs only when a data
            // workspace is present.
            if (context?.DataWs == null) return;
            CleanUpDefaultValues(libData, context, pDSettings, false);
            #endregion
        }

        /// <summary>
        /// Returns false with ret.Message at the first invalid value. Otherwise it returns true and
        /// puts the data in ret.ResData when a member selection was changed or a sub-validator
        /// marked the data dirty.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context,
            ValidateResult ret)
        {
            bool dirty = false;

            //Hide plate editor
            ret.UnVisibility.Add((int) myID.Version, true);
            // These items are hidden on every pass, whatever the other values are.
            ret.UnVisibility.Add((int) myID.StiffenerPlateData, true);
            ret.UnVisibility.Add((int)myID.BeamEndPlateData, true);
            ret.UnVisibility[(int) myID.BeamPlateHeightAutomatic] = true;
            int currentOperationId = GetOperationID(data);

            // The id is saved before SetFilterForBeam, which may replace the selection. A
            // difference afterwards marks the data dirty.
            SelectOpCmdProp selectedRelatedMemberOpCmd = data.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            int realRelatedMemberID = selectedRelatedMemberOpCmd.ActualId;

            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, selectedRelatedMemberOpCmd, (int)myID.RelatedMember);

            dirty = realRelatedMemberID != selectedRelatedMemberOpCmd.ActualId;

            SelectOpCmdProp selectedMemberOpCmd = data.ReadObject<SelectOpCmdProp>((int) myID.Member1);
            int realMemberID = selectedMemberOpCmd.ActualId;

            //Auto select first member
            if (selectedMemberOpCmd.ActualId == 0 || selectedMemberOpCmd.ActualId == selectedRelatedMemberOpCmd.ActualId)
            {
                foreach (var beam in context.DataWs.Beams)
                {
                    if (beam.Key != selectedRelatedMemberOpCmd.ActualId)
                    {
                        selectedMemberOpCmd.ActualId = beam.Key;
                        dirty = true;
                        break;
                    }
                }
            }

            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, selectedMemberOpCmd, (int)myID.Member1);

            dirty |= realMemberID != selectedMemberOpCmd.ActualId;

            // filter members
            var memberProp = data.ReadObject<SelectOpCmdProp>((int) myID.Member2);
            // Member2 still gets a beam filter but is always hidden.
            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, memberProp, (int) myID.Member2, true, (SelectOpCmdProp)null);

            ret.UnVisibility.Add((int) myID.Member2, true);

            // Automatic height hides the manual height and height offset of the end plate.
            if (data.ReadBool((int)myID.HeightAutomatic))
            {
                ret.UnVisibility[EndPlateHeightCmdId] = true;
                ret.UnVisibility[EndPlateHeightOffsetCmdId] = true;
            }

            var connectionType = data.ReadEnum<ConnectionType>(EndPlateConnectionTypeCmdId);

            // The beam end plate is shown only for bolted connections.
            if (connectionType != ConnectionType.Bolted)
            {
                ret.UnVisibility[(int) myID.BeamEndPlateGroup] = true;
                ret.UnVisibility[(int) myID.BeamEndPlateThickness] = true;
                ret.UnVisibility[(int) myID.BeamPlateSize] = true;
                ret.UnVisibility[(int) myID.BeamEndPlateOffsetBottom] = true;
                ret.UnVisibility[(int) myID.BeamEndPlateOffsetLeft] = true;
                ret.UnVisibility[(int) myID.BeamEndPlateOffsetRight] = true;
                ret.UnVisibility[(int) myID.BeamEndPlateOffsetTop] = true;
            }
            else
            {
                // ByEnd hides all four offsets. A method carrying the Identical flag hides bottom
                // and right, which ToCM mirrors from top and left. Any other method shows all
                // four.
                var plateSizeType = data.ReadEnum<PlateSizeMethodTypes>((int) myID.BeamPlateSize);
                if (plateSizeType != PlateSizeMethodTypes.ByEnd)
                {
                    if (plateSizeType.HasFlag(PlateSizeMethodTypes.Identical))
                    {
                        ret.UnVisibility[(int) myID.BeamEndPlateOffsetBottom] = true;
                        ret.UnVisibility[(int) myID.BeamEndPlateOffsetRight] = true;
                    }
                }
                else
                {
                    ret.UnVisibility[(int) myID.BeamEndPlateOffsetBottom] = true;
                    ret.UnVisibility[(int) myID.BeamEndPlateOffsetLeft] = true;
                    ret.UnVisibility[(int) myID.BeamEndPlateOffsetRight] = true;
                    ret.UnVisibility[(int) myID.BeamEndPlateOffsetTop] = true;
                }
            }

            // When a stiffener is chosen, its thickness must pass the shared plate thickness
            // check; a non-empty message stops validation.
            if (data.ReadEnum<EndPlateStiffener>((int) myID.StiffenerType) == EndPlateStiffener.NoStiff)
            {
                ret.UnVisibility.Add((int) myID.StiffenerMaterial, true);
                ret.UnVisibility.Add((int) myID.StiffenerThickness, true);
                ret.UnVisibility.Add((int) myID.StiffenerChamferCorners, true);
                ret.UnVisibility.Add((int) myID.StiffenerChamferSize, true);
                ret.UnVisibility[(int) myID.StiffenerWeld] = true;
            }
            else
            {
                var thicknessValidationString = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int) myID.StiffenerThickness).Thickness, myUnitsProvider);
                if (! string.IsNullOrEmpty(thicknessValidationString))
                {
                    ret.Message = thicknessValidationString;
                    return false;
                }
            }

            // plDirty collects dirty flags from the plate, connector and weld sub-validators. It
            // is OR-ed into dirty here and once more after the weld check.
            bool plDirty = false;
            var basicPlateDataStringResult = basicPlateData.MyValidate(initialize, data, context, ret, ref plDirty);
            if (! string.IsNullOrEmpty(basicPlateDataStringResult))
            {
                ret.Message = basicPlateDataStringResult;
                return false;
            }

            dirty |= plDirty;

            // A negative chamfer size is rejected. Zero is accepted.
            if (data.ReadDouble((int) myID.StiffenerChamferSize) < 0)
            {
                ret.Message = string.Format(Resources.NegativeValue, Resources.Cmd_Stiff_Tapered);
                return false;
            }

            #region Bolts
            // Connector validation uses the end plate's size method. Bolted validates both
            // connector blocks and hides item 408. Welded hides every connector item. Any other
            // type, such as FilletWelded before migration, throws.
            var vletType = data.ReadEnum<PlateSizeMethodTypes>(EndPlateSizeMethodCmdId);
            switch (connectionType)
            {
                case ConnectionType.Bolted:
                    boltsData.MyValidate(initialize, data, context, ret, vletType, ref plDirty);
                    boltsData3.MyValidate(initialize, data, context, ret, vletType, ref plDirty, false);
                    ret.UnVisibility[ConnectorsHiddenWhenBoltedCmdId] = true;
                    break;

                case ConnectionType.Welded:
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    break;

                default:
                    throw new NotImplementedException("Not implemented connection type visibility.");
            }
            #endregion
            weldData.MyValidate(initialize, data, context, ret, ref plDirty);
            dirty |= plDirty;
            if (dirty) ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Applies migration steps in order by the data's global version, so very old data passes
        /// through every step.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldData.VersionUpdate(libData, globalVersion);

            bool changeVersion = false;

            if (globalVersion < 3)
            {
                changeVersion = true;

                // The flange weld takes over the type and size of the web weld; a new weld item is
                // created when none is stored.
                WeldDataCmdProp web = libData.ReadObject<WeldDataCmdProp>(EndPlateWebWeldCmdId);
                WeldDataCmdProp flange_notweb = libData.ReadObject<WeldDataCmdProp>((int) myID.WeldDataMemberFlanges);

                if (flange_notweb == null)
                    flange_notweb = new WeldDataCmdProp();

                flange_notweb.WeldType = web.WeldType;
                flange_notweb.Size = web.Size;
                libData.WriteObject((int)myID.WeldDataMemberFlanges,flange_notweb);

                var bep = libData.ReadObject<PlateEditorData>(EndPlateShapeDataCmdId);
                if (bep != null)
                {
                    bep.PartType = PartType.EndPlate;
                    libData.WriteObject(EndPlateShapeDataCmdId, bep);
                }

                // FilletWelded data becomes Welded. tmp and tmp2 are references to web and
                // flange_notweb, so resetting their types changes the objects that are written
                // back.
                var ct = libData.ReadEnum<ConnectionType>(EndPlateConnectionTypeCmdId);
                if (ct == ConnectionType.FilletWelded)
                {
                    var tmp = web;
                    var tmp2 = flange_notweb;
                    tmp2.WeldType = tmp.WeldType = default(WeldDataCmdProp.WeldTypeCode);

                    libData.WriteObject(EndPlateWebWeldCmdId, web);
                    libData.WriteObject((int)myID.WeldDataMemberFlanges, flange_notweb);
                    libData.WriteEnum(EndPlateConnectionTypeCmdId, ConnectionType.Welded);
                }

                // The stiffener weld is copied from the item with id 106.
                boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
                WeldDataCmdProp first_stiff = libData.ReadObject<WeldDataCmdProp>(EndPlateNotWebWeldCmdId);
                libData.WriteObject((int)myID.StiffenerWeld, first_stiff);
            }

            if (globalVersion < 6)
            {
                // Sets the part type of the shape data stored under id 23. This step does not set
                // changeVersion.
                var bep = libData.ReadObject<PlateEditorData>(23);
                if (bep != null)
                {
                    bep.PartType = PartType.BeamEndPlate;
                    libData.WriteObject(23, bep);
                }

            }

            if (globalVersion < 14)
            {
                // Convert bolts to fasteners
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(EndPlateSizeMethodCmdId), Fastener.Anchor);
                changeVersion = true;
            }

            // Any flagged step stamps the version item with 1.
            if (changeVersion)
                libData.WriteInt((int)myID.Version, 1);
        }

        /// <summary>
        /// Adds entries that tie each weld and thickness property to the part type it applies to
        /// and to its value type.
        /// </summary>
        public override List<LibCommand.PropertyMapItem> GetPropertyMap()
        {
            var result = base.GetPropertyMap();
            result.Add(new PropertyMapItem{ PropertyID = (int)myID.WeldDataMemberFlanges, PartType =  ConnectionPartType.Plate, PropertyType = typeof(WeldDataCmdProp)});
            result.Add(new PropertyMapItem{ PropertyID = (int)myID.StiffenerWeld, PartType =  ConnectionPartType.Stiffener, PropertyType = typeof(WeldDataCmdProp)});
            result.Add(new PropertyMapItem{ PropertyID = EndPlateWebWeldCmdId, PartType =  ConnectionPartType.Beam, PropertyType = typeof(WeldDataCmdProp)});
            result.Add(new PropertyMapItem{ PropertyID = EndPlateNotWebWeldCmdId, PartType =  ConnectionPartType.Plate, PropertyType = typeof(WeldDataCmdProp)});
            // The plate editor's BeamEndPlate value is cast to ConnectionPartType, which keeps its
            // integer value.
            result.Add(new PropertyMapItem{ PropertyID = EndPlateThicknessCmdId, PartType =  (ConnectionPartType)PartType.BeamEndPlate, PropertyType = typeof(PlateMprlData)});
            result.Add(new PropertyMapItem{ PropertyID = (int)myID.BeamEndPlateThickness, PartType =  ConnectionPartType.EndPlate, PropertyType = typeof(PlateMprlData)});
            result.Add(new PropertyMapItem{ PropertyID = (int)myID.StiffenerThickness, PartType =  ConnectionPartType.Stiffener, PropertyType = typeof(PlateMprlData)});
            return result;
        }

        /// <summary>
        /// Writes EndPlateOnFlangesData into libData, turning beam paths into ids and thicknesses
        /// in metres into plate codes.
        /// </summary>
        public override void FromCM(LibItemData libData, EndPlateOnFlangesData cmdData, IConnectionEditorContext context)
        {
            libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.RelatedMember, context) });
            libData.WriteObject((int) myID.Member1, new SelectOpCmdProp {ActualId = ParseBeamPath(cmdData.Member1, context)});
            libData.WriteObject((int) myID.Member2, new SelectOpCmdProp {ActualId = ParseBeamPath(cmdData.Member2, context)});

            basicPlateData.FromCM(libData, cmdData, context);
            libData.WriteBool((int) myID.HeightAutomatic, cmdData.HeightAutomatic);

            //end plate on flange specific parameters
            libData.WriteEnum((int)myID.BeamPlateSize, cmdData.BeamPlateSize);

            // Thickness is converted to millimetres with two decimals, so 0.012 becomes "12.00".
            libData.WriteObject((int) myID.BeamEndPlateThickness,
                SimpleCssFactory.Plate_T((cmdData.BeamEndPlateThickness*1000).ToString("F2")));
            libData.WriteDouble((int)myID.BeamEndPlateOffsetTop, cmdData.BeamEndPlateOffsetTop);
            libData.WriteDouble((int)myID.BeamEndPlateOffsetLeft, cmdData.BeamEndPlateOffsetLeft);
            libData.WriteDouble((int)myID.BeamEndPlateOffsetBottom, cmdData.BeamEndPlateOffsetBottom);
            libData.WriteDouble((int)myID.BeamEndPlateOffsetRight, cmdData.BeamEndPlateOffsetRight);

            libData.WriteEnum((int) myID.StiffenerType, cmdData.StiffenerType);
            int stiffenerMaterialId = 0;
            // A name such as "#12" gives material id 12. Any other name, or an empty one, gives 0.
            // A "#" followed by non-digits, or by nothing, makes Int32.Parse throw.
            if (!string.IsNullOrEmpty(cmdData.StiffenerMaterialName) && cmdData.StiffenerMaterialName.Substring(0, 1).Equals("#"))
                stiffenerMaterialId = Int32.Parse(cmdData.StiffenerMaterialName.Substring(1, cmdData.StiffenerMaterialName.Length - 1));
            var memat = libData.ReadObject<MatOpCmdProp>((int) myID.StiffenerMaterial);

            memat.MatId = stiffenerMaterialId;
            libData.WriteObject((int) myID.StiffenerMaterial, memat);
            libData.WriteObject((int) myID.StiffenerThickness, SimpleCssFactory.Plate_T((cmdData.StiffenerThickness * 1000).ToString("F2")));
            libData.WriteDouble((int) myID.StiffenerChamferSize, cmdData.StiffenerChamferSize);
            libData.WriteBool((int) myID.StiffenerChamferCorners, cmdData.StiffenerChamferCorners);

            boltsData.FromCM(libData, cmdData.Anchoring, context);
            boltsData3.FromCM(libData, cmdData.Fastening, context);

            // Member and plate welds are read only for welded data that carries a member weld.
            if (cmdData.IsWeld && cmdData.MemberWeld != null)
            {
                weldData.FromCM(libData, cmdData.MemberWeld, cmdData.PlateWeld, context);
            }

            // Stiffener shape data is taken from ShapeData by part type. When it is missing,
            // PlateEditorData.Default is used with its part type set to Stiffener.
            PlateEditorData plateShiftedFlange = null;
            if (cmdData.ShapeData != null)
            {
                plateShiftedFlange = cmdData.ShapeData.FirstOrDefault(x => x.PartType == PartType.Stiffener);
            }

            if (plateShiftedFlange == null)
            {
                plateShiftedFlange = PlateEditorData.Default;
                plateShiftedFlange.PartType = PartType.Stiffener;
            }

            libData.WriteObject((int) myID.StiffenerPlateData, plateShiftedFlange);

            // Same lookup for the beam end plate, with BeamEndPlate as the fallback part type.
            PlateEditorData beamEndPlate = null;
            if (cmdData.ShapeData != null)
            {
                beamEndPlate = cmdData.ShapeData.FirstOrDefault(x => x.PartType == PartType.BeamEndPlate);
            }

            if (beamEndPlate == null)
            {
                beamEndPlate = PlateEditorData.Default;
                beamEndPlate.PartType = PartType.BeamEndPlate;
            }

            libData.WriteObject((int)myID.BeamEndPlateData, beamEndPlate);

            // Explicit flange and stiffener welds overwrite the weld items; their material is
            // resolved from the name against the data workspace.
            if (cmdData.MemberFlangesWeld != null)
            {
                var weldMaterial1 = ParseMaterial(cmdData.MemberFlangesWeld.WeldMaterialName, context.DataWs);
                WeldDataCmdProp tempProp =
                    new WeldDataCmdProp
                    {
                        WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.MemberFlangesWeld.WeldType,
                        Size = cmdData.MemberFlangesWeld.Size,
                        Material = weldMaterial1
                    };
                libData.WriteObject((int)myID.WeldDataMemberFlanges, tempProp);
            }

            if (cmdData.StiffenerWeld != null)
            {
                var weldMaterial1 = ParseMaterial(cmdData.StiffenerWeld.WeldMaterialName, context.DataWs);
                WeldDataCmdProp tempProp =
                    new WeldDataCmdProp
                    { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.StiffenerWeld.WeldType, Size = cmdData.StiffenerWeld.Size, Material = weldMaterial1 };
                libData.WriteObject((int) myID.StiffenerWeld, tempProp);
            }
        }

        /// <summary>
        /// Reverse of FromCM: turns ids into beam paths, material ids into "#id" names and library
        /// items into the data contract's fields.
        /// </summary>
        public override void ToCM(EndPlateOnFlangesData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember).ActualId, context);
            cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int) myID.Member1).ActualId, context);
            cmdData.Member2 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int) myID.Member2).ActualId, context);

            basicPlateData.ToCM(cmdData, libData, context);
            cmdData.HeightAutomatic = libData.ReadBool((int) myID.HeightAutomatic);

            //end plate on flange specific parameters
            cmdData.BeamPlateSize = libData.ReadEnum<PlateSizeMethodTypes>((int) myID.BeamPlateSize);

            cmdData.BeamEndPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BeamEndPlateThickness).Thickness;
            // Offsets are written only when the method is not ByEnd. With the Identical flag,
            // bottom copies top and right copies left. Under ByEnd the four offset fields stay as
            // they were.
            if (cmdData.BeamPlateSize != PlateSizeMethodTypes.ByEnd)
            {
                var identical = ((int) cmdData.BeamPlateSize & (int) PlateSizeMethodTypes.Identical) != 0;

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

            cmdData.StiffenerType = libData.ReadEnum<EndPlateStiffener>((int) myID.StiffenerType);
            var matProp = libData.ReadObject<MatOpCmdProp>((int) myID.StiffenerMaterial);
            // Ids below 1 mean no material and give a null name. For example, id 7 becomes "#7".
            if (matProp.MatId < 1)
                cmdData.StiffenerMaterialName = null;
            else
                cmdData.StiffenerMaterialName = "#" + matProp.MatId.ToString();

            cmdData.StiffenerThickness = libData.ReadObject<PlateMprlData>((int) myID.StiffenerThickness).Thickness;
            cmdData.StiffenerChamferSize = libData.ReadDouble((int) myID.StiffenerChamferSize);
            cmdData.StiffenerChamferCorners = libData.ReadBool((int) myID.StiffenerChamferCorners);

            PlateSizeMethodTypes connectorSizeMode = libData.ReadEnum<PlateSizeMethodTypes>(EndPlateSizeMethodCmdId);
            boltsData.ToCM(cmdData.Anchoring, libData, context, connectorSizeMode);
            // Fastening is filled only when the second connector block reports data from the open
            // model; otherwise it is set to null.
            if (boltsData3.IsFromOpenModel(libData))
            {
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            }
            else
            {
                cmdData.Fastening = null;
            }

            if (cmdData.IsWeld)
            {
                weldData.ToCM(cmdData.MemberWeld, cmdData.PlateWeld, libData, context);
            }

            //Shape Data
            var stiffenerData = libData.ReadObject<PlateEditorData>((int)myID.StiffenerPlateData);
            // ShapeData must already exist. Each call appends the stiffener and then the beam end
            // plate entry, so repeated calls add duplicates.
            cmdData.ShapeData.Add(stiffenerData);

            var beamEndPlate = libData.ReadObject<PlateEditorData>((int)myID.BeamEndPlateData);
            cmdData.ShapeData.Add(beamEndPlate);

            //Welds
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges),
                cmdData.MemberFlangesWeld, context.DataWs.HeaderData.DesignCode);

            // Weld data is converted using the design code of the data workspace header.
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int) myID.StiffenerWeld), cmdData.StiffenerWeld,
                context.DataWs.HeaderData.DesignCode);
        }
    }
}

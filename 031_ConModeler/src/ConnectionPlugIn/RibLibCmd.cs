/*
 * Defines, initializes, validates and converts the parameters of a rib operation stored in
 * LibItemData, each keyed by a myID value. CreateMyDefine registers the parameters, and FromCM and
 * ToCM copy them to and from RibData. InitializeOperation picks a side member, a side plate and a
 * related entity from the connection model, then calls CleanUpDefaultValues with cleanup false to
 * write the weld, thickness and material values. MyValidate corrects the selections, sets
 * selection filters and hides the parameters that do not apply to a continuous or non-continuous
 * member, the chosen position or the chosen shape. VersionUpdate migrates older data; for versions
 * 4 to 16 it moves the separate bottom type, beam and plate selections into RelatedToEntity. Two
 * static sub-libraries handle the shared plate and weld parameters and are reused by every
 * instance.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Helpers;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ConModeler.Properties;
using GALVENO;
using CI.Common;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The Guid attribute gives this command type a fixed GUID.
    /// </summary>
    [Guid("6187c14e-2e64-42fd-b5f9-165e75cb5bac")]
    public class RibLibCmd : LibCommandItem<RibData>
    {
        /// <summary>
        /// Created once by the static constructor and shared by all instances; it adds, validates
        /// and converts the basic plate parameters alongside this class's own.
        /// </summary>
        static PlateDataSubLib basicPlateData;
        /// <summary>
        /// Shared weld sub-library; every define, validate, migrate and convert step hands the weld
        /// parameters to it.
        /// </summary>
        static WeldSubLibCmd myWeld;

        /// <summary>
        /// Identifier for objects in command library
        /// </summary>
        public enum myID
        {
            /// <summary>
            /// Members take implicit values from 0 upward and are cast to int as LibItemData keys,
            /// so inserting or reordering members would shift every later key and read older data
            /// under the wrong member.
            /// </summary>
            MainGroup,
            SideObjType,
            SideMember,
            SidePlate,
            BottomObjType,
            BottomBeam,
            BottomPlate,
            /// <summary>
            /// Width, Height, Offset, Delta and ShapeParam1/2 hold lengths; their defaults in
            /// CreateMyDefine are written in metres.
            /// </summary>
            Width,
            Height,
            Offset,
            PositionCode,
            PlateSideCode,
            ShapeCode,
            ShapeParam1,
            ShapeParam2,
            NumberOfRibs,
            Delta,
            IncludeFirst,
            FirstRibAzimuth,
            RibAngle,
            RadialRibCount,
            IsLastRib,
            /// <summary>
            /// Hidden version field; MyValidate always adds it to UnVisibility.
            /// </summary>
            Version,
            /// <summary>
            /// Combined beam-or-plate selection that replaces BottomObjType, BottomBeam and
            /// BottomPlate; UpdateToV17 fills it from those three values.
            /// </summary>
            RelatedToEntity
        }

        /// <summary>
        /// Runs once before the type is first used, so both sub-libraries exist before any instance
        /// method calls them.
        /// </summary>
        static RibLibCmd()
        {
            myWeld = new WeldSubLibCmd();
            basicPlateData = new PlateDataSubLib(0d);
        }

        /// <summary>
        /// The base receives null as its second argument; if the base leaves myUnitsProvider null,
        /// one is created here because CreateMyDefine passes it to basicPlateData.AddMyDefine.
        /// </summary>
        public RibLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
                myUnitsProvider = new UnitsProvider(); // required
        }

        /// <summary>
        /// Registers every parameter with its caption, tooltip and default. Default sizes are
        /// snapped to the context's rounding through GetClosestDefaultSize.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            var rounding = myContextProvider.ActualContext.Rounding;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_RibHeader, "");

            // SideMember holds the beam that carries the ribs; MyValidate fills its filter and
            // clamps the SidePlate selection against that beam's plates.
            def.AddObject((int)myID.SideMember, Resources.Cmd_Member, Resources.Cmd_Ribs_MemTT,
                new SelectOpCmdProp());
            // BottomBeam, BottomPlate and BottomObjType remain defined so that FromCM and
            // UpdateToV17 can write and read them, but MyValidate always hides all three.
            def.AddObject((int)myID.BottomBeam, Resources.Cmd_RelatedItem,
                Resources.Cmd_Ribs_RelatedItemTT, new SelectOpCmdProp());
            def.AddObject((int)myID.BottomPlate, Resources.Cmd_RelatedItem,
                Resources.Cmd_Ribs_RelatedItemTT, new SelectOpCmdProp());
            def.AddEnum((int)myID.BottomObjType, Resources.Cmd_RelatedObjType, Resources.Cmd_RelatedObjTypeTT,
                    RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);

            // Starts filtered to beams; the last argument passes the beam/plate part-type list
            // serialized with DataSerializer.WriteBIN for the filter switch.
            def.AddObject((int)myID.RelatedToEntity, Resources.Cmd_RelatedItem,
                Resources.Cmd_Ribs_RelatedItemTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam },
                true, default, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);
            // Defaults of 0.05 m width and 0.08 m depth go through the context rounding before
            // they are stored.
            def.AddDouble((int)myID.Width, Resources.Cmd_Width, Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding));
            def.AddDouble((int)myID.Height, Resources.Cmd_Depth, Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.08, rounding));

            // ShapeParam1 and ShapeParam2 apply only to ChamferedBothEdges; MyValidate hides them
            // for every other shape.
            def.AddEnum((int)myID.ShapeCode, Resources.ShapeCaption, Resources.Cmd_Ribs_ShapeTT,
                PlateShapeCode.RoundMinorSplay, LibCmdDefines.PlateShapeCodeDefine);
            def.AddDouble((int)myID.ShapeParam1, Resources.Cmd_Dimension_D1, Resources.Cmd_Rib_D1_ChamferDepth, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding));
            def.AddDouble((int)myID.ShapeParam2, Resources.Cmd_Dimension_D2, Resources.Cmd_Rib_D2_ChamferWidth, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding));
            // Ribs plates
            def.AddObject((int)myID.SidePlate, Resources.Cmd_Ribs_CssParts, Resources.Cmd_Ribs_CssPartsTT,
                new SelectOpCmdProp());
            // PlateSideCode, PositionCode, Offset, NumberOfRibs, Delta and IncludeFirst form the
            // linear layout used on a non-continuous member; MyValidate hides them for a
            // continuous one.
            def.AddEnum((int)myID.PlateSideCode, Resources.Cmd_Ribs_Surface, Resources.Cmd_Ribs_PlacementTT,
                PlateSideCode.Web, LibCmdDefines.PlateSideDefine);

            def.AddEnum((int)myID.PositionCode, Resources.LocationCaption, Resources.Cmd_Ribs_LocationTT,
                PositionCode.Center, LibCmdDefines.FrontRearBothCenterDefine);
            def.AddDouble((int)myID.Offset, Resources.Cmd_PositionX, Resources.Cmd_Rib_PositionXTT);

            // One rib by default; Delta stays hidden until a non-centre position has at least two
            // ribs.
            def.AddInt((int)myID.NumberOfRibs, Resources.Cmd_Repeated, Resources.Cmd_Ribs_RepeatedTT, 1);
            def.AddDouble((int)myID.Delta, Resources.Cmd_DeltaX, Resources.Cmd_Rib_DeltaXTT, DefaultSizeHelper.GetClosestDefaultSize(0.05d, rounding));
            def.AddBool((int)myID.IncludeFirst, Resources.Cmd_Ribs_IncludeFirst, Resources.Cmd_Ribs_IncludeFirstTT, true);
            // FirstRibAzimuth, RibAngle, RadialRibCount and IsLastRib form the radial layout; they
            // use TypeUnit.Angle where angular and are shown only for a continuous member.
            def.AddDouble((int)myID.FirstRibAzimuth, Resources.Cmd_Ribs_Azimuth, Resources.Cmd_Ribs_AzimuthTT, 0d, TypeUnit.Angle);
            def.AddDouble((int)myID.RibAngle, Resources.Cmd_Ribs_RibAngle, Resources.Cmd_Ribs_RibAngleTT, 0d, TypeUnit.Angle);
            // Defaults to 1; VersionUpdate decrements this value in version-3 data.
            def.AddInt((int)myID.RadialRibCount, Resources.Cmd_Ribs_RadialRibDivision, Resources.Cmd_Ribs_RadialRibDivisionTT, 1);
            def.AddBool((int)myID.IsLastRib, Resources.Cmd_Ribs_IncludeLast, Resources.Cmd_Ribs_IncludeLastTT);
            // Welds   
            myWeld.AddMyDefine(def, WeldTypeCode.DoubleFillet, Resources.AllWelds, Resources.AllWeldsTT, false, myContextProvider.ActualContext);

            // hidden
            def.AddInt((int)myID.Version, "Ver", string.Empty, 0);
        }

        /// <summary>
        /// Clean up default values
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="context"></param>
        /// <param name="pDSettings"></param>
        /// <param name="cleanup">If true, all weld size, thickness and weld type will be cleanup</param>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // Without a context or DataWs the method returns and writes nothing.
            var conDataWs = context?.DataWs;
            if (conDataWs == null)
                return;

            bool isMetric = pDSettings.PreferredRounding == PreferredRounding.Metric;
            int localOperationId = GetOperationID(libData);

            // plates for beam and side plate
            List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(localOperationId, b.OperationId)).ToList();
            SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember);
            IConnectedBeam selectBeam = beams.Find(b => b.OperationId == beam.ActualId);
            // The first plate of the selected side member is the fallback source for weld and
            // material. If the member is not found or has no plates, nothing below runs and
            // libData is left unchanged.
            IPlate sidePlate = selectBeam?.Plates.Values.FirstOrDefault();

            if (sidePlate != null)
            {
                // Defaults used when cleanup is false, or as fallbacks: in metric rounding 4 mm
                // weld and 12 mm plate, otherwise 6.35 mm and 12.7 mm. The trailing comments give the
                // other values in inches.
                double ribWeldSize = isMetric ? 4d / 1000 : 6.35 / 1000; // 0.25
                // These values are written unchanged when cleanup is false, as InitializeOperation
                // requests.
                double newThickness = isMetric ? 12d / 1000 : 12.7 / 1000; // 0.5

                WeldDataCmdProp.WeldTypeCode weldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
                IPlate bottomPlate = null;

                // Cleanup reads the model's welds and bottom plate and also changes them: weld
                // sizes and the plate thickness are written back into the model.
                if (cleanup)
                {
                    // cycling around rib size for checking fillet size and type of weld
                    bottomPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(x => x.OperationId == localOperationId && (int)x.PartType == 128);
                    IEnumerable<IWeld> w = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, localOperationId, bottomPlate).Item1;

                    (double, double) defaultRibWeldSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, w);
                    ribWeldSize = defaultRibWeldSize.Item1;

                    // Every weld of the operation receives the new size before its type is
                    // checked.
                    w?.ForEach(w => w.Size = ribWeldSize);

                    IWeld weld = w?.FirstOrDefault();


                    // The weld type is kept only if the first weld's type is a defined
                    // WeldTypeCode. With no welds, or an undefined type, libData receives size 0
                    // and NotSpecified, although the model welds keep the size set above.
                    if (weld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)weld.WeldType))
                    {
                        weldType = weld.WeldType;
                    }
                    else
                    {
                        ribWeldSize = 0;
                        weldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // calculate thickness of plate
                    newThickness = bottomPlate is not null && bottomPlate?.Thickness != 0 ? (CI.Mathematics.Rounding.Mround2(bottomPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")) : (isMetric ? 12d / 1000 : 12.7 / 1000);

                    // The rounded thickness is written back into the model plate, not only into
                    // libData.
                    if (bottomPlate != null)
                        bottomPlate.Thickness = newThickness;
                }

                // The weld is recorded against the bottom plate when one was found, otherwise
                // against the side plate; with cleanup false bottomPlate is always null here.
                libData.WriteWeld(weldType, ribWeldSize, bottomPlate ?? sidePlate, conDataWs);
                libData.WritePlateThickness(newThickness);

                // Material comes from the same plate chosen for the weld.
                libData.WriteMaterial(bottomPlate?.Material ?? sidePlate?.Material);

            }
        }

        /// <summary>
        /// Function that initializes operation library by Active operation
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="cmdData"></param>
        /// <param name="context"></param>
        /// <param name="pDSettings"></param>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            _ = pDSettings.PrecisionRoundingPlate;
            _ = pDSettings.PrecisionRoundingBoltGrid;
            _ = pDSettings.PrecisionRoundingPltThickness;
            _ = pDSettings.PrecisionRoundingWeld;

            // Chooses defaults from the model in this order: side member, its plate, related
            // entity, then the weld, thickness and material written by CleanUpDefaultValues.
            int operationId = GetOperationID(libData);

            SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember);
            List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(operationId, b.OperationId)).ToList();

            // Lowest OperationId among non-continuous beams, and among continuous beams on the
            // next line.
            IConnectedBeam firstended = beams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId)?.FirstOrDefault();
            IConnectedBeam firstContinuous = beams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId)?.FirstOrDefault();

            // An ended beam is preferred over a continuous one. For example, with continuous beam
            // 2 and ended beams 5 and 7, the side member becomes 5. With no beams, the stored
            // ActualId stays.
            if (firstended != null)
                beam.ActualId = firstended.OperationId;
            else if (firstContinuous != null)
                beam.ActualId = firstContinuous.OperationId;

            // A fresh object carrying only ActualId replaces the stored selection.
            libData.WriteObject((int)myID.SideMember, new SelectOpCmdProp() { ActualId = beam.ActualId });

            // Load first Plate part of defined operation, if not plate is this first beam set other part
            IConnectedBeam selectBeam = beams.Find(b => b.OperationId == beam.ActualId);
            // Prefers the member's ColumnWeb plate, otherwise its first plate; with neither,
            // SidePlate is left as stored.
            IPlate firstPartPlate = selectBeam?.Plates?.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.ColumnWeb) ?? selectBeam?.Plates?.Values.FirstOrDefault();

            if (firstPartPlate != null)
            {
                libData.WriteObject((int)myID.SidePlate, new SelectOpCmdProp() { ActualId = firstPartPlate.Id });
            }

            // Plate
            var sidePlatePartSelection = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // If only one beam, select Plate
            if (beams.Count == 1)
            {
                IConnectedBeam onlyBeam = beams[0];
                // Takes the first model plate not owned by the only beam. When no plate qualifies,
                // FirstOrDefault yields a default KeyValuePair whose Value is null, so the else
                // branch runs.
                IPlate plateOfBeam = context.ConnectionModel.AllPlates.Where(plt => !onlyBeam.Plates.Values.Contains(plt.Value)).FirstOrDefault().Value;
                // A free plate that is not in an assembly becomes the related entity as a Plate;
                // otherwise the beam is used and the stored part type is kept.
                if (plateOfBeam is not null && plateOfBeam.Assembly is null)
                {
                    sidePlatePartSelection.ActualId = plateOfBeam.OperationId;
                    sidePlatePartSelection.PartType = RequiredPartType.Plate;
                }
                else // plate of Assembly, use selected Beam
                {
                    if (firstended != null)
                    {
                        sidePlatePartSelection.ActualId = firstended.OperationId;
                    }
                    else if (firstContinuous != null)
                    {
                        sidePlatePartSelection.ActualId = firstContinuous.OperationId;
                    }
                }
            }
            else // 2 or more beams
            {
                // in this app is secondary beam always in firstended or in first continuous
                if (beam.ActualId == firstended?.OperationId)
                    if (beams.Any(b => b.IsContinuous()))
                        sidePlatePartSelection.ActualId = firstContinuous?.OperationId ?? sidePlatePartSelection.ActualId;
                    else
                        sidePlatePartSelection.ActualId = beams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).First(x => x.OperationId != firstended?.OperationId)?.OperationId ?? sidePlatePartSelection.ActualId;
                // or in continuous
                else if (beam.ActualId == firstContinuous?.OperationId)
                    if (beams.Where(b => b.IsContinuous()).Count() > 1)
                        sidePlatePartSelection.ActualId = beams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId).First(b => b.OperationId != firstContinuous?.OperationId)?.OperationId ?? sidePlatePartSelection.ActualId;
                    else
                        sidePlatePartSelection.ActualId = firstended?.OperationId ?? sidePlatePartSelection.ActualId;
            }

            // The written object carries only ActualId; the part type chosen above is still used
            // from the local copy on the next lines.
            libData.WriteObject((int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = sidePlatePartSelection.ActualId });

            // Load first Plate part of defined operation
            string objSelectedPath = "";
            // If the part type is neither Beam nor Plate, the path stays empty when passed on.
            if (sidePlatePartSelection.PartType == RequiredPartType.Beam)
                objSelectedPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
            else if (sidePlatePartSelection.PartType == RequiredPartType.Plate)
                objSelectedPath = LibCmdTools.GetPlatePath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);

            // Rewrites the RelatedToEntity selection from the resolved path.
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, objSelectedPath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            // Called with cleanup false so the model's welds and plate thickness are left
            // unchanged while defaults go into libData.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// My specific validations
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // Returning true means the data is valid; ret collects hidden parameters, selection
            // filters, changed data and any weld message.
            ret.UnVisibility.Add((int)myID.Version, true);

            SelectOpCmdProp beam = data.ReadObject<SelectOpCmdProp>((int)myID.SideMember);
            SelectOpCmdProp plate = data.ReadObject<SelectOpCmdProp>((int)myID.SidePlate);

            int localOperationId = GetOperationID(data);

            // Validate if beam is not empty
            if (beam.ActualId == 0)
            {
                // When no side member is set, the first beam's Id from DataWs is used;
                // Enumerable.First throws if DataWs has no beams.
                beam.ActualId = context.DataWs.Beams.First().Value.Id;
            }
            IConnectedBeam mainBeam = context.ConnectionModel.BeamByOperationId(beam.ActualId);

            bool beamIsContinuous = false;

            // Validate if beam is not empty
            if (beam.ActualId != 0 && mainBeam is not null)
            {
                // A beam with UncoiledSegments counts as continuous. Otherwise a plate selection
                // of 0, or one above the plate count, resets to 1; for example, 5 with three
                // plates becomes 1.
                if (mainBeam.UncoiledSegments is not null)
                    beamIsContinuous = true;
                else
                    if (plate.ActualId == 0 || plate.ActualId > mainBeam.Plates.Count)
                    plate.ActualId = 1;
            }

            LibCmdTools.SetFilterForBeam(data, context, localOperationId, ret, beam, (int)myID.SideMember);


            FilterSelectOpCmdProp fl = FilterSelectOpCmdProp.Default;
            // Only a non-continuous member offers its plates as side-plate choices; the possibly
            // clamped plate is stored back at the same time.
            if (!beamIsContinuous && mainBeam is not null)
            {
                fl.List.AddRange(mainBeam.Plates.Values.Select(p =>
                 new FilterSelectOpCmdProp.Rec { Id = p.Id, Name = ConnectedBeamTools.GetPartTypeNameWithSequence(p) }));

                ret.SetFiltering((int)myID.SidePlate, fl);
                data.WriteObject((int)myID.SidePlate, plate);
            }

            var partProp = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // During initialization, a Base plate anywhere in the model switches the
            // related-entity filter to plates.
            if (initialize && context.ConnectionModel is not null)
            {
                IPlate plt = context.ConnectionModel.Parts.Values.OfType<IPlate>().FirstOrDefault(p => p.PartType == ConnectionPartType.Base);

                if (plt is not null)
                    partProp.PartType = RequiredPartType.Plate;
            }

            if (partProp.PartType == RequiredPartType.Beam)
            {
                LibCmdTools.SetFilterForBeam<SelectOpCmdWithFilterSwitchProp>(data, context, localOperationId, ret, partProp, (int)myID.RelatedToEntity);
            }
            else
            {
                LibCmdTools.SetFilterForPlate<SelectOpCmdWithFilterSwitchProp>(data, context, localOperationId, ret, partProp, (int)myID.RelatedToEntity);
            }

            ret.UnVisibility.Add((int)myID.BottomObjType, true);
            ret.UnVisibility.Add((int)myID.BottomBeam, true);
            ret.UnVisibility.Add((int)myID.BottomPlate, true);
            // Both flags start true and are passed by ref so the sub-libraries can clear them; if
            // either is still true, the data is returned in ResData.
            bool changed = true;
            basicPlateData.MyValidate(initialize, data, context, ret, ref changed);

            // Welds   
            bool changed3 = true;
            string msg = myWeld.MyValidate(initialize, data, context, ret, ref changed3);
            // A weld message fails validation at once, so ResData and the visibility rules below
            // are not applied.
            if (msg != null)
            {
                ret.Message = msg;
                return false;
            }

            // Save changes
            if (changed3 || changed)
                ret.ResData = data;

            // Non-continuous member: linear layout only. Centre position hides Delta and keeps
            // IncludeFirst. Any other position hides IncludeFirst and shows Delta only for two or
            // more ribs; for example, one rib at a non-centre position hides both.
            if (!beamIsContinuous)
            {
                PositionCode pos_code = data.ReadEnum<PositionCode>((int)myID.PositionCode);
                if (pos_code == PositionCode.Center)
                {
                    ret.UnVisibility.Add((int)myID.Delta, true);
                }
                else
                {
                    ret.UnVisibility.Add((int)myID.IncludeFirst, true);
                    int numberOfRibs = data.ReadInt((int)myID.NumberOfRibs);
                    if (numberOfRibs < 2)
                        ret.UnVisibility.Add((int)myID.Delta, true);

                }
                ret.UnVisibility.Add((int)myID.FirstRibAzimuth, true);
                ret.UnVisibility.Add((int)myID.RibAngle, true);
                ret.UnVisibility.Add((int)myID.RadialRibCount, true);
                ret.UnVisibility.Add((int)myID.IsLastRib, true);
            }
            else
            {
                // Continuous member: the side plate and every linear layout parameter are hidden,
                // leaving the radial ones.
                ret.UnVisibility.Add((int)myID.SidePlate, true);
                ret.UnVisibility.Add((int)myID.PlateSideCode, true);
                ret.UnVisibility.Add((int)myID.PositionCode, true);
                ret.UnVisibility.Add((int)myID.Offset, true);
                ret.UnVisibility.Add((int)myID.NumberOfRibs, true);
                ret.UnVisibility.Add((int)myID.Delta, true);
                ret.UnVisibility.Add((int)myID.IncludeFirst, true);
            }


            PlateShapeCode shapeCode = data.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
            // Unnecessary to show these values
            if (shapeCode != PlateShapeCode.ChamferedBothEdges)
            {
                ret.UnVisibility.Add((int)myID.ShapeParam1, true);
                ret.UnVisibility.Add((int)myID.ShapeParam2, true);
            }

            return true;
        }

        /// <summary>
        /// Versions migration
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="globalVersion"></param>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            // Only data of exactly version 3 has RadialRibCount lowered by one, for example 4 to
            // 3.
            if (globalVersion == 3)
            {
                int numberOfBeamsOnContinuousBeam = libData.ReadInt((int)myID.RadialRibCount);
                numberOfBeamsOnContinuousBeam--;
                libData.WriteInt((int)myID.RadialRibCount, numberOfBeamsOnContinuousBeam);
            }

            // The weld sub-library runs its own migration for every version.
            myWeld.VersionUpdate(libData, globalVersion);

            // Versions 4 through 16 are rewritten to the combined RelatedToEntity selection.
            if (globalVersion < 17 && globalVersion > 3)
            {
                UpdateToV17(libData);
            }
        }

        /// <summary>
        /// Own implementations of convert from InnerConnectionData to LibCmdData
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="cmdData"></param>
        /// <param name="context"></param>
        public override void FromCM(LibItemData libData, RibData cmdData, IConnectionEditorContext context)
        {
            // Copies RibData into libData; ToCM performs the reverse mapping field by field.
            basicPlateData.FromCM(libData, cmdData, context);

            // Both the legacy bottom fields and RelatedToEntity are filled from the same
            // BottomPlatePath.
            LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomPlatePath, (int)myID.BottomBeam, (int)myID.BottomPlate, (int)myID.BottomObjType);
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomPlatePath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            // SidePlatePath holds both the beam id and the plate id; they are split into
            // SideMember and SidePlate.
            ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.SidePlatePath, out int beamId, out int plateId);
            libData.WriteObject((int)myID.SideMember, new SelectOpCmdProp() { ActualId = beamId });
            libData.WriteObject((int)myID.SidePlate, new SelectOpCmdProp() { ActualId = plateId });

            libData.WriteDouble((int)myID.Width, cmdData.Width);
            libData.WriteDouble((int)myID.Height, cmdData.Height);
            libData.WriteDouble((int)myID.Offset, cmdData.Offset);
            libData.WriteEnum((int)myID.PositionCode, cmdData.Placement);
            libData.WriteEnum((int)myID.PlateSideCode, cmdData.SideCode);
            libData.WriteDouble((int)myID.Delta, cmdData.Delta);
            libData.WriteInt((int)myID.NumberOfRibs, cmdData.NumberOfRibs);
            libData.WriteEnum((int)myID.ShapeCode, cmdData.ShapeCode);
            libData.WriteDouble((int)myID.ShapeParam1, cmdData.ShapeParam1);
            libData.WriteDouble((int)myID.ShapeParam2, cmdData.ShapeParam2);
            // Only code 3 maps to true; ToCM writes back 3 or 0, so any other code, such as 1,
            // comes back as 0.
            bool includeFirst = cmdData.IncludeFirstCode == 3;
            libData.WriteBool((int)myID.IncludeFirst, includeFirst);
            libData.WriteDouble((int)myID.FirstRibAzimuth, cmdData.FirstRibAzimuth);
            libData.WriteDouble((int)myID.RibAngle, cmdData.RibAngle);
            libData.WriteInt((int)myID.RadialRibCount, cmdData.RadialRibCount);
            libData.WriteBool((int)myID.IsLastRib, cmdData.IsLastRib);

            myWeld.FromCM(libData, cmdData.Weld, context);
        }

        /// <summary>
        /// Own implementations of convert from LibCmdData to InnerConnectionData
        /// </summary>
        /// <param name="cmdData"></param>
        /// <param name="libData"></param>
        /// <param name="context"></param>
        public override void ToCM(RibData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            int beamId = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember).ActualId;
            int plateId = libData.ReadObject<SelectOpCmdProp>((int)myID.SidePlate).ActualId;

            cmdData.SideMemberPath = LibCmdTools.GetBeamPath(beamId, context);
            // The side plate path is rebuilt from the beam id together with the plate id.
            cmdData.SidePlatePath = LibCmdTools.GetPlateOfBeamPath(beamId, plateId, context);

            SelectOpCmdWithFilterSwitchProp objSelectedPath = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // The same ActualId is passed as both ids; the part type decides whether it is read as
            // a beam or as a plate.
            cmdData.BottomPlatePath = LibCmdTools.GetObjectPath(context, objSelectedPath.ActualId, objSelectedPath.ActualId, objSelectedPath.PartType);

            basicPlateData.ToCM(cmdData, libData, context);

            cmdData.Width = libData.ReadDouble((int)myID.Width);
            cmdData.Height = libData.ReadDouble((int)myID.Height);
            cmdData.Offset = libData.ReadDouble((int)myID.Offset);
            cmdData.Placement = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
            cmdData.SideCode = libData.ReadEnum<PlateSideCode>((int)myID.PlateSideCode);
            cmdData.Delta = libData.ReadDouble((int)myID.Delta);
            cmdData.NumberOfRibs = libData.ReadInt((int)myID.NumberOfRibs);
            cmdData.ShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
            cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeParam1);
            cmdData.ShapeParam2 = libData.ReadDouble((int)myID.ShapeParam2);
            bool includeFirst = libData.ReadBool((int)myID.IncludeFirst);
            // The inverse of the mapping in FromCM: true gives 3, false gives 0.
            cmdData.IncludeFirstCode = includeFirst ? 3 : 0;
            cmdData.FirstRibAzimuth = libData.ReadDouble((int)myID.FirstRibAzimuth);
            cmdData.RibAngle = libData.ReadDouble((int)myID.RibAngle);
            cmdData.RadialRibCount = libData.ReadInt((int)myID.RadialRibCount);
            cmdData.IsLastRib = libData.ReadBool((int)myID.IsLastRib);

            myWeld.ToCM(cmdData.Weld, libData, context);
        }

        /// <summary>
        /// Update to v17
        /// </summary>
        /// <param name="libData"></param>
        internal static void UpdateToV17(LibItemData libData)
        {
            // Builds RelatedToEntity from the legacy values: a Beam type takes the BottomBeam id,
            // any other type takes the BottomPlate id. For example, Plate with BottomPlate 12
            // gives {Plate, 12}, overwriting any existing value.
            SelectOpCmdProp bottomBeamPart = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomBeam);
            SelectOpCmdProp bottomPlatePart = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomPlate);
            RequiredPartType requiredPartType = libData.ReadEnum<RequiredPartType>((int)myID.BottomObjType);

            SelectOpCmdWithFilterSwitchProp selectedPart = new SelectOpCmdWithFilterSwitchProp
            {
                PartType = requiredPartType,
                ActualId = requiredPartType == RequiredPartType.Beam ? bottomBeamPart.ActualId : bottomPlatePart.ActualId
            };
            libData.WriteObject((int)myID.RelatedToEntity, selectedPart);
        }
    }
}

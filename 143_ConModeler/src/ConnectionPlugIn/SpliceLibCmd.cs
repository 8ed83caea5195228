/*
 * Maps a splice connection between an editor property list (LibItemData, keyed by integer IDs) and
 * a SpliceData command object. CreateMyDefine declares every property with its default.
 * InitializeOperation picks the member, its plate and an optional collinear second member from the
 * model, seeds the bolt grid and height, then calls CleanUpDefaultValues to write weld, thickness
 * and material defaults. MyValidate runs on each edit: it builds the hidden-property set and
 * forces some dependent values. FromCM and ToCM copy values in each direction, and VersionUpdate
 * migrates older stored data. The plate, weld and bolt helpers are static, so all instances share
 * them.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using CI.ApplicationSettings.PreDesign;
    using static GALVENO.Extension;
    using CI.Geometry3D;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.CrossSection.WeldSection;
    using SyneLin.Common;
    using SyneLin.OpenModel.Parameters;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using System.Linq;
    using CI.Structural.Connections.Templates.ConModeler;
    using System.Windows.Media.Media3D;
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;
    using CI.Common;

    [System.Runtime.InteropServices.GuidAttribute("57ec3f76-1c83-492e-b5b4-26973f28efe8")]
    public class SpliceLibCmd : LibCommandItem<SpliceData>
    {
        /// <summary>
        /// Passed as the second constructor argument of the US bolt group while the metric group
        /// gets 0. MyValidate also hands both values to SwitchBoltProperties.
        /// </summary>
        private const int ShiftId = 1000;

        /// <summary>
        /// Property ID of the longitudinal weld, declared through weldData rather than myID.
        /// CleanUpDefaultValues and VersionUpdate read and write it directly.
        /// </summary>
        private const int LongitudinalWeldId = 105;

        /// <summary>
        /// Property ID that receives the plate material in CleanUpDefaultValues.
        /// </summary>
        private const int PlateMaterialId = 150;

        /// <summary>
        /// Property ID of the splice plate thickness. GetPropertyMap ties it to PT_O_Stiffener
        /// parts.
        /// </summary>
        private const int PlateThicknessId = 151;

        /// <summary>
        /// Creates an instance of SpliceLibCmd with the specified context provider.
        /// </summary>
        /// <param name="contextProvider">Context of actual connection</param>
        public SpliceLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            // The base constructor gets null as its second argument. If no units provider exists
            // afterwards, a default one is created so that the plate sub-library and
            // ValidatePlateThickness always receive one.
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new UnitsProvider();
            }
        }

        /// <summary>
        /// These values are the keys for every Read/Write call on LibItemData and the indexes into
        /// ret.UnVisibility. Each must stay unique and match what CreateMyDefine declares.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            Member = 1,
            ConnectedPlate = 2,
            B1 = 3,
            B2 = 4,
            Offset1 = 5,
            Offset2 = 6,
            ConnectionType = 7,
            IsNewSplicePlate = 8,
            ExistingSplicePlate = 9,
            SymmetricalConnectors = 10,
            NewSplicePosition = 11,
            TransversalWeld = 12,
            Version = 13,
            Member2 = 14,
            IsBackingPlate = 15,
            BackingPlateThickness = 16,
            BackingPlateOffset = 17,
            MemberPlateEntity = 18,
            PostionRelatedTo = 19,
            TopOfSteelOffset = 20,
            Height = 21,
            Gap = 22,
        }

        /// <summary>
        /// One instance of each sub-library helper is shared by every SpliceLibCmd, because they
        /// are static. Any state they hold is not per connection.
        /// </summary>
        private static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.0);

        private static WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// boltsData is declared and mapped to Anchoring, but MyValidate hides all of its
        /// properties on every call.
        /// </summary>
        private static ConnectorsSubLibCmd2 boltsData = new ConnectorsSubLibCmd2(new UnitsProvider());
        /// <summary>
        /// Bolt group used when PostionRelatedTo is TopOfFlange. boltsData3US, with its own offset,
        /// is used for CentreLine_TopOfFlange in MyValidate, FromCM, ToCM and AnchoringEditorData.
        /// </summary>
        private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.FromCentroid_CountAndStep, 0);
        private static ConnectorsSubLibCmd3 boltsData3US = new ConnectorsSubLibCmd3(PolarInputType.FromCentroid_CountAndStep, ShiftId);

        /// <inheritdoc />
        public override void CreateMyDefine(LibItemDefine def)
        {
            // Wizard settings come from storage. They are replaced by the defaults of the model's
            // design code when none are stored or they belong to another code. Without a workspace
            // they become null, so the transversal weld material below ends up null.
            var wiz = SettingsStorage.ReadData<WizardSettings>(null);
            // Stays at metric rounding unless the context supplies its own rounding.
            var round = CI.ApplicationSettings.PreDesign.PreferredRounding.Metric_UltimateStrength;
            if (myContextProvider == null || myContextProvider.ActualContext.DataWs == null)
            {
                wiz = null;
            }
            else
            {
                var designCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wiz == null || designCode != wiz.DesignCode)
                {
                    wiz = WizardSettings.Default(designCode);
                }

                round = myContextProvider.ActualContext.Rounding;
            }

            // Metric rounding gives 0.05 m bolt spacing, -0.03 m top offset and 0.2 m height. Any
            // other rounding gives 2 in (0.0508 m), -1.5 in (-0.0381 m) and 8 in (0.2032 m).
            double boltDistance = round == PreferredRounding.Metric_UltimateStrength ? 0.05 : 2 * SizeConversions.InchToMeter;
            double topOffset = round == PreferredRounding.Metric_UltimateStrength ? -0.03 : -1.5 * SizeConversions.InchToMeter;
            double h = round == PreferredRounding.Metric_UltimateStrength ? 0.2 : 8.0 * SizeConversions.InchToMeter;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_Splice, string.Empty);

            // Member and ConnectedPlate are still declared but always hidden in MyValidate.
            // MemberPlateEntity carries both as one composite ID, and UpdateToV17 builds it from
            // these two.
            def.AddObject((int)myID.Member, Properties.Resources.Member, Properties.Resources.Cmd_Splice_MemberTT, new SelectOpCmdProp(), true);

            // The member-and-plate selector is filtered to beams. It gets the beam/plate list
            // serialized to binary as its extra settings.
            def.AddObject((int)myID.MemberPlateEntity, Properties.Resources.Member, Properties.Resources.Cmd_Splice_MemberTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit._At_Other_Settings, DataSerializer.WriteBIN(LibCmdDefines.BeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject((int)myID.Member2, Properties.Resources.Member + " 2", Properties.Resources.Cmd_Splice_MemberTT, new SelectOpCmdProp(), true);
            def.AddObject((int)myID.ConnectedPlate, Properties.Resources.Guss_MemberPlates, Properties.Resources.Cmd_Splice_PlateTT, new SelectOpCmdProp(), true);

            // Holds a ConnectedToType, defaulting to PlacedOnMember. This value decides whether
            // the new-plate properties or ExistingSplicePlate are shown.
            def.AddEnum((int)myID.IsNewSplicePlate, Properties.Resources.ConnectedTo, Properties.Resources.Cmd_Splice_ConnectedToTT, ConnectedToType.PlacedOnMember, LibCmdDefines.DefConnectedToNewOrExistList);
            def.AddObject((int)myID.ExistingSplicePlate, Properties.Resources.Guss_Plates, Properties.Resources.Cmd_Splice_ExistingPlateTT, new SelectOpCmdProp(), true);
            // Adds the plate sub-library's own properties, whose IDs come from
            // PlateDataSubLib.myID. MyValidate hides them all for an existing splice.
            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

            def.AddEnum((int)myID.NewSplicePosition, Properties.Resources.LocationCaption, Properties.Resources.GenPlate_LocPlateLocationTT, PlateSideCode.ClankWise, LibCmdDefines.FrontRearDefine2);
            def.AddEnum((int)myID.ConnectionType, Properties.Resources.ConnectionType, Properties.Resources.Cmd_Splice_ConTypeTT, ConnectionType.Bolted, LibCmdDefines.DefConnectionTypeBoltWeld);

            // Sizes are snapped by DefaultSizeHelper to the closest default for the active
            // rounding. The gap starts from 0, and B1 and B2 start from 0.15 m.
            def.AddDouble((int)myID.Gap, Properties.Resources.Guss_Gap, Properties.Resources.Splice_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0, round), TypeUnit.Length_mm_m);
            def.AddEnum((int)myID.PostionRelatedTo, Properties.Resources.PlateSizeInputMethod, Properties.Resources.PlateSizeInputMethodTT2, PositionRelatedTo.TopOfFlange, LibCmdDefines.PositionCenterLineTopOfSteelDefine);
            def.AddDouble((int)myID.B1, Properties.Resources.Cmd_Splice_B1, Properties.Resources.Cmd_Splice_B1TT, DefaultSizeHelper.GetClosestDefaultSize(0.15, round), TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.B2, Properties.Resources.Cmd_Splice_B2, Properties.Resources.Cmd_Splice_B2TT, DefaultSizeHelper.GetClosestDefaultSize(0.15, round), TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.TopOfSteelOffset, Properties.Resources.Cmd_BasePlate_OffsetTop, Properties.Resources.TopOfSteelOffsetTT, topOffset, TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.Height, Properties.Resources.Height, Properties.Resources.HeightTT, h, TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.Offset1, Properties.Resources.Cmd_Splice_Offset1, Properties.Resources.Cmd_Splice_Offset1TT, 0.0, TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.Offset2, Properties.Resources.Cmd_Splice_Offset2, Properties.Resources.Cmd_Splice_Offset2TT, 0.0, TypeUnit.Length_mm_m);
            def.AddBool((int)myID.SymmetricalConnectors, Properties.Resources.IsSymmetricalCaption, Properties.Resources.IsSymmetricalCaptionTT, true);

            def.AddBool((int)myID.IsBackingPlate, Properties.Resources.Cmd_Splice_BackingPlate, Properties.Resources.Cmd_Splice_BackingPlateTT, false);
            // Backing plate thickness is stored as a plate cross-section object built from the
            // text "0", not as a double. FromCM rebuilds it from millimetres.
            def.AddObject((int)myID.BackingPlateThickness, Properties.Resources.ThicknessCaption, Properties.Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length_mm_m);
            def.AddDouble((int)myID.BackingPlateOffset, Properties.Resources.Cmd_Splice_BackingPlateOffset, Properties.Resources.Cmd_Splice_BackingPlateOffsetTT, 0.0, TypeUnit.Length_mm_m);

            // The longitudinal weld defaults to a butt weld. The transversal weld below defaults
            // to a fillet of size 0 with the wizard's welding material.
            weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Butt, Properties.Resources.Longitudinal, Properties.Resources.LongitudinalWeldTT, false, myContextProvider.ActualContext);
            def.AddObject((int)myID.TransversalWeld, Properties.Resources.Transversal, Properties.Resources.TransversalWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = wiz?.DefaultWeldingMaterial.IdMprl }, true);

            // All three bolt groups are declared. MyValidate leaves at most one of them visible.
            // Only the US group gets the rounding-dependent bolt distance as both of its spacings.
            boltsData.AddMyDefine(def, Fastener.SimpleBolt, round, null, null, false);
            boltsData3.AddMyDefine(def, Fastener.SimpleBolt, round, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal, null, null, false, 0.0, 0.0, true, UniqueType.None);
            boltsData3US.AddMyDefine(def, Fastener.SimpleBolt, boltDistance, boltDistance, round, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal_US, true, UniqueType.Anchors);
            // Internal version counter, always hidden in MyValidate.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <inheritdoc />
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // Without a workspace nothing is written.
            var data = context?.DataWs;
            if (data == null)
            {
                return;
            }

            // English common rounding switches to imperial defaults. The weld is 1/4 in (0.00635
            // m) instead of 4 mm, and the thickness is 1/2 in (0.0127 m) instead of 12 mm.
            var moveDefaults = pDSettings.PreferredRounding == PreferredRounding.English_CommonRounding;
            var currentOperationId = GetOperationID(libData);
            // Only beams whose operation ID passes CheckBeamOperationId for this operation are
            // searched.
            var allBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            var beamPlateWithSize = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);
            // Only the beam part of the composite ID is used. The first plate of that beam becomes
            // the fallback plate g1plt.
            LibCmdTools.ExtractBeamAndPlateOfBeamID(beamPlateWithSize.ActualId, out int beamId, out _);
            var containerBeam = allBeams.Find(b => b.OperationId == beamId);
            var g1plt = containerBeam?.Plates.Values.FirstOrDefault();

            // When the selected beam is missing or has no plates, no defaults are written at all.
            if (g1plt != null)
            {
                double weldSize = moveDefaults ? 0.00635 : 0.004;
                double t1 = moveDefaults ? 0.0127 : 0.012;
                double t2 = t1;

                WeldDataCmdProp.WeldTypeCode wType = WeldDataCmdProp.WeldTypeCode.Fillet;
                IPlate g2plt = null;
                IPlate g3plt = null;

                // InitializeOperation passes false, so only the fixed defaults and g1plt's
                // material are written. With true, the model's plates and welds are read, resized
                // and written back.
                if (cleanup)
                {
                    // For an existing splice, the plate is the selected splice plate, resolved
                    // from its path. Otherwise it is the stiffener plate created by this
                    // operation.
                    if (libData.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate) == ConnectedToType.PlacedOnExistingSplice)
                    {
                        var existingSplice = libData.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate);
                        ConnectionTemplatesTools.ParsePartOperationId(LibCmdTools.GetPlatePath(existingSplice.ActualId, context), out uint cmd2PlateBeamId, out uint cmd2PlatePltId);
                        g3plt = context.ConnectionModel.PartByOperationId(cmd2PlateBeamId, cmd2PlatePltId) as IPlate;
                    }
                    else
                    {
                        g3plt = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.PT_O_Stiffener);
                    }

                    // The backing plate is the PT_Backing plate of this operation. It may be null.
                    g2plt = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.PT_Backing);

                    // The welds of this operation on g3plt get one computed cleanup size, and that
                    // size is applied to each of those weld objects.
                    var exWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, g3plt, true).Item1;
                    var weldSizes = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, exWelds, null);
                    weldSize = weldSizes.Item1;

                    exWelds?.ForEach(w => w.Size = weldSize);

                    var minW = exWelds?.FirstOrDefault();
                    // The weld type comes from the first weld, and only if its numeric value is
                    // defined in WeldTypeCode. Without welds, or with an unknown type, the weld is
                    // cleared to size 0 and NotSpecified.
                    if (minW != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)minW.WeldType))
                    {
                        wType = (WeldDataCmdProp.WeldTypeCode)minW.WeldType;
                    }
                    else
                    {
                        weldSize = 0;
                        wType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // A present, non-zero plate thickness is rounded to
                    // PrecisionRoundingPltThickness in "up" mode. A missing or zero-thickness
                    // plate falls back to 12 mm or 1/2 in.
                    t1 = g3plt != null && g3plt.Thickness != 0 ? CI.Mathematics.Rounding.Mround2(g3plt.Thickness, pDSettings.PrecisionRoundingPltThickness, @"up") : (moveDefaults ? 0.0127 : 0.012);
                    t2 = g2plt != null && g2plt.Thickness != 0 ? CI.Mathematics.Rounding.Mround2(g2plt.Thickness, pDSettings.PrecisionRoundingPltThickness, @"up") : (moveDefaults ? 0.0127 : 0.012);

                    // The rounded thickness is pushed back onto the model plates so the part and
                    // the stored property agree.
                    if (g3plt != null)
                    {
                        g3plt.Thickness = t1;
                    }

                    if (g2plt != null)
                    {
                        g2plt.Thickness = t2;
                    }
                }

                // Longitudinal and transversal welds get the same type and size. g3plt is used
                // when present, else g1plt.
                libData.WriteWeld(wType, weldSize, g3plt ?? g1plt, data, LongitudinalWeldId);
                libData.WriteWeld(wType, weldSize, g3plt ?? g1plt, data, (int)myID.TransversalWeld);

                // t1 goes to the splice plate thickness and t2 to the backing plate thickness.
                // Both equal the default when cleanup is false.
                libData.WritePlateThickness(t1, PlateThicknessId);
                libData.WritePlateThickness(t2, (int)myID.BackingPlateThickness);

                // The material of the existing or created plate is preferred. Otherwise it comes
                // from the member's first plate.
                libData.WriteMaterial(g3plt?.Material ?? g1plt.Material, PlateMaterialId);
            }
        }

        /// <inheritdoc />
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            var moveDefaults = pDSettings.PreferredRounding == PreferredRounding.English_CommonRounding;
            // The SpliceData instance whose Fastening receives the default bolt grid below.
            var data = cmdData as SpliceData;
            var currentOperationId = GetOperationID(libData);
            var allBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // Terminating (non-continuous) beams are ordered by operation ID. The first non-tube
            // beam is preferred, and the first tube is taken only if all are tubes.
            var terminatingBeams = allBeams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId);
            var firstEnded = terminatingBeams.FirstOrDefault(b => !b.IsTube()) ?? terminatingBeams.FirstOrDefault();

            // continuous beams
            var continuousBeams = allBeams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId);

            var firstContin = continuousBeams.FirstOrDefault();

            // Member 1 is the first terminating beam, else the first continuous beam, else 0 when
            // the operation has no beams.
            var newMember1_Id = 0;
            if (firstEnded != null)
            {
                newMember1_Id = firstEnded.OperationId;
            }
            else if (firstContin != null)
            {
                newMember1_Id = firstContin.OperationId;
            }

            var newMember1 = allBeams.Find(b => b.OperationId == newMember1_Id);
            var memPlates = LibCmdTools.GetPlatesOfBeam(newMember1);

            // A strip plate is preferred, otherwise the beam's first plate. Its index in the
            // beam's plate list forms the composite ID together with the beam ID.
            var memPlate = memPlates?.FirstOrDefault(plt => plt.PartType == ConnectionPartType.PT_Strip) ?? memPlates?.FirstOrDefault();

            var wrPltIndx = memPlates.IndexOf(memPlate);
            if (memPlate != null)
            {
                var memPltProp = new SelectOpCmdWithFilterSwitchProp()
                {
                    ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(newMember1_Id, wrPltIndx),
                    PartType = RequiredPartType.Beam,
                };

                libData.WriteObject((int)myID.MemberPlateEntity, memPltProp);
            }

            // Read only to be overwritten below with the found second member or with 0.
            var member2 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Member2);

            // A second member is searched for only when member 1 is a terminating beam.
            if (firstEnded != null && newMember1_Id == firstEnded.OperationId)
            {
                CrossSectionType tType = newMember1.CrossSection.CrossSectionType;
                System.Windows.Media.Media3D.Vector3D mbr1Dir = newMember1.ReferenceLine[0].GetDirection();
                StraightLine dState1 = newMember1.GetToConnectionDir();
                bool breakCondition = true;

                foreach (var otherBeam in terminatingBeams)
                {
                    if (otherBeam != newMember1)
                    {
                        var pileType = otherBeam.CrossSection.CrossSectionType;
                        var pileDir = otherBeam.ReferenceLine[0].GetDirection();
                        var pileState1 = otherBeam.GetToConnectionDir();

                        // Unit vector between the two beams' connection points, compared below
                        // with member 1's axis.
                        var perpVect = GeomOperation.Subtract(
                                            GeomOperation.ToIndoPoint3D(dState1.Point),
                                            GeomOperation.ToIndoPoint3D(pileState1.Point)).Normalize;

                        // A candidate qualifies with the same cross-section type, a parallel axis
                        // (|dot1| = 1 within 1e-10) and a connection-point offset along member 1's
                        // axis (|dot2| = 1). For example, two equal sections meeting end to end on
                        // one line give 1 and 1 and are chosen. A sideways offset makes dot2 less
                        // than 1, and that beam is skipped. The first match wins.
                        double dot1 = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(mbr1Dir, pileDir));
                        double dot2 = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(GeomOperation.ToMediaVector(perpVect), mbr1Dir));
                        if (tType.Equals(pileType) && dot1.IsEqual(1d, 1e-10) && dot2.IsEqual(1d, 1e-10))
                        {
                            member2.ActualId = otherBeam.OperationId;
                            breakCondition = false;
                            break;
                        }
                    }
                }

                // 0 means no second member. MyValidate then hides Gap and writes 0 into it.
                if (breakCondition)
                {
                    member2.ActualId = 0;
                }
            }
            else
            {
                member2.ActualId = 0;
            }

            // Write
            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp()
            {
                ActualId = member2.ActualId,
            });

            // Each ValueCount pairs a spacing with a count of 1. Metric rows are 0.05 and -0.10 m
            // and columns 0.05 and 0.06 m. Imperial rows are 2 and -4 in and columns 2 and 2 in.
            List<ValueCount> valueCountRows = new List<ValueCount>();
            List<ValueCount> valueCountCol = new List<ValueCount>();

            if (!moveDefaults)
            {
                valueCountRows.Add(ValueCount.Create(0.05, 1));
                valueCountRows.Add(ValueCount.Create(-0.10, 1));
                valueCountCol.Add(ValueCount.Create(0.05, 1));
                valueCountCol.Add(ValueCount.Create(0.06, 1));
            }
            else
            {
                valueCountRows.Add(ValueCount.Create(2.0 * SizeConversions.InchToMeter, 1));
                valueCountRows.Add(ValueCount.Create(-4.0 * SizeConversions.InchToMeter, 1));
                valueCountCol.Add(ValueCount.Create(2.0 * SizeConversions.InchToMeter, 1));
                valueCountCol.Add(ValueCount.Create(2.0 * SizeConversions.InchToMeter, 1));
            }

            // The grid is set on SpliceData and stored through the metric group only. The US group
            // keeps the defaults given in CreateMyDefine.
            data.Fastening.Rows = NumberGroups.Create(valueCountRows);
            data.Fastening.Cols = NumberGroups.Create(valueCountCol);
            boltsData3.FromCM(libData, data.Fastening, context);

            // Same height default as in CreateMyDefine: 0.2 m or 8 in.
            double shift = moveDefaults ? 8.0 * SizeConversions.InchToMeter : 0.2;

            libData.WriteDouble((int)myID.Height, shift);

            // False keeps the model's plates and welds untouched, so only the fixed weld,
            // thickness and material defaults are written.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <inheritdoc />
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // controlWeldSize holds the ConnectionType and golf holds SymmetricalConnectors. Both
            // locals are updated when values are forced below, so later branches see the forced
            // value.
            var controlWeldSize = data.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            var connectionType = data.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate);
            var golf = data.ReadBool((int)myID.SymmetricalConnectors);
            // noGapNeeded hides both bolt groups at the end. It is set for welded connections and
            // for symmetric bolts on a bolted existing splice. plateWithoutThknss hides
            // SymmetricalConnectors unless that bolted-existing-splice case is found.
            bool noGapNeeded = false;
            bool plateWithoutThknss = true;
            var methodType = data.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo);

            // A welded connection to an existing splice hides the position method.
            if ((connectionType == ConnectedToType.PlacedOnExistingSplice) && (controlWeldSize == ConnectionType.Welded))
            {
                ret.UnVisibility[(int)myID.PostionRelatedTo] = true;
            }

            // With the centre-line method the metric group is hidden. On a member, Offset1 and
            // Offset2 are hidden, and B1 and B2 are also hidden when bolted.
            if (methodType == PositionRelatedTo.CentreLine_TopOfFlange)
            {
                boltsData3.HideAll(ret.UnVisibility);
                if (connectionType == ConnectedToType.PlacedOnMember)
                {
                    if (controlWeldSize == ConnectionType.Bolted)
                    {
                        ret.UnVisibility[(int)myID.B1] = true;
                        ret.UnVisibility[(int)myID.B2] = true;
                    }

                    ret.UnVisibility[(int)myID.Offset1] = true;
                    ret.UnVisibility[(int)myID.Offset2] = true;
                }

                // An existing splice hides the top-of-steel offset and the height. A bolted
                // connection on a member hides only the height.
                if (connectionType == ConnectedToType.PlacedOnExistingSplice)
                {
                    ret.UnVisibility.Add((int)myID.TopOfSteelOffset, true);
                    ret.UnVisibility.Add((int)myID.Height, true);
                }
                else if (controlWeldSize == ConnectionType.Bolted)
                {
                    ret.UnVisibility.Add((int)myID.Height, true);
                }
            }
            else
            {
                // The top-of-flange method hides the US group and both centre-line dimensions.
                boltsData3US.HideAll(ret.UnVisibility);
                ret.UnVisibility.Add((int)myID.TopOfSteelOffset, true);
                ret.UnVisibility.Add((int)myID.Height, true);
            }

            // Version is flagged with true, the same value given to hidden entries elsewhere.
            LibCmdTools.SetVisibilityFor((int)myID.Version, true, ret.UnVisibility);

            var memberPlateEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);
            var selfId = GetOperationID(data);

            // Limits the member-and-plate selection through SetFilterForBeamAndPlateOfBeam using
            // this operation's ID.
            LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, selfId, ret, memberPlateEntity, (int)myID.MemberPlateEntity, true, true, false, false, null);

            LibCmdTools.ExtractBeamAndPlateOfBeamID(memberPlateEntity.ActualId, out int beamId, out int pltIndexOfBeam);
            // wrPlt is null when the selected beam no longer exists. The existing-splice plate
            // filter below is then skipped.
            IPlate wrPlt = context.ConnectionModel.BeamByOperationId(beamId)?.GetIndexPlate(pltIndexOfBeam);

            var member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);
            // The Member2 filter receives member 1's beam ID as its extra selection.
            LibCmdTools.SetFilterForBeam(data, context, selfId, ret, member2, (int)myID.Member2, true, new SelectOpCmdProp() { ActualId = beamId });

            // Always hidden, because MemberPlateEntity has replaced these two selections.
            ret.UnVisibility[(int)myID.Member] = true;
            ret.UnVisibility[(int)myID.ConnectedPlate] = true;

            // With a second member, the connection is forced onto the member, and the stored value
            // is rewritten if it differed.
            if (member2.ActualId != 0)
            {
                ret.UnVisibility[(int)myID.IsNewSplicePlate] = default;

                if (connectionType != ConnectedToType.PlacedOnMember)
                {
                    var connectedTo = ConnectedToType.PlacedOnMember;
                    data.WriteEnum((int)myID.IsNewSplicePlate, connectedTo);
                    connectionType = connectedTo;
                }
            }
            else
            {
                // Without a second member there is nothing to gap against, so Gap is hidden and
                // stored as 0.
                ret.UnVisibility[(int)myID.IsNewSplicePlate] = false;
                ret.UnVisibility[(int)myID.Gap] = true;
                data.WriteDouble((int)myID.Gap, 0.0);
            }

            // A second member, or a backing plate on the member, forces a bolted connection.
            if (member2.ActualId != 0 || (connectionType == ConnectedToType.PlacedOnMember && data.ReadBool((int)myID.IsBackingPlate) == true))
            {
                ret.UnVisibility[(int)myID.ConnectionType] = default;

                if (controlWeldSize != ConnectionType.Bolted)
                {
                    var conType = ConnectionType.Bolted;
                    data.WriteEnum((int)myID.ConnectionType, conType);
                    controlWeldSize = conType;
                }
            }
            else
            {
                ret.UnVisibility[(int)myID.ConnectionType] = false;
            }

            // A new plate on the member hides the existing-splice selector and lets the plate
            // sub-library validate. Backing plate offset and thickness show only when a backing
            // plate is chosen.
            if (connectionType == ConnectedToType.PlacedOnMember)
            {
                var doWithData = false;

                ret.UnVisibility.Add((int)myID.ExistingSplicePlate, true);
                basicPlateData.MyValidate(initialize, data, context, ret, ref doWithData);

                if (!data.ReadBool((int)myID.IsBackingPlate))
                {
                    ret.UnVisibility[(int)myID.BackingPlateOffset] = true;
                    ret.UnVisibility[(int)myID.BackingPlateThickness] = true;
                }
            }

            // Connected to Existing Splice
            else
            {
                // An existing splice hides every property of a new plate, including all of the
                // plate sub-library's IDs (offset 0).
                ret.UnVisibility[(int)myID.IsBackingPlate] = true;
                ret.UnVisibility[(int)myID.BackingPlateOffset] = true;
                ret.UnVisibility[(int)myID.BackingPlateThickness] = true;
                ret.UnVisibility.Add((int)myID.NewSplicePosition, true);
                LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(true, ret.UnVisibility, 0);
                ret.UnVisibility.Add((int)myID.B1, true);
                ret.UnVisibility.Add((int)myID.B2, true);
                ret.UnVisibility.Add((int)myID.Offset1, true);
                ret.UnVisibility.Add((int)myID.Offset2, true);

                if (wrPlt != null)
                {
                    // Only plates of earlier operations are offered, meaning operation IDs below
                    // this one. With selfId 0, all plates are offered.
                    int maxPlateOperationId = selfId == 0 ? int.MaxValue : selfId;
                    var parallelPlates = context.ConnectionModel.Parts.Values.OfType<IPlate>().Where(p => p.OperationId < maxPlateOperationId);

                    // Candidates are passed with wrPlt's normalized local Z axis and a 1e-06
                    // tolerance. When the helper returns false, no plate filter is set.
                    var result = ConnectionModelTools.GetPerpendicularPlatesToVector(parallelPlates, wrPlt.LCS.AxisZ.Normalize.ToMediaVector(), out var outPlates, 1e-06);

                    if (result)
                    {
                        var memberPlate = data.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate);
                        // Returns the ID of the plate that stays selected after filtering, which
                        // is then looked up as a part.
                        int plateOperIdSelectedID = LibCmdTools.SetFilterForPlate(data, context, maxPlateOperationId, ret, memberPlate, (int)myID.ExistingSplicePlate, outPlates, false);
                        var child = context.ConnectionModel.PartByOperationId(plateOperIdSelectedID) as IPlate;

                        // The chosen plate must be a splice stiffener whose own parameters are
                        // bolted, and this connection must be bolted too. Only then is the
                        // thickness-related option shown, and with golf set the bolt groups are
                        // hidden.
                        if (child?.PartType == ConnectionPartType.PT_O_Stiffener && (child.Parameters as ISpliceParam).ConnectionType == ConnectionType.Bolted && controlWeldSize == ConnectionType.Bolted)
                        {
                            plateWithoutThknss = false;
                            if (golf)
                            {
                                noGapNeeded = true;
                            }
                        }
                    }
                }
            }

            // Welded connections never show bolts. The weld sub-library and the transversal weld
            // are flagged with false here and with true for bolted connections.
            if (controlWeldSize == ConnectionType.Welded)
            {
                noGapNeeded = true;
                weldData.SetVisibility(false, data, ret.UnVisibility);

                LibCmdTools.SetVisibilityFor((int)myID.TransversalWeld, false, ret.UnVisibility);
            }
            else
            {
                weldData.SetVisibility(true, data, ret.UnVisibility);
                LibCmdTools.SetVisibilityFor((int)myID.TransversalWeld, true, ret.UnVisibility);
                bool doWithData = false;
                // Called before validating the active bolt group and given both group offsets, 0
                // and ShiftId.
                data.SwitchBoltProperties(methodType, 0, ShiftId);

                if (methodType == PositionRelatedTo.CentreLine_TopOfFlange)
                {
                    // Only the bolt group that matches the position method is validated. The final
                    // flag is false for the US group and true for the metric group.
                    boltsData3US.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes._NumberAndSpacing, ref doWithData, false);
                }
                else
                {
                    boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes._NumberAndSpacing, ref doWithData, true);
                }
            }

            // Hide bolts which might have been unhidden due to validation.
            boltsData.HideAll(ret.UnVisibility);
            // Hides both groups again when the gap rule applies, since their validation may have
            // made them visible.
            if (noGapNeeded)
            {
                boltsData3.HideAll(ret.UnVisibility);
                boltsData3US.HideAll(ret.UnVisibility);
            }

            // Stays true unless the bolted existing-splice case was found.
            if (plateWithoutThknss)
            {
                ret.UnVisibility.Add((int)myID.SymmetricalConnectors, true);
            }

            // For bolted connections, a non-empty message about negative bolt positions fails
            // validation and stops here.
            if (controlWeldSize == ConnectionType.Bolted)
            {
                string isNegative = boltsData3.ValidateNonNegativePositions(data, false, true);
                if (!string.IsNullOrEmpty(isNegative))
                {
                    ret.Result = false;
                    ret.Message = isNegative;
                    return false;
                }
            }

            // The backing plate thickness is checked even when its property is hidden. A failure
            // sets the message and returns false.
            string r = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness, myUnitsProvider);
            if (!string.IsNullOrEmpty(r))
            {
                ret.Message = r;
                return false;
            }

            // On success the possibly modified data is returned through ResData.
            ret.ResData = data;
            return true;
        }

        /// <inheritdoc />
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            // The weld sub-library migrates its own data before the splice-specific steps.
            weldData.VersionUpdate(libData, globalVersion);

            // single default weld for beam and plate
            if (globalVersion < 3)
            {
                // Before version 3, the transversal weld copies type and size from the
                // longitudinal weld. It is created when absent.
                var cmd2weld = libData.ReadObject<WeldDataCmdProp>(LongitudinalWeldId);
                var weld = libData.ReadObject<WeldDataCmdProp>((int)myID.TransversalWeld);
                if (weld == null)
                {
                    weld = new WeldDataCmdProp();
                }

                weld.WeldType = cmd2weld.WeldType;
                weld.Size = cmd2weld.Size;
                libData.WriteObject((int)myID.TransversalWeld, weld);

                // A former WeldedAndBolted connection becomes Welded with both weld types
                // NotSpecified. cmd1weld and cmd2weld2 refer to the same objects read above, so
                // the single assignment clears both.
                if (libData.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.WeldedAndBolted)
                {
                    var cmd1weld = cmd2weld;
                    var cmd2weld2 = weld;
                    var empty = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    cmd2weld2.WeldType = cmd1weld.WeldType = empty;
                    libData.WriteObject(LongitudinalWeldId, cmd1weld);
                    libData.WriteObject((int)myID.TransversalWeld, cmd2weld2);

                    libData.WriteEnum((int)myID.ConnectionType, ConnectionType.Welded);
                }
            }

            if (globalVersion < 14)
            {
                // Data older than version 14 is converted to the fastener format.
                ConnectorsSubLibCmd2.ConvertToFasteners(libData, libData, PlateSizeMethodTypes._Size, Fastener.SimpleBolt, false);
            }

            // Runs only for versions 14, 15 and 16.
            if (globalVersion < 17 && globalVersion > 13)
            {
                UpdateToV17(libData);
            }
        }

        /// <inheritdoc />
        public override void FromCM(LibItemData libData, SpliceData cmdData, IConnectionEditorContext context)
        {
            // Beam paths are turned into operation IDs by ParseBeamPath. Member2 is written both
            // here and again after Member.
            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp()
            {
                ActualId = ParseBeamPath(cmdData.Member2Path, context),
            });

            ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedPlatePath, out int beamIdOfPlate, out int plateIdOfBeam);

            // A path that names no beam gives -1 too.
            var plateBeam = context.ConnectionModel.BeamByOperationId(beamIdOfPlate);
            // With no matching beam, the plate list stays null and the plate index becomes -1.
            var beamPlates = plateBeam != null ? LibCmdTools.GetPlatesOfBeam(plateBeam) : null;

            var memPlate = plateBeam?.GetPlate(plateIdOfBeam);

            // IndexOf also gives -1 when the plate is not in the beam's list. The composite ID
            // then carries -1 as the plate index.
            var wrPltIndx = beamPlates != null ? beamPlates.IndexOf(memPlate) : -1;

            var memberPlateEntityProp = new SelectOpCmdWithFilterSwitchProp()
            {
                ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamIdOfPlate, wrPltIndx),
                PartType = RequiredPartType.Beam,
            };
            libData.WriteObject((int)myID.MemberPlateEntity, memberPlateEntityProp);

            libData.WriteObject((int)myID.Member, new SelectOpCmdProp()
            {
                ActualId = ParseBeamPath(cmdData.MemberPath, context),
            });

            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp()
            {
                ActualId = ParseBeamPath(cmdData.Member2Path, context),
            });

            // A member path without a beam ID of 1 or more stops here. The plate, weld and bolt
            // properties keep their previous values.
            if (ConnectionTemplatesTools.ParseBeamOperationId(cmdData.MemberPath) < 1)
            {
                return;
            }

            // ConnectedPlate stores the index in the beam's plate list, not the plate's own ID.
            libData.WriteObject((int)myID.ConnectedPlate, new SelectOpCmdProp()
            {
                ActualId = wrPltIndx,
            });

            basicPlateData.FromCM(libData, cmdData, context);

            libData.WriteEnum((int)myID.IsNewSplicePlate, cmdData.ConnectedTo);
            libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);

            // Only the on-member case writes sizes, offsets and backing plate data. The
            // existing-splice case writes only the selected plate, and any other value throws.
            switch (cmdData.ConnectedTo)
            {
                case ConnectedToType.PlacedOnMember:
                    {
                        libData.WriteDouble((int)myID.B1, cmdData.B1);
                        libData.WriteDouble((int)myID.B2, cmdData.B2);
                        libData.WriteDouble((int)myID.Offset1, cmdData.Offset1);
                        libData.WriteDouble((int)myID.Offset2, cmdData.Offset2);

                        libData.WriteEnum((int)myID.NewSplicePosition, cmdData.NewSplicePosition);
                        libData.WriteBool((int)myID.IsBackingPlate, cmdData.IsBackingPlate);

                        // Thickness in metres becomes millimetre text with two decimals, for
                        // example 0.012 becomes "12.00".
                        libData.WriteObject((int)myID.BackingPlateThickness, SimpleCssFactory.Plate_T((cmdData.BackingPlateThickness * 1e+3).ToString("F2")));

                        libData.WriteDouble((int)myID.BackingPlateOffset, cmdData.BackingPlateOffset);

                        break;
                    }

                case ConnectedToType.PlacedOnExistingSplice:
                    {
                        ConnectionTemplatesTools.ParsePartOperationId(cmdData.ExistingSplicePath, out uint plateBeamId, out uint plateId);
                        var other = context.ConnectionModel.PartByOperationId(plateBeamId, plateId);

                        // The beam and plate parts of the path are combined into one identifier
                        // for the selection.
                        libData.WriteObject((int)myID.ExistingSplicePlate, new SelectOpCmdProp()
                        {
                            ActualId = (int)ConnectionModelTools.GetIdentifier(plateBeamId, plateId),
                        });
                    }

                    break;
                default:
                    throw new NotSupportedException();
            }

            weldData.FromCM(libData, cmdData.Weld, context);

            // Weld transversal
            if (cmdData.TransversalWeld != null)
            {
                // The transversal weld material is looked up by name in the workspace. Without a
                // transversal weld the stored one is kept.
                MaterialMprlData transMtrl = ParseMaterial(cmdData.TransversalWeld.WeldMaterialName, context.DataWs);
                WeldDataCmdProp weld = new WeldDataCmdProp()
                {
                    WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.TransversalWeld.WeldType,
                    Size = cmdData.TransversalWeld.Size,
                    Material = transMtrl,
                };
                libData.WriteObject((int)myID.TransversalWeld, weld);
            }

            libData.WriteBool((int)myID.SymmetricalConnectors, cmdData.IsSymmetrical);

            boltsData.FromCM(libData, cmdData.Anchoring, context);

            // Fastening goes to the bolt group that matches the command's position method.
            if (cmdData.PositionRelatedTo == PositionRelatedTo.CentreLine_TopOfFlange)
            {
                boltsData3US.FromCM(libData, cmdData.Fastening, context);
            }
            else
            {
                boltsData3.FromCM(libData, cmdData.Fastening, context);
            }

            libData.WriteDouble((int)myID.TopOfSteelOffset, cmdData.TopOfSteelOffset);
            libData.WriteDouble((int)myID.Height, cmdData.Height);
            libData.WriteDouble((int)myID.Gap, cmdData.Gap);
        }

        /// <inheritdoc />
        public override void ToCM(SpliceData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            var self = GetOperationID(libData);

            var memberPlateEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);
            // Splits the composite selection into the beam ID and the plate's index in that beam's
            // list.
            LibCmdTools.ExtractBeamAndPlateOfBeamID(memberPlateEntity.ActualId, out int beamId, out int pltIndexOfBeam);
            var wrPltId = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedPlate).ActualId;

            // Gets the beam path from GetBeamPathOrNull for member 1's beam ID and for Member2's
            // ID.
            cmdData.MemberPath = LibCmdTools.GetBeamPathOrNull(beamId, context);
            cmdData.Member2Path = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);

            var wrBeam = context.ConnectionModel.BeamByOperationId(beamId);
            cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate);
            cmdData.IsSymmetrical = libData.ReadBool((int)myID.SymmetricalConnectors);

            // With no beam, both plate paths keep their previous values. With an index out of
            // range, -1 (no plate) included, both are cleared to empty.
            if (wrBeam != null)
            {
                // wrPltIndx is the beam's plate list, and pltIndexOfBeam indexes into it.
                var wrPltIndx = LibCmdTools.GetPlatesOfBeam(wrBeam);
                if (pltIndexOfBeam >= 0 && wrPltIndx.Count > pltIndexOfBeam)
                {
                    var wrPlt = wrPltIndx[pltIndexOfBeam];
                    // The path is built from the beam ID and the plate's own Id, not from its
                    // index.
                    cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(beamId, wrPlt.Id, context);

                    // The existing-splice path is written only when the member plate resolves.
                    if (cmdData.ConnectedTo == ConnectedToType.PlacedOnExistingSplice)
                    {
                        var spliceId = libData.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate).ActualId;

                        cmdData.ExistingSplicePath = LibCmdTools.GetPlatePath(spliceId, context);
                    }
                }
                else
                {
                    cmdData.ConnectedPlatePath = string.Empty;
                    cmdData.ExistingSplicePath = string.Empty;
                }
            }

            // For an existing splice, the plate size and backing plate fields keep whatever values
            // cmdData already had.
            if (cmdData.ConnectedTo == ConnectedToType.PlacedOnMember)
            {
                basicPlateData.ToCM(cmdData, libData, context);

                cmdData.B1 = libData.ReadDouble((int)myID.B1);
                cmdData.B2 = libData.ReadDouble((int)myID.B2);
                cmdData.Offset1 = libData.ReadDouble((int)myID.Offset1);
                cmdData.Offset2 = libData.ReadDouble((int)myID.Offset2);
                cmdData.NewSplicePosition = libData.ReadEnum<PlateSideCode>((int)myID.NewSplicePosition);

                cmdData.IsBackingPlate = libData.ReadBool((int)myID.IsBackingPlate);

                cmdData.BackingPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness;

                cmdData.BackingPlateOffset = libData.ReadDouble((int)myID.BackingPlateOffset);
            }

            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            weldData.ToCM(cmdData.Weld, libData, context);

            // The transversal weld is converted with the workspace design code, so a workspace
            // must be present.
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.TransversalWeld), cmdData.TransversalWeld, context.DataWs.HeaderData.DesignCode);
            boltsData.ToCM(cmdData.Anchoring, libData, context);

            {
                var groupType = libData.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo);
                cmdData.PositionRelatedTo = groupType;
                // Fastening is read from the group of the stored position method. Any other method
                // value throws.
                switch (groupType)
                {
                    case PositionRelatedTo.TopOfFlange:
                        boltsData3.ToCM(cmdData.Fastening, libData, context);
                        break;
                    case PositionRelatedTo.CentreLine_TopOfFlange:
                        boltsData3US.ToCM(cmdData.Fastening, libData, context);
                        break;
                    default: throw new NotSupportedException();
                }
            }

            cmdData.TopOfSteelOffset = libData.ReadDouble((int)myID.TopOfSteelOffset);
            cmdData.Height = libData.ReadDouble((int)myID.Height);
            cmdData.Gap = libData.ReadDouble((int)myID.Gap);
        }

        /// <summary>
        /// Adds two mappings: splice stiffener parts to PlateThicknessId and backing parts to
        /// BackingPlateThickness. Both properties are PlateMprlData.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            var propMap = base.GetPropertyMap();
            propMap.Add(new PropertyMapItem() { PropertyID = PlateThicknessId, PartType = ConnectionPartType.PT_O_Stiffener, PropertyType = typeof(PlateMprlData) });
            propMap.Add(new PropertyMapItem() { PropertyID = (int)myID.BackingPlateThickness, PartType = ConnectionPartType.PT_Backing, PropertyType = typeof(PlateMprlData) });
            return propMap;
        }

        /// <summary>
        /// Combines the separate Member beam ID and ConnectedPlate index into the composite
        /// MemberPlateEntity selection used by later versions.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            var beam = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
            var plate = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedPlate);

            int composite = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.ActualId, plate.ActualId);
            SelectOpCmdWithFilterSwitchProp plateEntityProp = new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = RequiredPartType.Beam,
                ActualId = composite,
            };
            libData.WriteObject((int)myID.MemberPlateEntity, plateEntityProp);
        }

        /// <summary>
        /// Returns one record, taken from the bolt group that matches the stored position method.
        /// </summary>
        public override List<DataRec> AnchoringEditorData(LibItemData libData)
        {
            var res = new List<DataRec>();
            var groupType = libData.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo);
            if (groupType == PositionRelatedTo.CentreLine_TopOfFlange)
            {
                res.Add(boltsData3US.AnchoringEditorData(libData));
            }
            else
            {
                res.Add(boltsData3.AnchoringEditorData(libData));
            }

            return res;
        }
    }
}

/*
 * Defines, defaults, validates and converts the parameter set of a general plate operation, kept
 * in a LibItemData keyed by the myID integers. CreateMyDefine declares every property with its
 * type, unit and default, and lets the shared plate and weld sub-libraries add theirs to the same
 * definition. InitializeOperation writes sizes that depend on the unit system, then calls
 * CleanUpDefaultValues to take material and weld settings from a plate in the connection model.
 * MyValidate hides properties according to the shape, the RelatedTo mode and the part type, and
 * rejects bad LCS text or a zero thickness. FromCM and ToCM copy the same properties between the
 * lib data and a GeneralPlateData, branching on shape and RelatedTo in the same way, while
 * VersionUpdate adjusts data saved under older global versions.
 */
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.WsLibCssService;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;
using ConModeler.Properties;
using ConModeler.ConnectionPlugIn.View;
using GALVENO.StructModel.Libraries.Material;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The GuidAttribute gives this class a fixed type GUID instead of one derived by the runtime.
    /// </summary>
    [Guid("a7418c52-367a-4a88-91f6-d163335400aa")]
    public class GeneralPlateLibCmd : LibCommandItem<GeneralPlateData>
    {

        #region -------- Constructors ---------------
        /// <summary>
        /// Passes null as the second base argument; if myUnitsProvider is still null afterwards, a
        /// default UnitsProvider is created, so CreateMyDefine hands a non-null provider to the
        /// plate sub-library.
        /// </summary>
        public GeneralPlateLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new UnitsProvider();
            }
        }
        #endregion

        #region -------- Properties -----------------

        /// <summary>
        /// Integer keys of every property in the definition and in the lib data. Values are
        /// implicit and consecutive (MainGroup = 0, LocJointX = 9, LocJointRz = 14, LocMember = 15,
        /// LocIsWelded = 25, LocPlateEdgeInx = 28). The static id ranges below are cut by position,
        /// so inserting a member in the middle shifts both the stored keys and those ranges.
        /// Appending at the end keeps both intact.
        /// </summary>
        public enum myID
        {
            MainGroup,
            Shape,
            ShapeRectB1,
            ShapeRectB2,
            ShapeRectH1,
            ShapeRectH2,
            ShapeCircR,
            LocationGroup,
            LocRelatedTo,
            LocJointX,
            LocJointY,
            LocJointZ,
            LocJointRx,
            LocJointRy,
            LocJointRz,
            LocMember,
            LocMemberType,
            LocMemberLocation,
            LocPlateType,
            LocPlateLocation,
            LocPlateYposition,
            LocPlate,
            LocXposition,
            LocPitch,
            LocRotation,
            LocIsWelded,
            PolygonData,
            CoordSysData,
            LocPlateEdgeInx,
            Version,
            OriginalModelId,
            LocMemberBotSidesLocation,
            LocRelatedToLcs,
        }

        /// <summary>
        /// Both sub-libraries are static, so every instance of this command shares them; each call
        /// below delegates to them with the lib data it was given.
        /// </summary>
        private static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.01);
        private static WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// Takes ids by position from Enum.GetValues, which returns them sorted by value: Skip(9),
        /// then Take(14 - 9 + 1 = 6), gives X, Y, Z, Rx, Ry and Rz. MyValidate hides this set in
        /// the beam, plate and LCS modes.
        /// </summary>
        private static readonly myID[] locJointEnums = Enum.GetValues(typeof(myID))
                    .Cast<myID>()
                    .Skip((int)myID.LocJointX)
                    .Take((int)myID.LocJointRz - (int)myID.LocJointX + 1)
                    .ToArray();
        /// <summary>
        /// Skip(15) and Take(25 - 15 + 1 = 11) give LocMember through LocIsWelded: member, types,
        /// locations, Y position, plate, X position, pitch, rotation and the welded flag.
        /// LocPlateEdgeInx is appended because it lies outside that range. MyValidate hides this
        /// set in the joint and LCS modes.
        /// </summary>
        private static readonly myID[] locNoJointEnums
           = Enum.GetValues(typeof(myID))
                       .Cast<myID>()
                       .Skip((int)myID.LocMember)
                       .Take((int)myID.LocIsWelded - (int)myID.LocMember + 1)
                       .Concat(new myID[] { myID.LocPlateEdgeInx })
                       .ToArray();
        /// <summary>
        /// Only a plain space separates the twelve LCS numbers; RemoveEmptyEntries makes repeated
        /// spaces harmless, but tabs or commas are not treated as separators.
        /// </summary>
        private static readonly char[] LcsDataSeparators = new char[] { ' ' };
        #endregion

        #region -------- ICommandItem impl-----------------

        /// <summary>
        /// Registers the main group, the plate sub-library's entries, the shape sizes, polygon and
        /// LCS data, the location properties of all RelatedTo modes at once, the weld sub-library's
        /// entries and the bookkeeping fields. Which of them the user sees is decided later by
        /// MyValidate, not here.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // The rounding preference is passed, together with the nominal sizes 0.2, 0.12 and
            // 0.1, to GetClosestDefaultSize for the B2, H1 and radius defaults.
            PreferredRounding rnd = myContextProvider.ActualContext.Rounding;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_GeneralPlateHeader, string.Empty);
            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

            //shape
            def.AddEnum((int)myID.Shape, Resources.GenPlate_Shape, Resources.GenPlate_ShapeTT,
                PlateShapeCode.Rectangle, LibCmdDefines.ShapeCodeRectCircPolygonDefine);

            //rectangle
            def.AddDouble((int)myID.ShapeRectB1, Resources.GenPlate_ShapeRectB1, Resources.GenPlate_ShapeRectB1TT, 0, TypeUnit.Length);
            // Only B2 and H1 get non-zero rectangle defaults here; B1 and H2 start at 0, but
            // InitializeOperation later overwrites all four with values that depend on the unit
            // system.
            def.AddDouble((int)myID.ShapeRectB2, Resources.GenPlate_ShapeRectB2, Resources.GenPlate_ShapeRectB2TT, DefaultSizeHelper.GetClosestDefaultSize(0.2, rnd), TypeUnit.Length);
            def.AddDouble((int)myID.ShapeRectH1, Resources.GenPlate_ShapeRectH1, Resources.GenPlate_ShapeRectH1TT, DefaultSizeHelper.GetClosestDefaultSize(0.12, rnd), TypeUnit.Length);
            def.AddDouble((int)myID.ShapeRectH2, Resources.GenPlate_ShapeRectH2, Resources.GenPlate_ShapeRectH2TT, 0, TypeUnit.Length);

            //circle
            def.AddDouble((int)myID.ShapeCircR, Resources.GenPlate_ShapeCircR, Resources.GenPlate_ShapeCircRTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, rnd), TypeUnit.Length);

            //polygon
            RegionDataCmdProp defPoly = new RegionDataCmdProp();
            // Default polygon as move/line/close path text: a closed square from -0.1 to 0.1 on
            // both axes, that is 0.2 by 0.2 centred on the origin. ToCM turns this text back into
            // a region.
            defPoly.Shape = "M -0.1 -0.1 L 0.1 -0.1 L 0.1 0.1 L -0.1 0.1 Z";
            def.AddObject((int)myID.PolygonData, Resources.PolygonCaption, Resources.PolygonCaption, defPoly, true, TypeUnit.None, null);
            //lcs
            def.AddString((int)myID.CoordSysData, Resources.CoordSystem, Resources.CoordSystem, string.Empty, TypeUnit.Dimensionless, "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter", null);

            //location group
            def.AddEnum((int)myID.LocRelatedTo, Resources.GenPlate_RelatedTo, Resources.GenPlate_RelatedToTT, PlateRelatedTo.JointConnection,
                LibCmdDefines.JointMemberPlateDefine);

            //location of other plate
            def.AddString((int)myID.LocRelatedToLcs, Resources.GenPlate_RelatedTo, Resources.GenPlate_RelatedToTT, Resources.CoordSystem, TypeUnit.None, null, null);

            //location joint
            def.AddDouble((int)myID.LocJointX, "X", string.Format(Resources.GenPlate_LocJointXTT, "X"), 0, TypeUnit.Length);
            // All axis tooltips use one format resource with the axis letter filled in;
            // translations are lengths, the rotations below are angles, and every one defaults to
            // 0.
            def.AddDouble((int)myID.LocJointY, "Y", string.Format(Resources.GenPlate_LocJointXTT, "Y"), 0, TypeUnit.Length);
            def.AddDouble((int)myID.LocJointZ, "Z", string.Format(Resources.GenPlate_LocJointXTT, "Z"), 0, TypeUnit.Length);

            // Rotation tooltips also share one format, filled with the axis the rotation turns
            // about.
            def.AddDouble((int)myID.LocJointRx, "Rx", string.Format(Resources.GenPlate_LocJointRxTT, "X"), 0, TypeUnit.Angle);
            def.AddDouble((int)myID.LocJointRy, "Ry", string.Format(Resources.GenPlate_LocJointRxTT, "Y"), 0, TypeUnit.Angle);
            def.AddDouble((int)myID.LocJointRz, "Rz", string.Format(Resources.GenPlate_LocJointRxTT, "Z"), 0, TypeUnit.Angle);

            //location of member
            def.AddObject((int)myID.LocMember, Resources.Member, Resources.GenPlate_LocMemberTT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            // LocPlate serves two modes. In BeamLocation it holds a 1-based index into the
            // selected beam's plates, and in PlateLocation an identifier of a model plate, as
            // CleanUpDefaultValues, FromCM and ToCM read and write it.
            def.AddObject((int)myID.LocPlate, Resources.PlateCaption, Resources.GenPlate_LocPlateTT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            // Member and plate modes keep separate part-type properties; MyValidate reads
            // LocMemberType in beam mode and LocPlateType in plate mode.
            def.AddEnum((int)myID.LocMemberType, Resources.Type, Resources.GenType_LocMemberTypeTT, ConnectionPartType.Rib, LibCmdDefines.RibWidenerDoublerDefine);
            def.AddEnum((int)myID.LocPlateType, Resources.Type, Resources.GenType_LocPlateTypeTT, ConnectionPartType.Rib, LibCmdDefines.RibWidenerDoublerDefine);
            // Three location enums coexist: FromCM and ToCM use LocMemberLocation for a widener on
            // a beam, LocMemberBotSidesLocation for other part types on a beam, and
            // LocPlateLocation in plate mode.
            def.AddEnum((int)myID.LocMemberLocation, Resources.LocationCaption, Resources.GenPlate_LocMemberLocationTT, PositionCode.Front, LibCmdDefines.FrontRearBothCenterDefine);
            def.AddEnum((int)myID.LocMemberBotSidesLocation, Resources.LocationCaption, Resources.GenPlate_LocMemberLocationTT2, PositionCode.Front, LibCmdDefines.FrontRearBothDefine);
            def.AddEnum((int)myID.LocPlateLocation, Resources.LocationCaption, Resources.GenPlate_LocPlateLocationTT, PositionCode.Front, LibCmdDefines.FrontRearDefine);
            // The edge index is 1-based in the lib data, defaulting to 1; FromCM adds 1 to the
            // model's 0-based PlateEdgeInx and ToCM subtracts it, so model edge 0 is stored as 1.
            def.AddInt((int)myID.LocPlateEdgeInx, Resources.Cmd_Weld_EdgeInx, Resources.GenPlate_PlateEdgeInxTT, 1);

            def.AddDouble((int)myID.LocXposition, Resources.Cmd_PositionX, Resources.GenPlate_LocXpositionTT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.LocPlateYposition, Resources.Cmd_PositionY, Resources.GenPlate_LocYpositionTT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.LocRotation, Resources.GenPlate_LocRotation, Resources.GenPlate_LocRotationTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.LocPitch, Resources.GenPlate_LocPitch, Resources.GenPlate_LocPitchTT, 0, TypeUnit.Angle);
            // MyValidate always hides this flag; it is still copied by FromCM and ToCM and read by
            // VersionUpdate for older data.
            def.AddBool((int)myID.LocIsWelded, Resources.ConnectionType_Welded, string.Empty, true);

            // The weld sub-library adds its weld properties, including the WeldingData object that
            // CleanUpDefaultValues and VersionUpdate write; it gets null as its units provider.
            weldData.AddMyDefine(def, myContextProvider.ActualContext, null);

            // Version and OriginalModelId are bookkeeping fields that MyValidate always hides;
            // Version starts at 0 and VersionUpdate sets it to 1.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
            def.AddString((int)myID.OriginalModelId, "OriginalModelId", "OriginalModelId", string.Empty, TypeUnit.None, null, null);
        }

        /// <summary>
        /// Picks a reference plate and writes default material and weld settings from it. The
        /// reference is the model's first plate unless the RelatedTo mode selects one. With cleanup
        /// set, welds already made by this operation decide the weld size and type, and those welds
        /// are resized in the model. For a non-steel material with no connection plate material
        /// available, nothing is written.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // A missing context or DataWs ends the method before anything is read or written.
            ConnectionDataContract contract = context?.DataWs;

            if (contract == null)
            {
                return;
            }

            bool isImperial = pDSettings.PreferredRounding == PreferredRounding.ImperialDecimal;
            int currentOperationId = GetOperationID(libData);

            // Fallback reference: the first plate of the whole model, or null if AllPlates is null
            // or empty.
            IPlate defaultPlate = context.ConnectionModel.AllPlates?.Values.FirstOrDefault();

            IPlate relatedPlate = null;

            PlateRelatedTo relation = libData.ReadEnum<PlateRelatedTo>((int)myID.LocRelatedTo);
            switch (relation)
            {
                // In beam mode LocPlate is a 1-based index into the chosen beam's plates: ActualId
                // 2 gives index 1, the beam's second plate. ActualId 0 gives index -1, and a value
                // past the list is out of range; both keep the model-wide fallback plate.
                case PlateRelatedTo.BeamLocation:
                    // Obtain selected beam.
                    SelectOpCmdProp locMemberData1 = libData.ReadObject<SelectOpCmdProp>((int)myID.LocMember);
                    if (locMemberData1.ActualId > 0)
                    {
                        IConnectedBeam locMember = context.ConnectionModel.BeamByOperationId(locMemberData1.ActualId);
                        if (locMember != null)
                        {
                            List<IPlate> beamPlates = locMember.Plates.Values.ToList();
                            int selectedInx = libData.ReadObject<SelectOpCmdProp>((int)myID.LocPlate).ActualId - 1;
                            if (selectedInx >= 0 && selectedInx < beamPlates.Count)
                            {
                                defaultPlate = beamPlates[selectedInx];
                            }
                        }
                    }

                    break;
                // In plate mode the part is looked up by its operation id; a part that is not an
                // IPlate yields null through the as cast, replacing the fallback plate.
                case PlateRelatedTo.PlateLocation:
                    SelectOpCmdProp locPlateData = libData.ReadObject<SelectOpCmdProp>((int)myID.LocPlate);
                    defaultPlate = context.ConnectionModel.PartByOperationId(locPlateData.ActualId) as IPlate;
                    break;
                default:
                    break;
            }

            // 0.0254 m per inch: the imperial default is 1/4 inch = 0.00635 m, the metric one
            // 0.004 m. The weld type stays double fillet unless existing welds say otherwise.
            double defaultWeldSize = isImperial ? 0.25 * 0.0254 : 0.004;
            WeldDataCmdProp.WeldTypeCode defaultWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

            if (cleanup && defaultPlate.HasValue())
            {
                // The operation's own plate has the same OperationId as this operation and a part
                // type accepted by IsOperationPlateType; it is null when no plate matches.
                relatedPlate = context.ConnectionModel.AllPlates?.Values?
                    .FirstOrDefault(p => p.OperationId == currentOperationId && IsOperationPlateType(p));

                // Item1 of the returned tuple holds the welds found for this operation and that
                // plate.
                IEnumerable<IWeld> existingGpWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, relatedPlate, true).Item1;

                // Existing welds are normalised. One cleanup size is computed from all of them,
                // assigned to every one of those welds in the model, and used as the default size.
                // The first weld's type is copied only if its numeric value is defined in
                // WeldTypeCode; otherwise double fillet stays.
                if (existingGpWelds.Any())
                {
                    (double gpWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, existingGpWelds);

                    existingGpWelds?.ForEach(w => w.Size = gpWeldSize);
                    defaultWeldSize = gpWeldSize;

                    IWeld existingWeld = existingGpWelds?.FirstOrDefault();
                    if (existingWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)existingWeld.WeldType))
                    {
                        defaultWeldType = (WeldDataCmdProp.WeldTypeCode)existingWeld.WeldType;
                    }
                }
                else
                {
                    // Cleaning up with no existing welds clears the weld defaults to size 0 and
                    // NotSpecified.
                    defaultWeldSize = 0;
                    defaultWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
            }

            if (defaultPlate.HasValue())
            {
                // Material follows the operation's own plate when one was found, and otherwise the
                // reference plate.
                IMaterial defaultMaterial = relatedPlate?.Material ?? defaultPlate?.Material;

                // A steel material is written as it is, and the weld defaults are computed against
                // the plate. Any other material is replaced by the first connection plate material
                // in DataWs, and the weld is then computed against that material's name instead of
                // a plate.
                if (defaultMaterial is IMatSteel)
                {
                    libData.WriteMaterial(defaultMaterial);
                    libData.WriteWeld(defaultWeldType, defaultWeldSize, relatedPlate ?? defaultPlate, contract, (int)WeldSubLibCmd.myID.WeldingData);
                }
                else
                {
                    // Which material counts as first depends on the enumeration order of
                    // DataWs.Materials; when none has the ConnectionPlateMaterial type, neither
                    // material nor weld is written.
                    MaterialData defaultSteelMaterial = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.ConnectionPlateMaterial);

                    if (defaultSteelMaterial.HasValue())
                    {
                        libData.WriteMaterial(defaultSteelMaterial.IdMprl.Id);

                        string materialName = defaultSteelMaterial.ReadMprlName();

                        libData.WriteWeld(defaultWeldType, defaultWeldSize, materialName, contract, (int)WeldSubLibCmd.myID.WeldingData);
                    }
                }
            }
        }

        /// <summary>
        /// Writes defaults for a new operation. Plate thickness and shape sizes are always written.
        /// When the model's first beam has plates, that beam becomes LocMember, and material and
        /// weld defaults come from CleanUpDefaultValues without cleanup, so existing welds are
        /// neither read nor resized.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            #region Plate&Profile Thickness
            bool isImperial = pDSettings.PreferredRounding == PreferredRounding.ImperialDecimal;

            // Thickness is 0.5 inch = 0.0127 m for imperial rounding and 0.01 m otherwise.
            libData.WritePlateThickness(isImperial ? 0.5 * 0.0254 : 0.01, -1);
            #endregion

            #region Shape
            // Imperial sizes are whole inches in metres: B1 8 in = 0.2032, B2 4 in = 0.1016, H1 6
            // in = 0.1524, H2 2 in = 0.0508, radius 4 in = 0.1016. The metric values are 0.2, 0.1,
            // 0.15, 0.05 and 0.1.
            libData.WriteDouble((int)myID.ShapeRectB1, isImperial ? 8 * 0.0254 : 0.2);
            libData.WriteDouble((int)myID.ShapeRectB2, isImperial ? 4 * 0.0254 : 0.1);
            libData.WriteDouble((int)myID.ShapeRectH1, isImperial ? 6 * 0.0254 : 0.15);
            libData.WriteDouble((int)myID.ShapeRectH2, isImperial ? 2 * 0.0254 : 0.05);
            libData.WriteDouble((int)myID.ShapeCircR, isImperial ? 4 * 0.0254 : 0.1);
            #endregion

            // Only the first beam is considered. No beam, or a first beam with a plate count of 0,
            // stops here after the shape defaults. A null Plates collection does not stop it,
            // since null == 0 is false.
            IConnectedBeam beam = context.ConnectionModel.Beams?.Values.FirstOrDefault();
            if (beam == null || beam.Plates?.Count == 0)
            {
                return;
            }

            // The member is preselected even while RelatedTo still holds its default, so a later
            // switch to beam mode finds it already set.
            libData.WriteObject((int)myID.LocMember, new SelectOpCmdProp { ActualId = beam.OperationId });
            if (context?.DataWs == null)
            {
                return;
            }

            // With cleanup false, relatedPlate stays null in CleanUpDefaultValues, so material
            // comes from the reference plate and the weld keeps the 1/4 in or 4 mm double fillet
            // default.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Fills ret.UnVisibility for the current data, where a true flag hides a property. It
        /// returns false with ret.Message when the data cannot be used. The steps run in a fixed
        /// order because later steps overwrite earlier flags for the same id: the part-type block
        /// re-shows LocMemberLocation for wideners after the relation block hid it in plate mode.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // These four start hidden in every mode; only the LCS case later overwrites the
            // LocRelatedToLcs entry with null.
            ret.UnVisibility[(int)myID.LocRelatedToLcs] = ret.UnVisibility[(int)myID.LocIsWelded] = ret.UnVisibility[(int)myID.Version] = ret.UnVisibility[(int)myID.OriginalModelId] = true;
            bool newWelded = true;
            string error;

            int actualoperationId = GetOperationID(data);

            // Becomes true only in LCS mode; at the end it decides whether CoordSysData is flagged
            // true or null.
            bool isNativeComponent = false;

            // ---------------------- Plate Shape visibility
            PlateShapeCode plateShape = data.ReadEnum<PlateShapeCode>((int)myID.Shape);

            // Polygon data is hidden for rectangles and circles; SetVisibilityForShape then hides
            // the size fields that the chosen shape does not use.
            if (plateShape != PlateShapeCode.Polygon)
            {
                ret.UnVisibility[(int)myID.PolygonData] = true;
            }

            SetVisibilityForShape(plateShape, ret);

            // ---------------------- Location Parameters visibility, join option

            // related to
            PlateRelatedTo relation = data.ReadEnum<PlateRelatedTo>((int)myID.LocRelatedTo);

            // The relation decides which location block remains. Joint mode hides all member and
            // plate placement, beam and plate modes hide the six joint coordinates, and LCS hides
            // both plus the RelatedTo selector itself.
            switch (relation)
            {
                case PlateRelatedTo.JointConnection:
                    LibCmdTools.SetVisibilityFor(locNoJointEnums, true, ret.UnVisibility);

                    ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = true;
                    break;
                case PlateRelatedTo.BeamLocation:
                    LibCmdTools.SetVisibilityFor(locJointEnums, true, ret.UnVisibility);
                    ret.UnVisibility[(int)myID.LocMemberLocation] = true;
                    ret.UnVisibility[(int)myID.LocPlateType] = true;
                    ret.UnVisibility[(int)myID.LocPlateYposition] = true;

                    // Beam mode sets the selection filter for LocMember and, once an existing beam
                    // is chosen, restricts the LocPlate choices to that beam's plates.
                    SelectOpCmdProp locMemberData1 = data.ReadObject<SelectOpCmdProp>((int)myID.LocMember);
                    LibCmdTools.SetFilterForBeam(data, context, actualoperationId, ret, locMemberData1, (int)myID.LocMember, true);
                    if (locMemberData1.ActualId > 0)
                    {
                        IConnectedBeam locMember = context.ConnectionModel.BeamByOperationId(locMemberData1.ActualId);
                        if (locMember != null)
                        {
                            List<IPlate> beamPlates = locMember.Plates.Values.ToList();
                            SetPlateOfBeamFiltering(data, ret, (int)myID.LocPlate, beamPlates);
                        }

                    }
                    break;
                case PlateRelatedTo.PlateLocation:
                    LibCmdTools.SetVisibilityFor(locJointEnums, true, ret.UnVisibility);
                    ret.UnVisibility[(int)myID.LocMember] = ret.UnVisibility[(int)myID.LocMemberLocation] = ret.UnVisibility[(int)myID.LocMemberType] = true;
                    // Plate mode offers every IPlate part of the model as a LocPlate candidate.
                    IEnumerable<IPlate> allPlates = context.ConnectionModel.Parts.Values.OfType<IPlate>();
                    SelectOpCmdProp locPlateData = data.ReadObject<SelectOpCmdProp>((int)myID.LocPlate);
                    LibCmdTools.SetFilterForPlate(data, context, actualoperationId, ret, locPlateData, (int)myID.LocPlate, allPlates);
                    break;
                case PlateRelatedTo.Lcs:
                    ret.UnVisibility[(int)myID.LocRelatedTo] = true;
                    ret.UnVisibility[(int)myID.LocRelatedToLcs] = null;
                    ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = true;

                    LibCmdTools.SetVisibilityFor(locNoJointEnums, true, ret.UnVisibility);
                    LibCmdTools.SetVisibilityFor(locJointEnums, true, ret.UnVisibility);
                    isNativeComponent = true;

                    // Validate LCS string
                    string cSys = data.ReadString((int)myID.CoordSysData);
                    if (string.IsNullOrEmpty(cSys))
                    {
                        // Empty LCS text is replaced by a twelve-number default and written back
                        // into the data, so validation itself changes the stored value.
                        cSys = "0 0 0 1 0 0 0 1 0 0 0 1";
                        data.WriteString((int)myID.CoordSysData, cSys);
                    }

                    var coordSplits = cSys
                    .Split(LcsDataSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();

                    // Exactly 12 numbers must remain after empty pieces are dropped; "0 0 0  1"
                    // gives four pieces and fails with InvalidLcsData.
                    if (coordSplits.Count != 12)
                    {
                        ret.Result = false;
                        ret.Message = Resources.InvalidLcsData;
                        return ret.Result;
                    }

                    try
                    {
                        foreach (var split in coordSplits)
                        {
                            double ret1 = Convert.ToDouble(split, CultureInfo.InvariantCulture);
                        }
                    }
                    catch
                    {
                        ret.Result = false;
                        ret.Message = Resources.InvalidLcsData;
                        return ret.Result;
                    }
                    break;

                default:
                    break;
            }

            // The edge index starts hidden in every mode; only a widener placed relative to a
            // plate removes this entry below.
            ret.UnVisibility[(int)myID.LocPlateEdgeInx] = true;

            // Beam and plate modes only. The part type, read from LocMemberType or LocPlateType,
            // adjusts the location fields further. The bottom-sides location is hidden first and
            // shown again only for ribs and doublers on a beam.
            if (relation != PlateRelatedTo.JointConnection && relation != PlateRelatedTo.Lcs)
            {
                myID locType = (relation == PlateRelatedTo.BeamLocation ? myID.LocMemberType : myID.LocPlateType);
                ConnectionPartType locPartType = data.ReadEnum<ConnectionPartType>((int)locType);
                ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = true;

                // ---------------------- Plate params visibility
                switch (locPartType)
                {
                    case ConnectionPartType.Rib:
                        if (relation == PlateRelatedTo.BeamLocation)
                        {
                            // A rib on a beam shows only the bottom-sides location, hiding the
                            // member and plate location choices.
                            ret.UnVisibility[(int)myID.LocMemberLocation] = ret.UnVisibility[(int)myID.LocPlateLocation] = true;
                            ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = false;
                        }
                        break;
                    case ConnectionPartType.Doubler:
                        if (relation == PlateRelatedTo.BeamLocation)
                        {
                            ret.UnVisibility[(int)myID.LocMemberLocation] = ret.UnVisibility[(int)myID.LocPlateLocation] = true;
                            ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = false;
                        }
                        // Pitch is hidden for doublers in both beam and plate modes.
                        ret.UnVisibility[(int)myID.LocPitch] = true;
                        break;
                    case ConnectionPartType.Widener:
                        // A widener shows the member location and hides the plate location,
                        // bottom-sides location and rotation. On a beam placed
                        // Both_ConnectedToBoth, the X position is hidden as well.
                        ret.UnVisibility[(int)myID.LocMemberLocation] = false;
                        ret.UnVisibility[(int)myID.LocPlateLocation] = true;
                        ret.UnVisibility[(int)myID.LocMemberBotSidesLocation] = true;
                        ret.UnVisibility[(int)myID.LocRotation] = true;
                        if (relation == PlateRelatedTo.BeamLocation)
                        {
                            PositionCode locPosition = data.ReadEnum<PositionCode>((int)myID.LocMemberLocation);
                            if (locPosition == PositionCode.Both_ConnectedToBoth)
                            {
                                ret.UnVisibility[(int)myID.LocXposition] = true;
                            }
                        }
                        else if (relation == PlateRelatedTo.PlateLocation)
                        {
                            // For a widener on a plate, the edge index entry is removed from the
                            // dictionary rather than set, LocMemberLocation is shown again
                            // although the relation block hid it, and the Y position is hidden.
                            ret.UnVisibility.Remove((int)myID.LocPlateEdgeInx);
                            ret.UnVisibility[(int)myID.LocPlateLocation] = true;
                            ret.UnVisibility[(int)myID.LocMemberLocation] = false;
                            ret.UnVisibility[(int)myID.LocPlateYposition] = true;
                        }

                        break;
                    default:
                        break;
                }
            }

            // Weld properties are validated only in beam and plate modes; in joint and LCS modes
            // the weld sub-library's ids are flagged hidden instead.
            if (relation != PlateRelatedTo.Lcs && relation != PlateRelatedTo.JointConnection)
            {
                weldData.MyValidate(initialize, data, context, ret, ref newWelded);
            }
            else
            {
                LibCmdTools.SetVisibilityForAll<WeldSubLibCmd.myID>(true, ret.UnVisibility, WeldSubLibCmd.myID.EdgeWeldData);
            }

            // Whatever the weld validation left in newWelded is dropped; the plate sub-library
            // always starts from false.
            newWelded = false;

            // A non-empty string from the plate sub-library stops validation, with that text as
            // the message.
            error = basicPlateData.MyValidate(initialize, data, context, ret, ref newWelded);

            if (!string.IsNullOrEmpty(error))
            {
                ret.Message = error;
                return false;
            }

            // Joint mode also requires a thickness other than 0 in the plate material data; the
            // message uses the NegativeValue format with the thickness caption.
            if (relation == PlateRelatedTo.JointConnection && data.ReadObject<PlateMprlData>((int)PlateMprlData.Property.IdMprl).Thickness == 0)
            {
                ret.Message = string.Format(Resources.NegativeValue, Resources.ThicknessCaption);
                return false;
            }

            // CoordSysData is flagged true outside LCS mode and null inside it.
            if (!isNativeComponent)
            {
                ret.UnVisibility[(int)myID.CoordSysData] = true;
            }
            else
            {
                ret.UnVisibility[(int)myID.CoordSysData] = null;
            }

            // On success the data is returned in ResData, including any change made here, such as
            // the defaulted LCS string.
            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Upgrades data saved before global version 3. The weld sub-library updates first; then a
        /// plate marked not welded gets weld type NotSpecified in its WeldingData, and Version is
        /// set to 1. Example: globalVersion 2 with LocIsWelded false writes NotSpecified and
        /// Version 1. Any globalVersion of 3 or higher leaves this command's own fields unchanged.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldData.VersionUpdate(libData, globalVersion);

            bool libDataHasChanged = false;

            if (globalVersion < 3)
            {
                libDataHasChanged = true;
                if (!libData.ReadBool((int)myID.LocIsWelded))
                {
                    // This local weldData shadows the static sub-library field; it is the
                    // WeldingData object, which is changed and written back with WriteObject.
                    WeldDataCmdProp weldData = libData.ReadObject<WeldDataCmdProp>((int)WeldSubLibCmd.myID.WeldingData);
                    weldData.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject((int)WeldSubLibCmd.myID.WeldingData, weldData);
                }
            }

            if (libDataHasChanged)
            {
                // Version records that the upgrade ran; it is 1 whatever globalVersion was.
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        #region  -------- Privates -------------------

        /// <summary>
        /// Hides size fields the shape does not use. A rectangle hides the radius, a circle hides
        /// the ids whose names start with ShapeRect (B1, B2, H1, H2), and a polygon hides all five.
        /// The circle case matches by name, so renaming a ShapeRect member changes it. Any other
        /// shape throws NotImplementedException, as FromCM and ToCM also do.
        /// </summary>
        private static void SetVisibilityForShape(PlateShapeCode shape, ValidateResult ret)
        {
            IEnumerable<myID> shapeIDs;
            switch (shape)
            {
                case PlateShapeCode.Rectangle:
                    shapeIDs = new myID[] { myID.ShapeCircR };
                    break;
                case PlateShapeCode.Circle:
                    shapeIDs = Enum.GetValues(typeof(myID))
                        .Cast<myID>()
                        .Where(e => e.ToString().StartsWith("ShapeRect"));
                    break;
                case PlateShapeCode.Polygon:
                    shapeIDs = new myID[]
                        {
                            myID.ShapeCircR,
                            myID.ShapeRectB1,
                            myID.ShapeRectB2,
                            myID.ShapeRectH1,
                            myID.ShapeRectH2
                        };
                    break;
                default:
                    throw new NotImplementedException();
            }

            LibCmdTools.SetVisibilityFor(shapeIDs, true, ret.UnVisibility);
        }

        /// <summary>
        /// True for doubler, rib, widener and stiffener parts; CleanUpDefaultValues uses it to pick
        /// this operation's plate among plates sharing its operation id.
        /// </summary>
        internal static bool IsOperationPlateType(IPlate plate)
        {
            return plate.PartType == ConnectionPartType.Doubler
                || plate.PartType == ConnectionPartType.Rib
                || plate.PartType == ConnectionPartType.Widener
                || plate.PartType == ConnectionPartType.Stiffener;
        }

        #endregion


        /// <summary>
        /// Copies a GeneralPlateData into the lib data. The plate sub-library goes first, then the
        /// shape and its parameters and the location fields of the chosen RelatedTo mode. Placement
        /// and weld fields follow for every mode except joint, and OriginalModelId comes last.
        /// Fields of inactive shapes and modes keep whatever the lib data already held.
        /// </summary>
        public override void FromCM(LibItemData libData, GeneralPlateData cmdData, IConnectionEditorContext context)
        {
            basicPlateData.FromCM(libData, cmdData, context);

            //shape
            libData.WriteEnum<PlateShapeCode>((int)myID.Shape, cmdData.Shape);
            // For rectangles, ShapeParam1 to ShapeParam4 map to B1, B2, H1 and H2, and for circles
            // ShapeParam1 maps to the radius; ToCM reads them back with the same mapping.
            switch (cmdData.Shape)
            {
                case PlateShapeCode.Rectangle:
                    libData.WriteDouble((int)myID.ShapeRectB1, cmdData.ShapeParam1);
                    libData.WriteDouble((int)myID.ShapeRectB2, cmdData.ShapeParam2);
                    libData.WriteDouble((int)myID.ShapeRectH1, cmdData.ShapeParam3);
                    libData.WriteDouble((int)myID.ShapeRectH2, cmdData.ShapeParam4);
                    break;
                case PlateShapeCode.Circle:
                    libData.WriteDouble((int)myID.ShapeCircR, cmdData.ShapeParam1);
                    break;
                case PlateShapeCode.Polygon:
                    RegionDataCmdProp defPoly = new RegionDataCmdProp();
                    // The region is stored as path text, the same form as the default square in
                    // CreateMyDefine.
                    defPoly.Shape = SyneLin.GeometricItems.PolylineHelper.RegionToString(cmdData.CustomGeometry);
                    libData.WriteObject((int)myID.PolygonData, defPoly);
                    break;
                default:
                    throw new NotImplementedException();
            }

            //location
            libData.WriteEnum<PlateRelatedTo>((int)myID.LocRelatedTo, cmdData.LocRelatedTo);
            switch (cmdData.LocRelatedTo)
            {
                case PlateRelatedTo.JointConnection:
                    libData.WriteDouble((int)myID.LocJointX, cmdData.LocJointPoint.X);
                    libData.WriteDouble((int)myID.LocJointY, cmdData.LocJointPoint.Y);
                    libData.WriteDouble((int)myID.LocJointZ, cmdData.LocJointPoint.Z);
                    libData.WriteDouble((int)myID.LocJointRx, cmdData.LocJointRotation.X);
                    libData.WriteDouble((int)myID.LocJointRy, cmdData.LocJointRotation.Y);
                    libData.WriteDouble((int)myID.LocJointRz, cmdData.LocJointRotation.Z);
                    break;
                case PlateRelatedTo.BeamLocation:

                    // The plate path is parsed only when the member path yields a positive beam
                    // operation id. LocMember is then set from the beamId parsed out of the plate
                    // path, and LocPlate only when plateId is not negative.
                    if (ConnectionTemplatesTools.ParseBeamOperationId(cmdData.LocMemberPath) > 0)
                    {
                        ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.LocPlatePath, out int beamId, out int plateId);
                        libData.WriteObject((int)myID.LocMember, new SelectOpCmdProp { ActualId = beamId });
                        if (plateId >= 0)
                        {
                            libData.WriteObject((int)myID.LocPlate, new SelectOpCmdProp { ActualId = plateId });
                        }
                    }

                    libData.WriteEnum<ConnectionPartType>((int)myID.LocMemberType, cmdData.LocType);
                    // A widener keeps its location in LocMemberLocation and other types in
                    // LocMemberBotSidesLocation, the same split ToCM reads.
                    if (cmdData.LocType == ConnectionPartType.Widener)
                    {
                        libData.WriteEnum<PositionCode>((int)myID.LocMemberLocation, cmdData.LocLocation);
                    }
                    else
                    {
                        libData.WriteEnum<PositionCode>((int)myID.LocMemberBotSidesLocation, cmdData.LocLocation);
                    }

                    break;
                case PlateRelatedTo.PlateLocation:

                    // The plate path becomes an operation id and a sub id. LocPlate is written
                    // only if the part found for opId is one of the model's plates, and it then
                    // stores the combined identifier from GetIdentifier, not opId alone.
                    ConnectionTemplatesTools.ParsePartOperationId(cmdData.LocPlatePath, out uint opId, out uint subId);
                    IConnectionPart plate = context.ConnectionModel.PartByOperationId((int)opId);

                    if (context.ConnectionModel.Parts.Values.OfType<IPlate>().Contains(plate))
                    {
                        libData.WriteObject((int)myID.LocPlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier((uint)plate.OperationId, (uint)plate.OperationSubId) });
                    }

                    libData.WriteEnum<ConnectionPartType>((int)myID.LocPlateType, cmdData.LocType);
                    libData.WriteEnum<PositionCode>((int)myID.LocPlateLocation, cmdData.LocLocation);

                    // 0-based model edge to 1-based stored index: edge 0 is stored as 1.
                    libData.WriteInt((int)myID.LocPlateEdgeInx, cmdData.PlateEdgeInx + 1);

                    libData.WriteDouble((int)myID.LocPlateYposition, cmdData.LocYposition);
                    break;
                case PlateRelatedTo.Lcs:
                    // LCS values are joined by single spaces in the invariant culture, the form
                    // MyValidate checks and ToCM parses; for example {0, 0.5} becomes "0 0.5".
                    libData.WriteString((int)myID.CoordSysData, string.Join(" ", cmdData.CoordSystem.Select(v => v.ToString(CultureInfo.InvariantCulture))));
                    break;

                default:
                    throw new NotImplementedException();
            }

            // Placement and weld fields are written for the beam, plate and LCS modes, while ToCM
            // reads them back only for beam and plate modes.
            if (cmdData.LocRelatedTo != PlateRelatedTo.JointConnection)
            {
                libData.WriteDouble((int)myID.LocXposition, cmdData.LocXposition);
                libData.WriteDouble((int)myID.LocPitch, cmdData.LocPitch);
                libData.WriteDouble((int)myID.LocRotation, cmdData.LocRotation);
                libData.WriteBool((int)myID.LocIsWelded, cmdData.LocIsWelded);

                weldData.FromCM(libData, cmdData.Weld, context);
            }

            // OriginalModelId is copied in every mode.
            libData.WriteString((int)myID.OriginalModelId, cmdData.OriginalModelId);

        }

        /// <summary>
        /// Fills a GeneralPlateData from the lib data with the same shape and mode branches as
        /// FromCM. The plate sub-library goes first, and fields of inactive shapes and modes are
        /// left as cmdData had them.
        /// </summary>
        public override void ToCM(GeneralPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            basicPlateData.ToCM(cmdData, libData, context);

            cmdData.Shape = libData.ReadEnum<PlateShapeCode>((int)myID.Shape);

            switch (cmdData.Shape)
            {
                case PlateShapeCode.Rectangle:
                    cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeRectB1);
                    cmdData.ShapeParam2 = libData.ReadDouble((int)myID.ShapeRectB2);
                    cmdData.ShapeParam3 = libData.ReadDouble((int)myID.ShapeRectH1);
                    cmdData.ShapeParam4 = libData.ReadDouble((int)myID.ShapeRectH2);
                    break;
                case PlateShapeCode.Circle:
                    cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeCircR);
                    break;
                case PlateShapeCode.Polygon:
                    RegionDataCmdProp defPoly = libData.ReadObject<RegionDataCmdProp>((int)myID.PolygonData);
                    SyneLin.GeometricItems.Region reg = null;
                    // A parse failure is swallowed, leaving CustomGeometry null for an unreadable
                    // polygon.
                    try
                    {
                        reg = SyneLin.GeometricItems.PolylineHelper.RegionFromString(defPoly.Shape);
                    }
                    catch { }

                    cmdData.CustomGeometry = reg;
                    break;
                default:
                    throw new NotImplementedException();
            }

            //location
            cmdData.LocRelatedTo = libData.ReadEnum<PlateRelatedTo>((int)myID.LocRelatedTo);
            switch (cmdData.LocRelatedTo)
            {
                case PlateRelatedTo.JointConnection:
                    cmdData.LocJointPoint = new Point3D(libData.ReadDouble((int)myID.LocJointX), libData.ReadDouble((int)myID.LocJointY), libData.ReadDouble((int)myID.LocJointZ));
                    cmdData.LocJointRotation = new Point3D(libData.ReadDouble((int)myID.LocJointRx), libData.ReadDouble((int)myID.LocJointRy), libData.ReadDouble((int)myID.LocJointRz));
                    break;
                case PlateRelatedTo.BeamLocation:
                    SelectOpCmdProp locMemberData = libData.ReadObject<SelectOpCmdProp>((int)myID.LocMember);
                    // The beam path may be null. The plate path is set only when LocPlate's
                    // 1-based index falls within that beam's plates; ActualId 1 selects the first
                    // plate, and otherwise LocPlatePath keeps its earlier value.
                    cmdData.LocMemberPath = LibCmdTools.GetBeamPathOrNull(locMemberData.ActualId, context);
                    if (locMemberData.ActualId > 0)
                    {
                        IConnectedBeam locMember = context.ConnectionModel.BeamByOperationId(locMemberData.ActualId);
                        if (locMember != null)
                        {
                            List<IPlate> beamPlates = locMember.Plates.Values.ToList();
                            int selectedInx = libData.ReadObject<SelectOpCmdProp>((int)myID.LocPlate).ActualId - 1;
                            if (selectedInx >= 0 && selectedInx < beamPlates.Count)
                            {
                                IPlate selPlate = beamPlates[selectedInx];
                                cmdData.LocPlatePath = LibCmdTools.GetPlateOfBeamPath(locMemberData.ActualId, selPlate.Id, context);
                            }
                        }
                    }
                    cmdData.LocType = libData.ReadEnum<ConnectionPartType>((int)myID.LocMemberType);
                    if (cmdData.LocType == ConnectionPartType.Widener)
                    {
                        cmdData.LocLocation = libData.ReadEnum<PositionCode>((int)myID.LocMemberLocation);
                    }
                    else
                    {
                        cmdData.LocLocation = libData.ReadEnum<PositionCode>((int)myID.LocMemberBotSidesLocation);
                    }
                    break;
                case PlateRelatedTo.PlateLocation:
                    // In plate mode LocPlate holds the identifier FromCM wrote, turned back into a
                    // plate path here.
                    int actualPlateOpId = libData.ReadObject<SelectOpCmdProp>((int)myID.LocPlate).ActualId;
                    cmdData.LocPlatePath = LibCmdTools.GetPlatePath(actualPlateOpId, context);
                    cmdData.LocType = libData.ReadEnum<ConnectionPartType>((int)myID.LocPlateType);
                    cmdData.LocLocation = libData.ReadEnum<PositionCode>((int)myID.LocPlateLocation);
                    // Stored 1-based edge back to the model's 0-based index: stored 1 becomes 0.
                    cmdData.PlateEdgeInx = libData.ReadInt((int)myID.LocPlateEdgeInx) - 1;
                    cmdData.LocYposition = libData.ReadDouble((int)myID.LocPlateYposition);
                    break;
                case PlateRelatedTo.Lcs:
                    List<string> coordSplits = libData.ReadString((int)myID.CoordSysData).Split(LcsDataSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();
                    List<double> coordSystem = new List<double>(12);
                    foreach (string split in coordSplits)
                    {
                        coordSystem.Add(Convert.ToDouble(split, CultureInfo.InvariantCulture));
                    }

                    cmdData.CoordSystem = coordSystem;
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Placement and weld fields are read only in beam and plate modes, matching
            // MyValidate's weld visibility.
            if (cmdData.LocRelatedTo != PlateRelatedTo.JointConnection && cmdData.LocRelatedTo != PlateRelatedTo.Lcs)
            {
                cmdData.LocXposition = libData.ReadDouble((int)myID.LocXposition);
                cmdData.LocPitch = libData.ReadDouble((int)myID.LocPitch);
                cmdData.LocRotation = libData.ReadDouble((int)myID.LocRotation);
                cmdData.LocIsWelded = libData.ReadBool((int)myID.LocIsWelded);

                weldData.ToCM(cmdData.Weld, libData, context);
            }

            // OriginalModelId is read back in every mode.
            cmdData.OriginalModelId = libData.ReadString((int)myID.OriginalModelId);
        }
        #endregion
    }
}

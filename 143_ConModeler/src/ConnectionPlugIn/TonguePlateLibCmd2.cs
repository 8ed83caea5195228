/*
 * Defines the connection-editor library command for a tongue plate joint: it declares the editable
 * properties, fills their defaults from the connection model and pre-design settings, controls
 * which properties the dialog shows and checks them, and converts between the stored property set
 * and a TonguePlateData command object. CreateMyDefine registers every property, keyed by a myID
 * value or by one of the extra integer IDs, and hands the tongue plate, weld and bolt blocks to
 * three static sub-library helpers. Those helpers are called again from MyValidate, FromCM and
 * ToCM. InitializeOperation picks the members, writes geometry derived from their depths and the
 * angle between them, then calls CleanUpDefaultValues with cleanup off to resolve materials,
 * thicknesses and welds. FromCM and ToCM mirror each other, so a field added to one normally needs
 * its counterpart in the other.
 */
namespace ConModeler.ConnectionPlugIn
{
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;
    using ConModeler.Helpers;
    using GALVENO;
    using CI.ApplicationSettings.PreDesign;
    using CI.Common;
    using CI.DataModel.CrossSections;
    using CI.DataModel.CrossSections.PortalFrame;
    using CI.Mathematics;
    using CI.Quantities;
    using CI.SteelSetup.DataModel.Elements;
    using GALVENO.StructModel.Libraries.CrossSections.CrossSectionTypes;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.Common;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;
    using SyneLin.FsdKeys;
    using SyneLin.OpenModel.Geometry2D;
    using SyneLin.OpenModel.Geometry3D;
    using SyneLin.OpenModel.Parameters;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Media.Media3D;
    using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

    /// <summary>
    /// Tongue plate command.
    /// </summary>
    [GuidAttribute("d6e74e67-a252-4bf9-8148-7c115cb1adf5")]
    public class TonguePlateLibCmd2 : LibCommandItem<TonguePlateData>
    {
        /// <summary>
        /// Property IDs that are not members of myID (whose values run from 0 to 44). They address
        /// properties read and written directly by this class: the connection material, the tongue
        /// plate thickness, a weld entry in the property map and the bolt spacing.
        /// </summary>
        private const int ConnectionMaterialId = 150;
        private const int ConnectionThicknessId = 151;
        private const int TongueWeldId = 105;
        private const int BoltSpacingId = 409;

        /// <summary>
        /// The three sub-library helpers are static, so every instance of this command shares them.
        /// Each one adds its own block of properties in CreateMyDefine and validates and converts
        /// that block in MyValidate, FromCM and ToCM.
        /// </summary>
        private static readonly PlateDataSubLib basicPlateData;
        private static readonly WeldSubLibCmd weldData;
        private static readonly ConnectorsSubLibCmd3 boltsData3;
        /// <summary>
        /// The myID values of the new gusset plate block. FixedPlate and FixedMember modes hide
        /// them all at once, because in those modes the tongue connects to an existing plate or
        /// member instead.
        /// </summary>
        private static readonly myID[] plateEnums;

        static TonguePlateLibCmd2()
        {
            basicPlateData = new PlateDataSubLib(0.0);
            weldData = new WeldSubLibCmd();
            boltsData3 = new ConnectorsSubLibCmd3();
            // Enum.GetValues returns the values sorted by value, so skipping 6 and taking 16 gives
            // PlateGroup (6) through PlateShapeParam2 (21). Inserting or reordering members before
            // or inside that range shifts the slice and changes which properties get hidden.
            plateEnums = ((IList<myID>)Enum.GetValues(typeof(myID))).Skip(6).Take(16).ToArray();
        }

        /// <summary>
        /// Passes null as the second base argument. It creates a units provider only when the base
        /// class left none, because the plate thickness checks in MyValidate need one.
        /// </summary>
        public TonguePlateLibCmd2(IConnectionEditorContextProvider contextProvider)
          : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new SyneLin.Common.UnitsProvider();
            }
        }

        /// <summary>
        /// Property IDs for this command. The values are implicit, so they run from 0 (MainGroup)
        /// to 44 (R2Entity) in declaration order. Stored property data is keyed by these numbers,
        /// so a new member must go at the end, or existing data and the plateEnums slice will no
        /// longer line up.
        /// </summary>
        public enum myID
        {
            MainGroup,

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

            PlateMaterial,

            PlateThickness,

            PlateWidth,

            PlateHeight,

            PlatePositionX,

            PlateAngle,

            PlateShapeCode,

            PlateShapeParam1,

            PlateShapeParam2,

            ConnectionGroup,

            ConnectionXposition,

            ConnectionTongueLength,

            ConnectionTongueWidth,

            ConnectionTongueExcentricity,

            ConnectionAlignment,

            ConnectionTongueType,

            ConnectionOverlap,

            ConnectionLidThickness,

            ConnectionLidOffsets,

            ConnectionLidShape,

            ConnectionType,

            InsideWeldLength,

            Version,

            WeldDataPlate,

            WeldDataLid,

            WeldDataTonguePlate,

            GussetPlateData,

            LidPlateData,

            WeldGroup,

            RemainingPart,

            /// <summary>
            /// R1Entity and R2Entity are combined selectors that switch between beam and plate.
            /// MyValidate and ToCM use them in None and Free modes in place of the separate bottom
            /// and side object properties.
            /// </summary>
            R1Entity,
            R2Entity
        }

        /// <summary>
        /// Declares every property of the command, with its caption, tooltip, default value and
        /// unit. Sizes go through DefaultSizeHelper with the current rounding, so the defaults snap
        /// to the preferred size series. When there is no context, rounding stays at its default
        /// value.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // Saved wizard settings are only trusted when their design code matches the current
            // workspace. Otherwise they are replaced by the defaults for that code. With no
            // workspace at all they are dropped, and the weld materials below then become null.
            var wizardSettings = SettingsStorage.ReadData<WizardSettings>();
            PreferredRounding rounding = default(PreferredRounding);
            if (myContextProvider == null || myContextProvider.ActualContext.DataWs == null)
            {
                wizardSettings = null;
            }
            else
            {
                var code = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizardSettings == null || code != wizardSettings.DesignCode)
                {
                    wizardSettings = WizardSettings.Default(code);
                }
                rounding = myContextProvider.ActualContext.Rounding;
            }

            // The invariant culture keeps the lid offset default parseable no matter what the
            // user's decimal separator is.
            var ci = System.Globalization.CultureInfo.InvariantCulture;

            def.AddGroupe((int)myID.MainGroup, global::SyneLin.Connections.Properties.Resources.CmdName_TonguePlateHeader, string.Empty);
            def.AddObject<SelectOpCmdProp>((int)myID.ConnectedMember, ConModeler.Properties.Resources.Member, ConModeler.Properties.Resources.Tongue_ConnectedMemberTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            // The remaining-part option is declared here, but MyValidate always hides it.
            def.AddEnum((int)myID.RemainingPart, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPart, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.OutCut, LibCmdDefines.AddedMemberPartPlusMininusDefine);
            def.AddEnum((int)myID.ConnectedTo, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.Tongue_ConnectedToTT, ConnectedToType.None, LibCmdDefines.DefConnectedToNN2xEFList);
            def.AddObject<SelectOpCmdProp>((int)myID.Plate, ConModeler.Properties.Resources.Guss_Plates, ConModeler.Properties.Resources.Guss_PlatesTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddObject<SelectOpCmdProp>((int)myID.Member, ConModeler.Properties.Resources.Guss_Members, ConModeler.Properties.Resources.Guss_MembersTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddObject<SelectOpCmdProp>((int)myID.MemberPlate, ConModeler.Properties.Resources.Guss_MemberPlates, ConModeler.Properties.Resources.Guss_MemberPlatesTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddGroupe((int)myID.PlateGroup, ConModeler.Properties.Resources.Tongue_NewGussetPlate, string.Empty);
            def.AddEnum((int)myID.PlateBottomObjType, ConModeler.Properties.Resources.Guss_BottomObjType, ConModeler.Properties.Resources.Guss_BottomObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateBottomBeam, ConModeler.Properties.Resources.Guss_BottomObject, ConModeler.Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateBottomPlate, ConModeler.Properties.Resources.Guss_BottomObject, ConModeler.Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddEnum((int)myID.PlateSideObjType, ConModeler.Properties.Resources.Guss_SideObjType, ConModeler.Properties.Resources.Guss_SideObjTypeTT, RequiredPartType.None, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateSideBeam, ConModeler.Properties.Resources.Guss_SideObject, ConModeler.Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateSidePlate, ConModeler.Properties.Resources.Guss_SideObject, ConModeler.Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true, TypeUnit.NotApplicable);
            // The combined bottom selector starts on Beam and the side selector on None. Side None
            // makes MyValidate hide the shape fields and makes ToCM force a rectangular plate.
            def.AddObject((int)myID.R1Entity, ConModeler.Properties.Resources.Guss_BottomObject, ConModeler.Properties.Resources.Guss_BottomObjTypeTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam }, true, TypeUnit.NotApplicable, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject((int)myID.R2Entity, ConModeler.Properties.Resources.Guss_SideObject, ConModeler.Properties.Resources.Guss_SideObjTypeTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.None }, true, TypeUnit.NotApplicable, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject<MatOpCmdProp>((int)myID.PlateMaterial, ConModeler.Properties.Resources.MaterialCaption, ConModeler.Properties.Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp { Filter = MaterialType._tSteel, DefaultValue = true }, true, TypeUnit.NotApplicable, null);
            def.AddObject<PlateMprlData>((int)myID.PlateThickness, ConModeler.Properties.Resources.ThicknessCaption, ConModeler.Properties.Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Dimension, null); //0 ... default thickness
            // Plate width and depth defaults start from 0.2 and 0.15 in dimension units, snapped
            // by GetClosestDefaultSize. InitializeOperation later overwrites both with fixed
            // values.
            def.AddDouble((int)myID.PlateWidth, ConModeler.Properties.Resources.Cmd_Width, ConModeler.Properties.Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, rounding), TypeUnit.Dimension);
            def.AddDouble((int)myID.PlateHeight, ConModeler.Properties.Resources.Cmd_Depth, ConModeler.Properties.Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, rounding), TypeUnit.Dimension);
            def.AddDouble((int)myID.PlatePositionX, ConModeler.Properties.Resources.Guss_ShiftingCaption, ConModeler.Properties.Resources.Guss_ShiftingTT, 0.0, TypeUnit.Dimension);
            def.AddDouble((int)myID.PlateAngle, ConModeler.Properties.Resources.Cmd_Beam_Rotation, ConModeler.Properties.Resources.Tongue_InclinationTT, 0, TypeUnit.Quantity_ANGLE);
            def.AddEnum((int)myID.PlateShapeCode, ConModeler.Properties.Resources.ShapeCaption, ConModeler.Properties.Resources.Guss_PltShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.PlateShapeCodeDefine);
            def.AddDouble((int)myID.PlateShapeParam1, ConModeler.Properties.Resources.Cmd_Dimension_D1, ConModeler.Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), TypeUnit.Dimension);
            def.AddDouble((int)myID.PlateShapeParam2, ConModeler.Properties.Resources.Cmd_Dimension_D2, ConModeler.Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), TypeUnit.Dimension);
            def.AddGroupe((int)myID.ConnectionGroup, ConModeler.Properties.Resources.Guss_Connection, string.Empty);
            // Default X position of the connection. InitializeOperation replaces it with a value
            // computed from the second member's depth and the angle between the members.
            def.AddDouble((int)myID.ConnectionXposition, ConModeler.Properties.Resources.Cmd_PositionX, ConModeler.Properties.Resources.Guss_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, rounding), TypeUnit.Dimension);

            // The tongue plate's own block, which includes the material and thickness properties
            // addressed by ConnectionMaterialId and ConnectionThicknessId, comes from the shared
            // PlateDataSubLib. It is inserted at this point in the declaration order.
            basicPlateData.AddMyDefine(def, SyneLin.Connections.Data.PlateEditor.PartType.TonguePlate, myContextProvider.ActualContext, myUnitsProvider);

            def.AddEnum((int)myID.ConnectionAlignment, ConModeler.Properties.Resources.Guss_Alignment, ConModeler.Properties.Resources.Tongue_AlignmentTT, PositionCode.Front, LibCmdDefines.FrontRearCentreDefine);
            def.AddEnum((int)myID.ConnectionTongueType, ConModeler.Properties.Resources.TypeCaption, ConModeler.Properties.Resources.Tongue_TypeTT, TongueType.Standard, LibCmdDefines.TongueTypeDefine);
            def.AddDouble((int)myID.ConnectionTongueLength, ConModeler.Properties.Resources.Tongue_Length, ConModeler.Properties.Resources.Tongue_LengthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, rounding), TypeUnit.Dimension);
            def.AddDouble((int)myID.ConnectionTongueWidth, ConModeler.Properties.Resources.Tongue_Width, ConModeler.Properties.Resources.Tongue_WidthTT, 0.0, TypeUnit.Dimension);
            def.AddDouble((int)myID.ConnectionOverlap, ConModeler.Properties.Resources.Tongue_Overlap, ConModeler.Properties.Resources.Tongue_OverlapTT, DefaultSizeHelper.GetClosestDefaultSize(0.10, rounding), TypeUnit.Dimension);
            def.AddDouble((int)myID.ConnectionTongueExcentricity, ConModeler.Properties.Resources.Tongue_Excentricity, ConModeler.Properties.Resources.Tongue_ExcentricityTT, 0.0, TypeUnit.Dimension);
            def.AddObject<PlateMprlData>((int)myID.ConnectionLidThickness, ConModeler.Properties.Resources.Tongue_LidThickness, ConModeler.Properties.Resources.Tongue_LidThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Dimension, null); // 0 ... default thickness
            // The lid offsets are stored as a string in units scaled by 1000, written with one
            // decimal. For example, a snapped size of 0.01 gives "10.0". The named converter
            // handles this string in the view, and MyValidate parses it with ParseToOffset.
            def.AddString((int)myID.ConnectionLidOffsets, ConModeler.Properties.Resources.Tongue_LidOffsets, ConModeler.Properties.Resources.Tongue_LidOffsetsTT, (DefaultSizeHelper.GetClosestDefaultSize(0.01, rounding) * 1000).ToString("F1", ci), TypeUnit.Dimension, "ConModeler ConModeler.ConnectionPlugIn.View.OffsetStringConverter1000", "default");
            def.AddEnum((int)myID.ConnectionLidShape, ConModeler.Properties.Resources.Tongue_LidShape, ConModeler.Properties.Resources.Tongue_LidShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.ShapeCodeRectCircleDefine);
            def.AddEnum((int)myID.ConnectionType, ConModeler.Properties.Resources.ConnectionType, ConModeler.Properties.Resources.Tongue_PlateConnectionTypeTT, ConnectionType.Bolt, LibCmdDefines.DefConnectionTypeBoltWeld);
            def.AddGroupe((int)myID.WeldGroup, ConModeler.Properties.Resources.WeldsGroup, string.Empty);
            // All three weld defaults have size 0 and take the wizard's default welding material.
            // The gusset weld is a double fillet, and the lid and tongue welds are single fillets.
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataPlate, ConModeler.Properties.Resources.PlateCaption, ConModeler.Properties.Resources.GussetWeldTT, new WeldDataCmdProp { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0, Material = wizardSettings?.DefaultWeldingMaterial.IdMprl }, true, TypeUnit.NotApplicable, null);
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataLid, ConModeler.Properties.Resources.LidWeldCaption, ConModeler.Properties.Resources.LidWeldTT, new WeldDataCmdProp { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = wizardSettings?.DefaultWeldingMaterial.IdMprl }, true, TypeUnit.NotApplicable, null);
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlate, ConModeler.Properties.Resources.TonguePlateWeldCaption, ConModeler.Properties.Resources.TongueWeldTT, new WeldDataCmdProp { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = wizardSettings?.DefaultWeldingMaterial.IdMprl }, true, TypeUnit.NotApplicable, null);
            def.AddDouble((int)myID.InsideWeldLength, ConModeler.Properties.Resources.InsideWeldLength, ConModeler.Properties.Resources.Tongue_InsideWeldLengthTT, 0, TypeUnit.Dimension);

            // Adds the tongue-to-plate weld block, which MyValidate shows or hides depending on
            // the connection type and alignment.
            weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.TongueWeld, ConModeler.Properties.Resources.Tongue_WeldTongue_Plate, ConModeler.Properties.Resources.TongueToPlateWeldTT, true, myContextProvider.ActualContext);
            // Adds the bolt block with rows-positions headers. The first number group is 0 and the
            // second is a snapped 0.05. InitializeOperation later overwrites the spacing at
            // BoltSpacingId.
            boltsData3.AddMyDefine(
              def,
              Fastener.Bolt,
              rounding,
              ConnectorsSubLibCmd3.HeaderType.RowsPositions,
              NumberGroups.Create(0),
              NumberGroups.Create(DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding)),
              false,
              0.0,
              0.0,
              true,
              UniqueType.None);

            // Plate editor data for the gusset and lid plates, starting with no operations and no
            // edges. MyValidate always hides both, and FromCM and ToCM move them through
            // ShapeData.
            def.AddObject((int)myID.GussetPlateData, ConModeler.Properties.Resources.PlateEditor, string.Empty, new PlateEditorData { PartType = PartType.GussetPlate, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false }, true, TypeUnit.NotApplicable);
            def.AddObject((int)myID.LidPlateData, ConModeler.Properties.Resources.PlateEditor, string.Empty, new PlateEditorData { PartType = PartType.EndPlate, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false }, true, TypeUnit.NotApplicable);
            // Version is a hidden integer that starts at 0. VersionUpdate does not change it.
            def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// Sets default materials, plate thicknesses and welds according to the pre-design settings.
        /// </summary>
        /// <param name="libData">Library item data.</param>
        /// <param name="context">Context.</param>
        /// <param name="pDSettings">Pre-design settings.</param>
        /// <param name="cleanup">True to take the values from the existing plates and welds of the operation.</param>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
            // The workspace is only passed on to WriteWeld at the end of the method. The rest of
            // the method reads the model through context directly.
            ConnectionDataContract connectionDataContract = null;
            if (context != null)
            {
                connectionDataContract = context.DataWs;
            }

            // Rounding1 selects the alternate size series used throughout this method and
            // InitializeOperation, for example 12.7e-3 instead of 10e-3 for the default plate
            // thickness.
            bool useMm = pDSettings.PreferredRounding == PreferredRounding.Rounding1;

            int currentOperationId = GetOperationID(libData);
            // Beams that belong to this operation, as decided by CheckBeamOperationId. The
            // connected member and the R1 beam are only looked up inside this list.
            var members = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            var connectedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            // The connected member is found by the operation ID stored in ConnectedMember. If it
            // is not found, b1 and platesOfMember1 are null, and the material falls through to the
            // next source.
            var b1 = members.Find(b => b.OperationId == connectedMember.ActualId);
            var platesOfMember1 = b1?.Plates.Values.FirstOrDefault();
            // The fallback beam is the first non-timber beam of the operation. If that beam has no
            // plates, the fallback becomes the first steel plate anywhere in the model.
            var b2 = context.ConnectionModel.Beams.Values.FirstOrDefault(
                b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId) && !b.IsTimberSection());
            var platesOfMember2 = b2?.Plates.Values.FirstOrDefault();
            if (platesOfMember2 == null)
            {
                platesOfMember2 = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.Material is IMatSteel);
            }

            // The last resort is the first steel material defined in the workspace. Only its ID is
            // used, and only when no plate can supply a steel material.
            var platesOfMember3 = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType._tSteel);
            // The connection material comes from the connected member's first plate, otherwise
            // from the fallback plate. A non-steel material yields null and passes to the next
            // source.
            var steel = platesOfMember1?.Material as IMatSteel ?? platesOfMember2?.Material as IMatSteel;

            if (steel != null)
            {
                LibItemDataExtensions.WriteMaterial(libData, steel, ConnectionMaterialId);
            }
            else
            {
                // With no steel plate, the stored material keeps its current ID unless the
                // workspace has a steel material to offer.
                var matProp = libData.ReadObject<MatOpCmdProp>(ConnectionMaterialId);
                matProp.MatId = platesOfMember3?.IdMprl?.Id ?? matProp.MatId;
                libData.WriteObject(ConnectionMaterialId, matProp);
            }

            var platesOfMember4 = (IMatSteel)null;

            // The gusset plate material follows the R1 (bottom) selection. A beam is looked up
            // among the operation's beams and contributes its first plate, and a plate is looked
            // up among all plates by operation ID. Any other part type leaves platef1 null.
            var r1Entity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
            IPlate platef1 = null;
            if (r1Entity.PartType == RequiredPartType.Beam)
            {
                var r1Beam = members.Find(b => b.OperationId == r1Entity.ActualId);
                platef1 = r1Beam?.Plates?.Values?.FirstOrDefault();
            }
            else if (r1Entity.PartType == RequiredPartType.Plate)
            {
                platef1 = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(b => b.OperationId == r1Entity.ActualId);
            }

            // platef1 is reused below as the reference plate for the gusset weld and the extra lid
            // weld, so it must be resolved before those writes.
            platesOfMember4 = platef1?.Material as IMatSteel ?? platesOfMember2?.Material as IMatSteel;
            if (platesOfMember4 != null)
            {
                LibItemDataExtensions.WriteMaterial(libData, platesOfMember4, (int)myID.PlateMaterial);
            }
            else
            {
                var matProp = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
                matProp.MatId = platesOfMember3?.IdMprl?.Id ?? matProp.MatId;
                libData.WriteObject((int)myID.PlateMaterial, matProp);
            }

            // Defaults used when cleanup is false or when no matching plate or weld exists. With
            // Rounding1 the plates are 12.7e-3 thick and the welds 6.35e-3. Otherwise they are
            // 10e-3 and 4e-3.
            var defaultPlateThickness = useMm ? 12.7e-3 : 10e-3;
            var defaultWeldHeightSide = useMm ? 6.35e-3 : 4e-3;
            var tp_to_gp_wSize = defaultWeldHeightSide;
            var tp_to_cap_wSize = defaultWeldHeightSide;
            var gp_wSize = defaultWeldHeightSide;
            var cap_wSize = defaultWeldHeightSide;
            // Weld type defaults: a double fillet for the gusset, and single fillets for the cap,
            // lid and tongue welds.
            WeldDataCmdProp.WeldTypeCode gussetPlateType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            var WeldDataCmdProp_WeldTypeCode_Fillet = WeldDataCmdProp.WeldTypeCode.Fillet;
            var capPlateType = WeldDataCmdProp_WeldTypeCode_Fillet;
            var lidPlateType = WeldDataCmdProp_WeldTypeCode_Fillet;
            var tongueType = WeldDataCmdProp_WeldTypeCode_Fillet;
            var gussetThickness = defaultPlateThickness;
            var tongueThickness = defaultPlateThickness;
            var lidThickness = defaultPlateThickness;


            IPlate gp = null;
            IPlate tp = null;
            IPlate cp = null;
            // With cleanup, the values come from the plates and welds this operation already
            // created. This branch also writes the rounded thicknesses and recalculated weld sizes
            // back into those model objects.
            if (cleanup)
            {
                // The gusset plate is the first plate of this operation whose part type is
                // GussetPlate. When it is missing or has zero thickness, the fallback is 12.7e-3
                // or 12.0e-3, not the 10e-3 used when cleanup is off.
                gp = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.GussetPlate);
                gussetThickness = gp != null && gp.Thickness != 0 ? Rounding.Mround2(gp.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : useMm ? 12.7e-3 : 12.0e-3;

                if (gp != null)
                {
                    // The rounded thickness is written back to the model plate before its welds
                    // are sized, so the weld calculation sees the new thickness.
                    gp.Thickness = gussetThickness;
                    var gpWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, gp).Item1;
                    (gp_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, gpWelds);

                    // Every gusset weld gets the same recalculated size. The first weld's type is
                    // then adopted, but only when it is a defined WeldTypeCode value.
                    gpWelds?.ForEach(w => w.Size = gp_wSize);
                    var w_gp = gpWelds?.FirstOrDefault();
                    if (w_gp != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w_gp.WeldType))
                    {
                        gussetPlateType = (WeldDataCmdProp.WeldTypeCode)w_gp.WeldType;
                    }
                    else
                    {
                        // When there are no welds, or the first one has an unknown type, the
                        // stored gusset weld becomes NotSpecified with size 0.
                        gp_wSize = 0;
                        gussetPlateType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }

                // The tongue plate is located and its thickness rounded the same way, with the
                // same 12.7e-3 or 12.0e-3 fallback.
                tp = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.TonguePlate);
                var tp2thick = tp != null && tp.Thickness != 0 ? Rounding.Mround2(tp.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : useMm ? 12.7e-3 : 12.0e-3;
                tongueThickness = tp2thick;

                if (tp != null)
                {
                    tp.Thickness = tongueThickness;
                    var tpWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, tp).Item1;
                    // The tongue plate's welds are split by the part type of the plate they touch.
                    // tpToGpWelds holds welds that touch an EndPlate, and tpToCapWelds holds welds
                    // that touch a GussetPlate. The names are kept as they stand.
                    if (tpWelds.Any())
                    {
                        var tpToGpWelds = tpWelds?.Where(w => w.ConnectedParts.Any(p => p is IPlate && ((int)((IPlate)p).PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.EndPlate)));
                        var tpToCapWelds = tpWelds?.Where(w => w.ConnectedParts.Any(p => p is IPlate && ((int)((IPlate)p).PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.GussetPlate)));
                        var tonguePlateToGpWeldsAreMissingOrEmpty = false;
                        // When no weld touches an end plate, every tongue weld that does not touch
                        // a gusset plate is used instead, and the flag records this for the
                        // hollow-section case below.
                        if (!tpToGpWelds.Any())
                        {
                            tonguePlateToGpWeldsAreMissingOrEmpty = true;
                            tpToGpWelds = tpWelds.Except(tpToCapWelds);
                        }

                        (tp_to_cap_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, tpToGpWelds);

                        // The size of this group ends up in tp_to_cap_wSize and its type in
                        // tongueType. Both are written to WeldDataTonguePlate at the end.
                        tpToGpWelds?.ForEach(w => w.Size = tp_to_cap_wSize);

                        var w_tpCap = tpToGpWelds?.FirstOrDefault();
                        if (w_tpCap != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w_tpCap.WeldType))
                        {
                            // For a hollow connected member whose welds had to be taken from the
                            // fallback group, the type is read from a clone whose position is set
                            // against b1. The model weld itself is not repositioned.
                            if ((b1?.IsHollowSection() ?? false) && tonguePlateToGpWeldsAreMissingOrEmpty)
                            {
                                var clonedWeld = w_tpCap.Clone();
                                WeldTools.SetWeldPosition(clonedWeld, b1);

                                tongueType = (WeldDataCmdProp.WeldTypeCode)clonedWeld.WeldType;
                            }
                            else
                            {
                                tongueType = (WeldDataCmdProp.WeldTypeCode)w_tpCap.WeldType;
                            }
                        }
                        else
                        {
                            // An empty group, or a first weld with an undefined type, stores
                            // NotSpecified with size 0.
                            tp_to_cap_wSize = 0;
                            tongueType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                        }

                        (tp_to_gp_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, tpToCapWelds);

                        // The size of the gusset-touching group ends up in tp_to_gp_wSize and its
                        // type in lidPlateType. Both go to the last WriteWeld call.
                        tpToCapWelds?.ForEach(w => w.Size = tp_to_gp_wSize);
                        var w_tpBase = tpToCapWelds?.FirstOrDefault();
                        if (w_tpBase != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w_tpBase.WeldType))
                        {
                            lidPlateType = (WeldDataCmdProp.WeldTypeCode)w_tpBase.WeldType;
                        }
                        else
                        {
                            tp_to_gp_wSize = 0;
                            lidPlateType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                        }
                    }
                }

                // The lid (end) plate and its welds follow the same pattern: round the thickness,
                // write it back, size all welds alike, and take the first weld's type or fall back
                // to NotSpecified with size 0.
                cp = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.EndPlate);
                lidThickness = cp != null && cp.Thickness != 0 ? Rounding.Mround2(cp.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : useMm ? 12.7e-3 : 12.0e-3;

                if (cp != null)
                {
                    cp.Thickness = lidThickness;
                    var cpWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, cp).Item1;

                    (cap_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, cpWelds);

                    cpWelds?.ForEach(w => w.Size = cap_wSize);
                    var w_cp = cpWelds?.FirstOrDefault();
                    if (w_cp != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w_cp.WeldType))
                    {
                        capPlateType = (WeldDataCmdProp.WeldTypeCode)w_cp.WeldType;
                    }
                    else
                    {
                        cap_wSize = 0;
                        capPlateType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }
            }

            // Thicknesses are written to fixed IDs: the lid to ConnectionLidThickness, the gusset
            // to PlateThickness, and the tongue to ConnectionThicknessId, which belongs to the
            // tongue plate block.
            LibItemDataExtensions.WritePlateThickness(libData, lidThickness, (int)myID.ConnectionLidThickness);
            LibItemDataExtensions.WritePlateThickness(libData, gussetThickness, (int)myID.PlateThickness);
            LibItemDataExtensions.WritePlateThickness(libData, tongueThickness, ConnectionThicknessId);


            // The gusset weld is written against the R1 plate. The tongue and lid welds are
            // written against the connected member's first plate.
            LibItemDataExtensions.WriteWeld(libData, gussetPlateType, gp_wSize, platef1, connectionDataContract, (int)myID.WeldDataPlate);
            LibItemDataExtensions.WriteWeld(libData, tongueType, tp_to_cap_wSize, platesOfMember1, connectionDataContract, (int)myID.WeldDataTonguePlate);
            LibItemDataExtensions.WriteWeld(libData, capPlateType, cap_wSize, platesOfMember1, connectionDataContract, (int)myID.WeldDataLid);
            // This call uses the overload that takes both reference plates and -1 as the property
            // ID.
            LibItemDataExtensions.WriteWeld(libData, lidPlateType, tp_to_gp_wSize, platesOfMember1, platef1, connectionDataContract, -1);
        }

        /// <summary>
        /// Initializes the operation according to the connected members and the pre-design settings.
        /// </summary>
        /// <param name="libData">Library item data.</param>
        /// <param name="cmdData">Command data.</param>
        /// <param name="context">Context.</param>
        /// <param name="pDSettings">Pre-design settings.</param>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            // The same Rounding1 test as in CleanUpDefaultValues selects between the two size
            // series of fixed dimensions below.
            bool useMm = pDSettings.PreferredRounding == PreferredRounding.Rounding1;

            // Of the tuple, only defaultWeldSize is used, as the rounding step for the X position
            // and the tongue width.
            var (defaultWeldSize, defaultPlateThickness, doubleFilletAngle, defaultVerticalOffset) = InitializeOperationTools.GetRoundings(pDSettings);

            int operationId = GetOperationID(libData);

            // The connected member is the first ended beam, or the continuous beam when there is
            // no ended beam. Its depth is the bounding height of its cross-section.
            var continuousBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, operationId);
            var endedBeam1 = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, operationId, true);
            var connectedMember = endedBeam1 ?? continuousBeam;
            double connected_beamDepth = 0;
            bool isTube = false;
            if (connectedMember != null)
            {
                libData.WriteObject((int)myID.ConnectedMember, new SelectOpCmdProp { ActualId = connectedMember.OperationId });

                connectedMember.Plates.Values.FirstOrDefault();

                connected_beamDepth = connectedMember.CrossSection.Bounds.Height;

                isTube = connectedMember.IsTube();
            }

            // The second member prefers the continuous beam, then an ended beam other than the
            // first, then the connected member itself. So with a single beam, both roles refer to
            // the same member.
            var endedBeam2 = InitializeOperationTools.GetEndedBeams(context.ConnectionModel, operationId).FirstOrDefault(b => b != connectedMember);
            var connectedmember2 = continuousBeam ?? endedBeam2 ?? connectedMember;
            double connectedmember2_beamDepth = 0;
            // The initial 90 is replaced only when both members exist. It then holds sin Θ of the
            // angle between their directions toward the connection, not an angle.
            double connectedmember2_connection_angle = 90;
            if (connectedmember2 != null)
            {
                libData.WriteObject((int)myID.PlateBottomBeam, new SelectOpCmdProp { ActualId = connectedmember2.OperationId });
                connectedmember2.Plates.Values.FirstOrDefault();
                connectedmember2_beamDepth = connectedmember2.CrossSection.Bounds.Height;

                if (connectedMember != null)
                {
                    var vectorA = CI.Geometry3D.GeomOperation.ToMediaVector(connectedMember.GetToConnectionDir().Direction);
                    vectorA.Normalize();
                    var vectorB = CI.Geometry3D.GeomOperation.ToMediaVector(connectedmember2.GetToConnectionDir().Direction);
                    vectorB.Normalize();
                    var dotProduct = System.Windows.Media.Media3D.Vector3D.DotProduct(vectorA, vectorB); // dotProduct = cos(Θ)

                    connectedmember2_connection_angle = Math.Sqrt(1 - (dotProduct * dotProduct)); // sin(Θ)
                    // The clamp keeps the division in the X position finite. Members that are
                    // parallel or nearly parallel (sin Θ below 0.1) are treated as sin Θ = 0.1.
                    if (connectedmember2_connection_angle < 0.1)
                    {
                        connectedmember2_connection_angle = 0.1;
                    }
                }
            }

            // Plate width and depth are fixed per size series: 254e-3 and 101.6e-3 with Rounding1,
            // 250e-3 and 110e-3 otherwise.
            libData.WriteDouble((int)myID.PlateWidth, useMm ? 254e-3 : 250e-3);
            libData.WriteDouble((int)myID.PlateHeight, useMm ? 101.6e-3 : 110e-3);

            // X position = (0.12 + depth2 / 2) / sin Θ, rounded to defaultWeldSize. For example,
            // with the non-Rounding1 series, a 0.3 deep second member at a right angle gives 0.27.
            // At 30° (sin 0.5) it gives 0.54. With parallel members (clamped to 0.1) it gives 2.7.
            libData.WriteDouble((int)myID.ConnectionXposition, Rounding.Mround2(((useMm ? 120.65e-3 : 120e-3) + connectedmember2_beamDepth / 2) / connectedmember2_connection_angle, defaultWeldSize, ""));
            libData.WriteDouble((int)myID.ConnectionTongueLength, useMm ? 101.6e-3 : 110e-3);
            // The tongue width equals the connected member's depth, rounded to the weld-size step.
            // When there is no connected member, it is 0.
            libData.WriteDouble((int)myID.ConnectionTongueWidth, Rounding.Mround2(connected_beamDepth, defaultWeldSize, ""));

            // A tube member gets an oval lid. Every other member gets a rectangular one.
            libData.WriteEnum((int)myID.ConnectionLidShape, isTube ? PlateShapeCode.Oval : PlateShapeCode.Rectangle);
            // Bolted or welded follows the manufacturing preference from the pre-design settings.
            libData.WriteEnum((int)myID.ConnectionType, pDSettings.ManufacturingPreference);
            libData.WriteDouble((int)myID.ConnectionOverlap, useMm ? 101.6e-3 : 100e-3);
            // The lid offset string uses the same scaled-by-1000, one-decimal format as the
            // CreateMyDefine default: "12.7" with Rounding1, "10.0" otherwise.
            libData.WriteString((int)myID.ConnectionLidOffsets, ((useMm ? 12.7e-3 : 10e-3) * 1000).ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
            // The bolt spacing is written to the bolt block's property ID as a single number
            // group.
            libData.WriteObject(BoltSpacingId, NumberGroups.Create(useMm ? 50.8e-3 : 50e-3));

            // Without cleanup, existing plates and welds are not read or changed, so the
            // thicknesses and welds get the plain defaults. Materials are still resolved from the
            // model.
            CleanUpDefaultValues(libData, context, pDSettings, cleanup: false);
        }

        /// <summary>
        /// Validates data for dialog.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="context">Context.</param>
        /// <param name="ret">Validate results.</param>
        /// <returns>True if the data are valid.</returns>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // These properties are hidden in every case: Version, both plate editor payloads, and
            // the plate rotation.
            ret.UnVisibility.Add((int)myID.Version, true);
            ret.UnVisibility.Add((int)myID.GussetPlateData, true);
            ret.UnVisibility.Add((int)myID.LidPlateData, true);
            ret.UnVisibility.Add((int)myID.PlateAngle, true);

            // The shared flag is passed by reference through the sub-library validators. It is
            // reset to false again before the plate block is validated.
            bool isDeafultPlateSize = false;

            // This first weld validation runs for its effect on ret. Its returned message is
            // ignored here, and only the weld-connection branch below checks it.
            weldData.MyValidate(initialize, data, context, ret, ref isDeafultPlateSize);

            var connectedMember = data.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            var operationId = GetOperationID(data);
            // The connected member selection is filtered to the operation's beams plus the members
            // added in this context. The remaining-part option is then forced hidden.
            LibCmdTools.SetFilterForBeam(data, context, operationId, ret, connectedMember, (int)myID.ConnectedMember, true, LibCmdTools.GetAddedMembers(context));
            ret.UnVisibility[(int)myID.RemainingPart] = true;

            // The tongue type controls the extra fields. Standard and BeamSupported keep the lid
            // fields and hide overlap and inside weld length. Any other type hides the lid fields
            // and the lid weld.
            var tonguePlateType = data.ReadEnum<TongueType>((int)myID.ConnectionTongueType);
            if (tonguePlateType == TongueType.Standard || tonguePlateType == TongueType.BeamSupported)
            {
                ret.UnVisibility.Add((int)myID.ConnectionOverlap, true);
                ret.UnVisibility.Add((int)myID.InsideWeldLength, true);
            }
            else
            {
                ret.UnVisibility.Add((int)myID.ConnectionLidThickness, true);
                ret.UnVisibility.Add((int)myID.ConnectionLidOffsets, true);
                ret.UnVisibility.Add((int)myID.ConnectionLidShape, true);

                // OverHang additionally hides the inside weld length, so that field is shown only
                // for tongue types other than Standard, BeamSupported and OverHang.
                if (tonguePlateType == TongueType.OverHang)
                {
                    ret.UnVisibility.Add((int)myID.InsideWeldLength, true);
                }

                ret.UnVisibility.Add((int)myID.WeldDataLid, true);
            }

            ret.UnVisibility[(int)myID.PlateAngle] = true;

            var connectedTo = data.ReadEnum<ConnectedToType>((int)myID.ConnectedTo);
            // The connected-to mode decides which selectors are shown. None and Free build a new
            // gusset plate from the R1 and R2 rules. FixedPlate and FixedMember attach to an
            // existing plate and hide the whole new-plate block.
            switch (connectedTo)
            {
                case ConnectedToType.None:
                case ConnectedToType.Free:
                    // In None and Free modes the fixed-plate selectors and the separate bottom and
                    // side properties are all hidden. The combined R1 and R2 selectors replace
                    // them.
                    ret.UnVisibility.Add((int)myID.Plate, true);
                    ret.UnVisibility.Add((int)myID.Member, true);
                    ret.UnVisibility.Add((int)myID.MemberPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomBeam, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSidePlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideBeam, true);

                    var r1Entity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    var r2Entity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);

                    // A bottom beam or plate gets its selection filtered. With no bottom object,
                    // the shape and rotation fields have nothing to refer to and are hidden.
                    if (r1Entity.PartType == RequiredPartType.Beam)
                    {
                        LibCmdTools.SetFilterForBeam(data, context, operationId, ret, r1Entity, (int)myID.R1Entity);
                    }
                    else if (r1Entity.PartType == RequiredPartType.Plate)
                    {
                        LibCmdTools.SetFilterForPlate(data, context, operationId, ret, r1Entity, (int)myID.R1Entity);
                    }
                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateAngle, true);
                    }

                    // A side beam or plate fixes the plate's position, so the shift field is
                    // hidden. With no side object, the shape fields are hidden, matching ToCM,
                    // which forces a rectangle in that case.
                    if (r2Entity.PartType == RequiredPartType.Beam)
                    {
                        LibCmdTools.SetFilterForBeam(data, context, operationId, ret, r2Entity, (int)myID.R2Entity);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }
                    else if (r2Entity.PartType == RequiredPartType.Plate)
                    {
                        LibCmdTools.SetFilterForPlate(data, context, operationId, ret, r2Entity, (int)myID.R2Entity);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }
                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }


                    // The two shape dimensions only apply to the General shape and are hidden for
                    // every other shape code.
                    if (data.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode) != PlateShapeCode.General)
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }

                    // A free plate hides the connection type and changes a stored Weld value to
                    // Bolt. Validation therefore writes into the data it checks.
                    if (connectedTo == ConnectedToType.Free)
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.ConnectionType, true);
                        // Force bolted connection for a free plate.
                        if (data.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.Weld)
                        {
                            data.WriteEnum((int)myID.ConnectionType, ConnectionType.Bolt);
                        }
                    }

                    break;
                case ConnectedToType.FixedPlate:
                    {
                        // FixedPlate hides the new-plate block, its weld and the member-based
                        // selectors, and shows only the Plate selector.
                        LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);
                        WriteVisibility(ret.UnVisibility, (int)myID.WeldDataPlate, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.Member, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.MemberPlate, true);
                        ret.UnVisibility[(int)myID.R1Entity] = true;
                        ret.UnVisibility[(int)myID.R2Entity] = true;
                        // The plate list is built only when a connected member is selected. With
                        // no member, the Plate selector is left without a filter.
                        if (connectedMember.ActualId > 0)
                        {
                            var constMembers = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
                            // The tolerance 0.08715574274765818 is sin 5°. Plates within that
                            // tolerance of parallel to the member's direction toward the
                            // connection are offered, as FromCM and ToCM find them.
                            if (constMembers != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), constMembers.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList, 0.08715574274765818))
                            {
                                // The current plate selection is filtered against the parallel
                                // plates, the same list FromCM and ToCM build, so the three
                                // methods agree on which plates count.
                                var currentPlate = data.ReadObject<SelectOpCmdProp>((int)myID.Plate);
                                LibCmdTools.SetFilterForPlate(data, context, operationId, ret, currentPlate, (int)myID.Plate, platesAssociatedWithToAttachedMemberList);
                            }
                        }
                    }

                    break;
                case ConnectedToType.FixedMember:
                    {
                        // FixedMember hides the new-plate block, its weld and the Plate selector.
                        // The user then picks a member and one of its plates.
                        LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);
                        WriteVisibility(ret.UnVisibility, (int)myID.WeldDataPlate, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.Plate, true);
                        ret.UnVisibility[(int)myID.R1Entity] = true;
                        ret.UnVisibility[(int)myID.R2Entity] = true;

                        // The member selection is filtered with the connected member passed in.
                        var memberPlateProps = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
                        LibCmdTools.SetFilterForBeam(data, context, operationId, ret, memberPlateProps, (int)myID.Member, true, connectedMember);
                        if (connectedMember.ActualId > 0 && memberPlateProps.ActualId > 0)
                        {
                            var beam1 = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
                            var beam2 = context.ConnectionModel.BeamByOperationId(memberPlateProps.ActualId);
                            // Here only plates of the chosen member are tested, with the default
                            // tolerance of GetParallelPlatesToVector. Their order in the list sets
                            // the 1-based index that MemberPlate stores.
                            if (beam1 != null && beam2 != null && ConnectionModelTools.GetParallelPlatesToVector(beam2.Plates.Values, beam1.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList))
                            {
                                LibCommandItem<TonguePlateData>.SetPlateOfBeamFiltering(data, ret, (int)myID.MemberPlate, platesAssociatedWithToAttachedMemberList);
                            }
                        }

                        break;
                    }

                // Any ConnectedToType other than the four handled here throws. FromCM and ToCM
                // throw for the same values.
                default:
                    throw new NotImplementedException();
            }

            // Centre alignment hides the connection type and the whole bolt block, and calls
            // weldData.SetVisibility(true, ...) as the bolted branch does, whatever connection
            // type is stored.
            if (data.ReadEnum<PositionCode>((int)myID.ConnectionAlignment) == PositionCode.Center)
            {
                ret.UnVisibility[(int)myID.ConnectionType] = true;
                boltsData3.HideAll(ret.UnVisibility);
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }
            else if (data.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.Weld)
            {
                // For a welded connection the bolts are hidden, and a message from the weld
                // validator stops validation with false.
                boltsData3.HideAll(ret.UnVisibility);

                string ret1 = weldData.MyValidate(initialize, data, context, ret, ref isDeafultPlateSize);
                if (!string.IsNullOrEmpty(ret1))
                {
                    ret.Message = ret1;
                    return false;
                }
            }
            else
            {
                weldData.SetVisibility(true, data, ret.UnVisibility);
                // For bolts, the bolt block is validated with plate sizes taken from the
                // cross-section. Its result is not checked here.
                boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.InitSizeByCrossSection, ref isDeafultPlateSize, true);
            }


            isDeafultPlateSize = false;
            // Checks in order: the tongue plate block, the gusset thickness, then the tongue-type
            // fields, then the lid thickness. The first message found is returned with false, and
            // later checks do not run.
            string message = basicPlateData.MyValidate(initialize, data, context, ret, ref isDeafultPlateSize);
            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;

                return false;
            }

            message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.PlateThickness).Thickness, myUnitsProvider);
            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;
                return false;
            }

            // Only Standard parses the lid offsets. Any exception from ParseToOffset, at scale
            // 1.0, is reported as an invalid string format.
            if (tonguePlateType == TongueType.Standard)
            {
                var lidOffsetString = data.ReadString((int)myID.ConnectionLidOffsets);
                try
                {
                    DataHelper.ParseToOffset(lidOffsetString, 1.0);
                }
                catch
                {
                    ret.Message = ConModeler.Properties.Resources.InvalidStringFormat;
                    return false;
                }
            }
            else
            {
                // Types other than Standard need a strictly positive overlap. Zero is rejected
                // with the same negative-value message as a negative number. The inside weld
                // length may be zero but not negative.
                if (data.ReadDouble((int)myID.ConnectionOverlap) <= 0)
                {
                    ret.Message = string.Format(ConModeler.Properties.Resources.NegativeValue, ConModeler.Properties.Resources.Tongue_Overlap);
                    return false;
                }

                if (data.ReadDouble((int)myID.InsideWeldLength) < 0)
                {
                    ret.Message = string.Format(ConModeler.Properties.Resources.NegativeValue, ConModeler.Properties.Resources.InsideWeldLength);
                    return false;
                }
            }

            // The lid thickness is checked for Standard and BeamSupported, the two types that show
            // the lid fields.
            if (tonguePlateType == TongueType.Standard || tonguePlateType == TongueType.BeamSupported)
            {
                message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness, myUnitsProvider);
                if (!string.IsNullOrEmpty(message))
                {
                    ret.Message = message;
                    return false;
                }
            }

            // Only a fully valid result carries the data back through ResData.
            ret.ResData = data;

            return true;
        }

        /// <summary>
        /// No migration steps run for any globalVersion. Stored data is used as it is.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
        }

        /// <summary>
        /// Loads a TonguePlateData command into the property set. Member and plate references are
        /// turned back into operation IDs or list indices that match the filters MyValidate
        /// applies.
        /// </summary>
        public override void FromCM(LibItemData libData, TonguePlateData cmdData, IConnectionEditorContext context)
        {
            // The connected member path becomes an operation ID through ParseBeamPath, and it must
            // be set before the mode-specific lookups below that use it.
            libData.WriteObject((int)myID.ConnectedMember, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.ConnectedMemberPath, context) });
            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);
            libData.WriteEnum((int)myID.ConnectedTo, cmdData.ConnectedTo);
            switch (cmdData.ConnectedTo)
            {
                case ConnectedToType.None:
                case ConnectedToType.Free:
                    // In None and Free modes each of the bottom and side paths is written twice:
                    // once to the separate beam, plate and type properties, and once to the
                    // combined R1 or R2 selector.
                    LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomObjectPath, (int)myID.PlateBottomBeam, (int)myID.PlateBottomPlate, (int)myID.PlateBottomObjType);
                    LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.SideObjectPath, (int)myID.PlateSideBeam, (int)myID.PlateSidePlate, (int)myID.PlateSideObjType);

                    var currentObjectProps = new SelectOpCmdWithFilterSwitchProp();
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomObjectPath, (int)myID.R1Entity, currentObjectProps);
                    var currentObjectProps2 = new SelectOpCmdWithFilterSwitchProp();
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.SideObjectPath, (int)myID.R2Entity, currentObjectProps2);

                    // Only a plate material name of the form "#<id>" is read. For example, "#12"
                    // gives ID 12. Any other name, or none, stores 0.
                    int matId = 0;
                    if (!string.IsNullOrEmpty(cmdData.PlateMaterialName) && cmdData.PlateMaterialName.Substring(0, 1).Equals("#"))
                    {
                        matId = int.Parse(cmdData.PlateMaterialName.Substring(1, cmdData.PlateMaterialName.Length - 1));
                    }

                    var mat = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
                    mat.MatId = matId;
                    libData.WriteObject((int)myID.PlateMaterial, mat);
                    // The thickness arrives in metres and is turned into a plate cross-section
                    // from its value times 1000 with two decimals. For example, 0.012 becomes
                    // "12.00".
                    var thickness = SimpleCssFactory.Plate_T((cmdData.PlateThickness * 1000).ToString("F2"));
                    libData.WriteObject((int)myID.PlateThickness, thickness);
                    libData.WriteDouble((int)myID.PlateWidth, cmdData.PlateWidth);
                    libData.WriteDouble((int)myID.PlateHeight, cmdData.PlateHeight);
                    libData.WriteDouble((int)myID.PlatePositionX, cmdData.PlatePositionX);
                    libData.WriteDouble((int)myID.PlateAngle, cmdData.PlateAngle);

                    libData.WriteEnum((int)myID.PlateShapeCode, cmdData.PlateShapeCode);
                    libData.WriteDouble((int)myID.PlateShapeParam1, cmdData.PlateShapeParam1);
                    libData.WriteDouble((int)myID.PlateShapeParam2, cmdData.PlateShapeParam2);
                    // The gusset weld is only overwritten when the command has one. Otherwise the
                    // existing property value stays.
                    if (cmdData.PlateWeld != null)
                    {
                        MaterialMprlData weldMaterial = ParseMaterial(cmdData.PlateWeld.WeldMaterialName, context.DataWs);
                        WeldDataCmdProp weld = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.PlateWeld.WeldType, Size = cmdData.PlateWeld.Size, Material = weldMaterial };
                        libData.WriteObject((int)myID.WeldDataPlate, weld);
                    }

                    break;
                case ConnectedToType.FixedPlate:
                    {
                        // The chosen plate is stored only if it is among the parallel plates of
                        // the member, found with the same tolerance MyValidate uses. Otherwise the
                        // Plate property keeps its old value.
                        int memberId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
                        if (memberId > 0)
                        {
                            var member = context.ConnectionModel.BeamByOperationId(memberId);
                            if (member != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), member.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList, 0.08715574274765818))
                            {
                                // The part is looked up by the first value parsed from the plate
                                // path. The stored ID combines that part's operation ID and sub-ID
                                // through GetIdentifier.
                                ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out uint beamId, out uint platePartId);
                                IConnectionPart part = context.ConnectionModel.PartByOperationId((int)beamId);
                                if (platesAssociatedWithToAttachedMemberList.Contains<IConnectionPart>(part))
                                {
                                    var plateOp = new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier((uint)part.OperationId, (uint)part.OperationSubId) };
                                    libData.WriteObject((int)myID.Plate, plateOp);
                                }
                            }
                        }

                        break;
                    }

                case ConnectedToType.FixedMember:
                    {
                        int memberToAttachedId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
                        if (memberToAttachedId > 0)
                        {
                            // The plate path gives the owning member's ID and the plate's key. In
                            // this case, connectedMember is the member that owns the plate, and
                            // memberToAttached is the one the tongue belongs to.
                            ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedToPlatePath, out int memberId, out int platePartId);
                            var memberOp = new SelectOpCmdProp { ActualId = memberId };
                            libData.WriteObject((int)myID.Member, memberOp);
                            var memberToAttached = context.ConnectionModel.BeamByOperationId(memberToAttachedId);
                            var connectedMember = context.ConnectionModel.BeamByOperationId(memberId);
                            if (memberToAttached != null && connectedMember != null && ConnectionModelTools.GetParallelPlatesToVector(
                                connectedMember.Plates.Values, memberToAttached.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList))
                            {
                                // A platePartId that is not a plate of that member leaves the
                                // selection unset.
                                connectedMember.Plates.TryGetValue(platePartId, out var plate);
                                // The plate is stored by its position in the parallel-plate list
                                // plus one. ToCM subtracts one again, so the list order must stay
                                // the same between the two calls.
                                int index = platesAssociatedWithToAttachedMemberList.IndexOf(plate);
                                if (index >= 0)
                                {
                                    var plateOp = new SelectOpCmdProp { ActualId = index + 1 };
                                    libData.WriteObject((int)myID.MemberPlate, plateOp);
                                }
                            }
                        }

                        break;
                    }

                default:
                    throw new NotImplementedException();
            }

            // Fields shared by every mode are written after the mode-specific part. The tongue
            // plate block follows through the shared sub-library.
            libData.WriteDouble((int)myID.ConnectionXposition, cmdData.ConnectionXposition);
            libData.WriteDouble((int)myID.ConnectionTongueLength, cmdData.ConnectionTongueLength);
            libData.WriteDouble((int)myID.ConnectionTongueWidth, cmdData.ConnectionTongueWidth);
            libData.WriteDouble((int)myID.ConnectionTongueExcentricity, cmdData.ConnectionTongueExcentricity);

            basicPlateData.FromCM(libData, cmdData, context);

            libData.WriteEnum((int)myID.ConnectionAlignment, cmdData.ConnectionAlignment);
            libData.WriteEnum((int)myID.ConnectionTongueType, cmdData.ConnectionTongueType);
            libData.WriteDouble((int)myID.ConnectionOverlap, cmdData.ConnectionOverlap);

            // The lid thickness is converted the same way as the gusset thickness, from metres to
            // a thickness string times 1000 with two decimals.
            var thickness2 = SimpleCssFactory.Plate_T((cmdData.ConnectionLidThickness * 1000).ToString("F2"));
            libData.WriteObject((int)myID.ConnectionLidThickness, thickness2);
            libData.WriteString((int)myID.ConnectionLidOffsets, cmdData.ConnectionLidOffsets);
            libData.WriteEnum((int)myID.ConnectionLidShape, cmdData.ConnectionLidShape);
            libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);
            // The tongue weld block and the bolt block are delegated to their sub-libraries. The
            // tongue-plate weld and lid weld are rebuilt here from type, size and parsed material.
            weldData.FromCM(libData, cmdData.Weld, context);
            libData.WriteDouble((int)myID.InsideWeldLength, cmdData.InsideWeldLength);

            MaterialMprlData weldMaterial2 = ParseMaterial(cmdData.TonguePlateWeld.WeldMaterialName, context.DataWs);
            WeldDataCmdProp weldProp = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.TonguePlateWeld.WeldType, Size = cmdData.TonguePlateWeld.Size, Material = weldMaterial2 };
            libData.WriteObject((int)myID.WeldDataTonguePlate, weldProp);

            MaterialMprlData weldMaterial3 = ParseMaterial(cmdData.LidWeld.WeldMaterialName, context.DataWs);
            WeldDataCmdProp weldProp2 = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.LidWeld.WeldType, Size = cmdData.LidWeld.Size, Material = weldMaterial3 };
            libData.WriteObject((int)myID.WeldDataLid, weldProp2);

            boltsData3.FromCM(libData, cmdData.Fastening, context);

            // The gusset and lid editor data are taken from ShapeData by part type. When an entry
            // is missing, PlateEditorData.Default is used with its part type set to match.
            var gussetParameters = cmdData.ShapeData?.FirstOrDefault(x => x.PartType == PartType.GussetPlate);
            if (gussetParameters == null)
            {
                gussetParameters = PlateEditorData.Default;
                gussetParameters.PartType = PartType.GussetPlate;
            }

            libData.WriteObject((int)myID.GussetPlateData, gussetParameters);

            var tongueParameters = cmdData.ShapeData?.FirstOrDefault(x => x.PartType == PartType.EndPlate);
            if (tongueParameters == null)
            {
                tongueParameters = PlateEditorData.Default;
                tongueParameters.PartType = PartType.EndPlate;
            }

            libData.WriteObject((int)myID.LidPlateData, tongueParameters);
        }

        /// <summary>
        /// Builds the command from the property set, in the reverse direction of FromCM. It uses
        /// the same parallel-plate lists so that stored IDs and indices turn back into paths.
        /// </summary>
        public override void ToCM(TonguePlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            var connectedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            // The connected member path comes from the stored operation ID through
            // GetBeamPathOrNull.
            cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(connectedMember.ActualId, context);

            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);
            cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>((int)myID.ConnectedTo);
            switch (cmdData.ConnectedTo)
            {
                case ConnectedToType.None:
                case ConnectedToType.Free:
                    // The combined R1 and R2 rules are the source of the bottom and side paths.
                    // The separate bottom and side properties are not read here.
                    var bottomRule = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    cmdData.BottomObjectPath = LibCmdTools.GetObjectPath(context, bottomRule.ActualId, bottomRule.ActualId, bottomRule.PartType);

                    var sideRule = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);
                    cmdData.SideObjectPath = LibCmdTools.GetObjectPath(context, sideRule.ActualId, sideRule.ActualId, sideRule.PartType);

                    cmdData.PlateThickness = libData.ReadObject<PlateMprlData>((int)myID.PlateThickness).Thickness;
                    cmdData.PlateWidth = libData.ReadDouble((int)myID.PlateWidth);
                    cmdData.PlateHeight = libData.ReadDouble((int)myID.PlateHeight);
                    cmdData.PlatePositionX = libData.ReadDouble((int)myID.PlatePositionX);
                    cmdData.PlateAngle = libData.ReadDouble((int)myID.PlateAngle);
                    cmdData.PlateShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode);
                    cmdData.PlateShapeParam1 = libData.ReadDouble((int)myID.PlateShapeParam1);
                    cmdData.PlateShapeParam2 = libData.ReadDouble((int)myID.PlateShapeParam2);
                    // The gusset weld is converted using the workspace design code, as the
                    // tongue-plate and lid welds are further down.
                    LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate), cmdData.PlateWeld, context.DataWs.HeaderData.DesignCode);

                    // With no side object, the plate is always sent as a rectangle, whatever shape
                    // code is stored. The shape fields are hidden in that case.
                    if (sideRule.PartType == RequiredPartType.None)
                    {
                        cmdData.PlateShapeCode = PlateShapeCode.Rectangle;
                    }

                    break;
                case ConnectedToType.FixedPlate:
                    // A plate path is produced only when the member exists and parallel plates are
                    // found. The stored plate ID itself is not checked against that list.
                    if (connectedMember.ActualId > 0)
                    {
                        var constMembers = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
                        if (constMembers != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), constMembers.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList, 0.08715574274765818))
                        {
                            var plateOp = libData.ReadObject<SelectOpCmdProp>((int)myID.Plate);
                            var plateId = plateOp.ActualId;
                            cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(plateId, context);
                        }
                    }

                    break;
                case ConnectedToType.FixedMember:
                    var memberPlateOp = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
                    if (connectedMember.ActualId > 0 && memberPlateOp.ActualId > 0)
                    {
                        var beam1 = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
                        var beam2 = context.ConnectionModel.BeamByOperationId(memberPlateOp.ActualId);
                        if (beam1 != null && beam2 != null && ConnectionModelTools.GetParallelPlatesToVector(beam2.Plates.Values, beam1.GetToConnectionDir().Direction, out List<IPlate> platesAssociatedWithToAttachedMemberList))
                        {
                            var plateOp2 = libData.ReadObject<SelectOpCmdProp>((int)myID.MemberPlate);
                            // MemberPlate holds a 1-based index. A value of 0 or one beyond the
                            // list leaves ConnectedToPlatePath unset.
                            var index = plateOp2.ActualId - 1;
                            if (index >= 0 && index < platesAssociatedWithToAttachedMemberList.Count)
                            {
                                var plate = platesAssociatedWithToAttachedMemberList[index];
                                cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamPath(memberPlateOp.ActualId, plate.Id, context);
                            }
                        }
                    }

                    break;
                default:
                    throw new NotImplementedException();
            }

            cmdData.ConnectionXposition = libData.ReadDouble((int)myID.ConnectionXposition);
            cmdData.ConnectionTongueLength = libData.ReadDouble((int)myID.ConnectionTongueLength);
            cmdData.ConnectionTongueWidth = libData.ReadDouble((int)myID.ConnectionTongueWidth);
            cmdData.ConnectionTongueExcentricity = libData.ReadDouble((int)myID.ConnectionTongueExcentricity);

            // The order matters here. ConPltMaterialName receives whatever PlateMaterialName holds
            // after basicPlateData.ToCM, and only then is PlateMaterialName replaced with the
            // gusset material.
            basicPlateData.ToCM(cmdData, libData, context);
            cmdData.ConPltMaterialName = cmdData.PlateMaterialName;
            var mat = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
            // The gusset material goes out as "#<id>", for example "#7" for ID 7, which FromCM
            // parses back. An ID below 1 sends null.
            if (mat.MatId < 1)
            {
                cmdData.PlateMaterialName = null;
            }
            else
            {
                cmdData.PlateMaterialName = "#" + mat.MatId.ToString();
            }

            cmdData.ConnectionAlignment = libData.ReadEnum<PositionCode>((int)myID.ConnectionAlignment);
            cmdData.ConnectionTongueType = libData.ReadEnum<TongueType>((int)myID.ConnectionTongueType);
            cmdData.ConnectionOverlap = libData.ReadDouble((int)myID.ConnectionOverlap);
            cmdData.ConnectionLidThickness = libData.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness;
            cmdData.ConnectionLidOffsets = libData.ReadString((int)myID.ConnectionLidOffsets);
            cmdData.ConnectionLidShape = libData.ReadEnum<PlateShapeCode>((int)myID.ConnectionLidShape);
            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            weldData.ToCM(cmdData.Weld, libData, context);
            cmdData.InsideWeldLength = libData.ReadDouble((int)myID.InsideWeldLength);
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlate), cmdData.TonguePlateWeld, context.DataWs.HeaderData.DesignCode);
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataLid), cmdData.LidWeld, context.DataWs.HeaderData.DesignCode);
            boltsData3.ToCM(cmdData.Fastening, libData, context);

            // Gusset editor data is only sent in None and Free modes, where a new gusset plate
            // exists. Lid editor data is always appended.
            if (cmdData.ConnectedTo == ConnectedToType.None || cmdData.ConnectedTo == ConnectedToType.Free)
            {
                var gussetPlateParams = libData.ReadObject<PlateEditorData>((int)myID.GussetPlateData);
                cmdData.ShapeData.Add(gussetPlateParams);
            }

            var tonguePlateParams = libData.ReadObject<PlateEditorData>((int)myID.LidPlateData);
            cmdData.ShapeData.Add(tonguePlateParams);
        }

        /// <summary>
        /// Extends the base property map with entries that link weld and thickness properties to
        /// the part types they describe.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            var propertyMap = base.GetPropertyMap();
            // Weld entries: the plate weld goes with the gusset plate, the lid weld with the end
            // plate, and both the tongue-plate weld and TongueWeldId with the tongue plate.
            propertyMap.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataPlate, PartType = SyneLin.Connections.Model.ConnectionPartType.GussetPlate, PropertyType = typeof(WeldDataCmdProp) });
            propertyMap.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataLid, PartType = ConnectionPartType.EndPlate, PropertyType = typeof(WeldDataCmdProp) });
            propertyMap.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataTonguePlate, PartType = ConnectionPartType.TonguePlate, PropertyType = typeof(WeldDataCmdProp) });
            propertyMap.Add(new PropertyMapItem { PropertyID = TongueWeldId, PartType = ConnectionPartType.TonguePlate, PropertyType = typeof(WeldDataCmdProp) });
            // Thickness entries use the same three IDs that CleanUpDefaultValues writes:
            // ConnectionThicknessId for the tongue plate, PlateThickness for the gusset and
            // ConnectionLidThickness for the end plate.
            propertyMap.Add(new PropertyMapItem { PropertyID = ConnectionThicknessId, PartType = ConnectionPartType.TonguePlate, PropertyType = typeof(PlateMprlData) });
            propertyMap.Add(new PropertyMapItem { PropertyID = (int)myID.PlateThickness, PartType = ConnectionPartType.GussetPlate, PropertyType = typeof(PlateMprlData) });
            propertyMap.Add(new PropertyMapItem { PropertyID = (int)myID.ConnectionLidThickness, PartType = ConnectionPartType.EndPlate, PropertyType = typeof(PlateMprlData) });
            return propertyMap;
        }
    }
}

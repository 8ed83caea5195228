/*
 * Defines the library command for a timber member joined through steel plates: a new gusset plate,
 * a tongue plate, a cap (lid) plate, an inserted plate, bolt groups on the tongue and inserted
 * plates, and several welds. CreateMyDefine registers the property set, keyed by the integer
 * values of myID plus the IDs of static sub-library helpers. InitializeOperation fills
 * model-derived defaults and ends by calling CleanUpDefaultValues without cleanup. MyValidate uses
 * the TimberConnectedToType choice to decide which properties are hidden, and it rejects bad
 * values. FromCM and ToCM copy values between the LibItemData property bag and
 * TimberConnectingPlateData, using helper objects that every instance shares.
 */
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.Global;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Definitions;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The fixed Guid attribute gives this command type a stable GUID. The type argument of
    /// LibCommandItem ties the command to TimberConnectingPlateData, which FromCM reads and ToCM
    /// fills.
    /// </summary>
    [System.Runtime.InteropServices.Guid("059FD5AA-8BA8-4de3-9A5E-16659A2F1D6C")]
    public class TimberConnectingPlateLibCmd : LibCommandItem<TimberConnectingPlateData>
    {
        /// <summary>
        /// Passes null as the second base argument. myUnitsProvider, which is not declared here,
        /// gets a new UnitsProvider only when the base left it null, so the plate-thickness checks
        /// in MyValidate have a provider to pass.
        /// </summary>
        public TimberConnectingPlateLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
                myUnitsProvider = new UnitsProvider();
        }

        /// <summary>
        /// Registers every group and property in display order; each call pairs a myID value with a
        /// caption, tooltip, default and unit. Sizes go through
        /// DefaultSizeHelper.GetClosestDefaultSize with the context's rounding, so the defaults
        /// shown depend on that setting. Several defaults set here are replaced later:
        /// InitializeOperation rewrites plate and tongue sizes, the cap position and the bolt rows,
        /// while CleanUpDefaultValues and FromCM write thicknesses, material and welds.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // The rounding preference that every GetClosestDefaultSize call below snaps its metre
            // value to.
            PreferredRounding precisionRoundParams = myContextProvider.ActualContext.Rounding;

            // plate thickness list
            double thickness1 = DefaultSizeHelper.GetClosestDefaultSize(-0.045, precisionRoundParams);
            // Despite the heading comment, these seven values are not used as plate thicknesses.
            // They feed the bolt row and column strings below and the default bolt end offset of
            // the inserted plate. Two of the inputs (-0.045 and -0.05) are negative and keep their
            // sign in the row strings.
            double thickness2 = DefaultSizeHelper.GetClosestDefaultSize(-0.05, precisionRoundParams);
            double thickness3 = DefaultSizeHelper.GetClosestDefaultSize(0.03, precisionRoundParams);
            double thickness4 = DefaultSizeHelper.GetClosestDefaultSize(0.035, precisionRoundParams);
            double thickness5 = DefaultSizeHelper.GetClosestDefaultSize(0.045, precisionRoundParams);
            double thickness6 = DefaultSizeHelper.GetClosestDefaultSize(0.06, precisionRoundParams);
            double thicknessCap = DefaultSizeHelper.GetClosestDefaultSize(0.05, precisionRoundParams);

            // rows and cols
            NumberGroups rows1 = NumberGroups.Create(new string[] { $"{thicknessCap}", $"{thickness2}*2" });
            // Each entry is a number, optionally followed by a "*n" suffix. If the rounded values
            // are 0.05 and -0.05, rows1 becomes "0.05" and "-0.05*2"; the metric tongue rows that
            // InitializeOperation later writes, ValueCount.Create(0.05, 1) and
            // ValueCount.Create(-0.05, 2), use the same numbers. rows1/cols1 are the tongue-plate
            // bolt defaults and rows2/cols2 the inserted-plate ones.
            NumberGroups cols1 = NumberGroups.Create(new string[] { $"{thickness4}" });
            NumberGroups rows2 = NumberGroups.Create(new string[] { $"{thickness5}", $"{thickness1}*2" });
            NumberGroups cols2 = NumberGroups.Create(new string[] { $"{thickness6}*3" });

            // get default setting data for new weld
            var wizSetting = SettingsStorage.ReadData<WizardSettings>();
            // Weld material defaults come from the stored wizard settings. They are dropped when
            // there is no provider or no project data. They are replaced by WizardSettings.Default
            // for the project's design code when nothing is stored or the stored code differs.
            // With wizSetting null, the three weld objects registered further down start with a
            // null material; otherwise each takes DefaultWeldingMaterial.IdMprl.
            if (myContextProvider == null || myContextProvider.ActualContext.DataWs == null)
                wizSetting = null;
            else
            {
                var designCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizSetting == null || designCode != wizSetting.DesignCode)
                    wizSetting = WizardSettings.Default(designCode);
            }

            // Main
            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_TimberConnectingPlateHeader, string.Empty);

            // The connected timber member selection. InitializeOperation sets its ActualId to the
            // first ended beam with a timber section (0 when there is none), and MyValidate
            // filters it using the list of added members.
            def.AddObject<SelectOpCmdProp>((int)myID.ConnectedMember, Resources.CPLT_TimberMember, Resources.Tongue_ConnectedMemberTT, new SelectOpCmdProp(), true);
            // MyValidate hides RemainingPart on every pass, but FromCM and ToCM still copy it.
            def.AddEnum<AddedMemberPartCode>((int)myID.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.None, LibCmdDefines.AddedMemberPartPlusMininusDefine);
            // This value picks the branch in MyValidate, FromCM and ToCM. Beam and Column use the
            // new gusset plate, Plate and Member select an existing plate, and Tongue hides both
            // the gusset and tongue groups. ToCM handles Tongue together with Member, and any
            // value outside the four cases throws NotImplementedException.
            def.AddEnum<TimberConnectedToType>((int)myID.TimberConnectedToType, Resources.ConnectedTo, Resources.Tongue_ConnectedToTT, TimberConnectedToType.Beam, LibCmdDefines.TCPL_DefConnectedToNN2xEFList);

            // New gusset plate
            def.AddObject<SelectOpCmdProp>((int)myID.Plate, Resources.Guss_Plates, Resources.Guss_PlatesTT, new SelectOpCmdProp(), true);
            // MyValidate leaves Plate visible only for the Plate choice, and Member and
            // MemberPlate only for the Member choice. MemberPlate stores a 1-based position in a
            // list of parallel plates, not an operation id.
            def.AddObject<SelectOpCmdProp>((int)myID.Member, Resources.Guss_Members, Resources.Guss_MembersTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.MemberPlate, Resources.Guss_MemberPlates, Resources.Guss_MemberPlatesTT, new SelectOpCmdProp(), true);
            // One material for all connecting plates, filtered to steel. CleanUpDefaultValues
            // replaces its MatId from the model, and ToCM turns it into a "#id" name.
            def.AddObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral, Resources.MaterialCaption, Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp() { Filter = MaterialType.TypeSteel, DefaultValue = true }, true);

            def.AddGroupe((int)myID.PlateGroup, Resources.Tongue_NewGussetPlate, string.Empty);
            // Every branch of MyValidate hides the bottom and side type/selection properties: Beam
            // and Column through WriteVisibility, the other types through newGussetPlateEnums.
            // MyValidate, FromCM and ToCM read these choices from R1Entity and R2Entity instead.
            def.AddEnum<RequiredPartType>((int)myID.PlateBottomObjType, Resources.Guss_BottomObjType, Resources.Guss_BottomObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateBottomBeam, Resources.Guss_BottomObject, Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateBottomPlate, Resources.Guss_BottomObject, Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true);

            def.AddEnum<RequiredPartType>((int)myID.PlateSideObjType, Resources.Guss_SideObjType, Resources.Guss_SideObjTypeTT, RequiredPartType.None, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateSideBeam, Resources.Guss_SideObject, Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.PlateSidePlate, Resources.Guss_SideObject, Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true);

            // Each entity carries its own RequiredPartType switch plus the serialized option list,
            // so one property holds both the beam/plate/none choice and the selected id. R1Entity
            // defaults to Beam and R2Entity to None.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity, Resources.Guss_BottomObject, Resources.Guss_BottomObjTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true,
                TypeUnit.No, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity, Resources.Guss_SideObject, Resources.Guss_SideObjTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.None }, true,
                TypeUnit.No, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            // Starts as SimpleCssFactory.Plate_T("0"); the working value is written by
            // WritePlateThickness in CleanUpDefaultValues or FromCM.
            def.AddObject<PlateMprlData>((int)myID.NewGussetPlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            // InitializeOperation replaces these two defaults with 0.180 by 0.090, or 0.1778 by
            // 0.0889 with feet rounding.
            def.AddDouble((int)myID.PlateWidth, Resources.Cmd_Width, Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.16, precisionRoundParams), TypeUnit.Length);
            def.AddDouble((int)myID.PlateHeight, Resources.Cmd_Depth, Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.08, precisionRoundParams), TypeUnit.Length);
            def.AddDouble((int)myID.PlatePositionX, Resources.CPLT_ShiftOfPlate, Resources.Guss_ShiftingTT, 0.0, TypeUnit.Length);
            // Registered and transferred by FromCM and ToCM, but MyValidate hides it on every
            // pass.
            def.AddDouble((int)myID.PlateAngle, Resources.Cmd_Beam_Rotation, Resources.Tongue_InclinationTT, 0.0, TypeUnit.Angle);
            def.AddEnum<PlateShapeCode>((int)myID.PlateShapeCode, Resources.ShapeCaption, Resources.Guss_PltShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.PlateShapeCodeDefine);
            // MyValidate leaves D1 and D2 visible only for Beam or Column, when both the bottom
            // and side objects are a beam or a plate, and only when the shape reads as
            // PlateShapeCode.Rectangular.
            def.AddDouble((int)myID.PlateShapeParam1, Resources.Cmd_Dimension_D1, Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, precisionRoundParams), TypeUnit.Length);
            def.AddDouble((int)myID.PlateShapeParam2, Resources.Cmd_Dimension_D2, Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, precisionRoundParams), TypeUnit.Length);
            // MyValidate rewrites Welded to Bolted for the Column type, and it hides
            // ConnectionType at the start of every validation.
            def.AddEnum<ConnectionType>((int)myID.ConnectionType, Resources.ConnectionType, Resources.Tongue_PlateConnectionTypeTT, ConnectionType.Bolted, LibCmdDefines.DefConnectionTypeBoltWeld);

            // Tongue plate
            def.AddGroupe((int)myID.TonguePlateGroup, Resources.CPLT_TonguePlate, Resources.CPLT_TonguePlate);
            // The shared PlateDataSubLib adds its tongue-plate properties under this group, ahead
            // of the thickness below. MyValidate copies TonguePlateThickness into the raw property
            // 151 before calling that helper's MyValidate.
            basicPlateData.AddMyDefine(def, SyneLin.Connections.Data.PlateEditor.PartType.TonguePlate, myContextProvider.ActualContext, myUnitsProvider);
            def.AddObject<PlateMprlData>((int)myID.TonguePlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            // The tongue type steers validation. WeldedLidPlate requires lid offsets that parse.
            // The other types require a positive overlap and a non-negative inside weld length.
            // Both lid types also have the cap thickness checked.
            def.AddEnum<TimberTonguePlateType>((int)myID.TimberTonguePlateType, Resources.CPLT_Plate_type, Resources.CPLT_TonguePlateType, TimberTonguePlateType.BoltedLidPlate, LibCmdDefines.TCPL_TongueTypeDefine);
            // With Centre alignment, MyValidate hides the tongue-plate bolt group and the
            // connection type, and it skips validation of those bolts.
            def.AddEnum<PositionCode>((int)myID.ConnectionAlignment, Resources.Guss_Alignment, Resources.Tongue_AlignmentTT, PositionCode.Front, LibCmdDefines.FrontRearCentreDefine);
            def.AddDouble((int)myID.ConnectionTongueLength, Resources.Tongue_Length, Resources.Tongue_LengthTT, DefaultSizeHelper.GetClosestDefaultSize(0.08, precisionRoundParams), TypeUnit.Length);
            // Unlike its neighbours, this 0.16 is not snapped to a default size.
            // InitializeOperation writes 0.180 (0.1778 with feet rounding) over it, and writes the
            // tongue length as 0.080 (0.0762).
            def.AddDouble((int)myID.ConnectionTongueWidth, Resources.Tongue_Width, Resources.Tongue_WidthTT, 0.16, TypeUnit.Length);
            // MyValidate hides the overlap, yet still rejects a value of zero or less for every
            // tongue type except WeldedLidPlate.
            def.AddDouble((int)myID.ConnectionOverlap, Resources.Tongue_Overlap, Resources.Tongue_OverlapTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, precisionRoundParams), TypeUnit.Length);
            def.AddDouble((int)myID.ConnectionTongueExcentricity, Resources.Tongue_Excentricity, Resources.Tongue_ExcentricityTT, 0.0, TypeUnit.Length);

            // Cap plate        
            def.AddGroupe((int)myID.CapPlateGroup, Resources.CPLT_CapPlate, Resources.CPLT_CapPlate);
            // Lid thickness goes through PlateDataSubLib.ValidatePlateThickness only for the
            // bolted and welded lid tongue types.
            def.AddObject<PlateMprlData>((int)myID.ConnectionLidThickness, Resources.ThicknessCaption, Resources.Tongue_LidThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            // InitializeOperation replaces this with 0.095 (0.09525 with feet rounding) plus half
            // the heading beam's height, rounded up.
            def.AddDouble((int)myID.ConnectionXposition, Resources.Cmd_PositionX, Resources.CPLT_CutOfEndedBeam_distance, DefaultSizeHelper.GetClosestDefaultSize(0.22, precisionRoundParams), TypeUnit.Length);
            def.AddEnum<PlateShapeCode>((int)myID.ConnectionLidShape, Resources.Tongue_LidShape, Resources.Tongue_LidShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.ShapeCodeRectCircleDefine);
            // The converter is named by an assembly-and-type string rather than a type reference,
            // so renaming or moving that class also needs this string changed. For WeldedLidPlate,
            // MyValidate rejects any text that DataHelper.ParseToOffset throws on.
            def.AddString((int)myID.ConnectionLidOffsets, Resources.Tongue_LidOffsets, Resources.Tongue_LidOffsetsTT, "0",
                TypeUnit.Length, "ConModeler ConModeler.ConnectionPlugIn.View.OffsetStringConverter1000", "default");

            // Inserted plate
            def.AddGroupe((int)myID.InsertedPlateGroup, Resources.CPLT_InsertedPlate, Resources.CPLT_InsertedPlate);
            // The inserted-plate thickness, type and surface offset are copied by FromCM and ToCM
            // for every connected-to type.
            def.AddObject<PlateMprlData>((int)myID.InsertedPlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
            def.AddEnum<TimberInsertedPlateType>((int)myID.TimberInsertedPlateType, Resources.CPLT_Plate_type, Resources.CPLT_InsertedPlateType, TimberInsertedPlateType.BoltedInsertedPlate, LibCmdDefines.TimberInsertedPlateType);
            def.AddDouble((int)myID.InsertedPlateSurfaceOffset, Resources.CPLT_SurfaceOffset, Resources.CPLT_SurfaceOffset, 0.0, TypeUnit.Length);

            // Bolts on tongue plate
            def.AddGroupe((int)myID.BoltGroupOnTonguePlate, Resources.CPLT_BoltsOnTonguePlt, Resources.CPLT_BoltsOnTonguePlt);
            // The helper built with ShiftId + 100 registers the tongue-plate bolt properties, with
            // rows1 and cols1 as the default layout and row positions as the header type.
            boltsDataOnTonguePlate.AddMyDefine(def, Fastener.Bolt, precisionRoundParams, ConnectorsSubLibCmd3.HeaderType.RowsPositions, rows1, cols1, false, 0, 0);

            // Bolts on inserted plate
            def.AddGroupe((int)myID.BoltGroupOnInsertedPlate, Resources.CPLT_BoltsOnInsertedPlt, Resources.CPLT_BoltsOnInsertedPlt);
            // The helper built with ShiftId + 200 does the same for the inserted plate, defaulting
            // to rows2 and cols2.
            boltsDataOnInsertedPlate.AddMyDefine(def, Fastener.Bolt, precisionRoundParams, ConnectorsSubLibCmd3.HeaderType.RowsPositions, rows2, cols2, false, 0, 0);
            // Defaults to thickness3, the rounded 0.03. InitializeOperation then writes 0.035, or
            // 1.375 × 0.0254 with feet rounding.
            def.AddDouble((int)myID.InsertedPlateBoltEndOffset, Resources.CPLT_BEO, Resources.CPLT_BEO, thickness3, TypeUnit.Length);

            // shear data on tongue plate
            def.AddGroupe((int)myID.ShearGroup, Resources.CPLT_ShearOnBgrids, Resources.CPLT_ShearOnBgrids);
            // One thread flag and one shear-transfer type serve both bolt groups. MyValidate and
            // FromCM push these values into both ConnectorsSubLibCmd3 instances through
            // SetShearProperties.
            def.AddBool((int)myID.ShearPlaneThread, Resources.ShearPlaneThread, Resources.ShearPlaneThreadTT, true);
            def.AddEnum<BoltShearType>((int)myID.BoltShearType, Resources.Cmd_Bolt_ShearForceTransfer, Resources.Cmd_Bolt_ShearForceTransferTT, BoltShearType.ShearDev, LibCmdDefines.BoltShearTypes);


            // data on welds
            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, string.Empty);
            // Tongue to Gusset plate weld
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate, Resources.CPLT_NewGussPltWeld, Resources.CPLT_NewGussPltWeld, new WeldDataCmdProp()
            {
                WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet,
                Size = 0,
                Material = wizSetting == null ? null : wizSetting.DefaultWeldingMaterial.IdMprl
            }, true);

            // Tongue plate to Lid plate weld
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlateToCap, Resources.CPLT_TongutToCapWeld, Resources.CPLT_TongutToCapWeld, new WeldDataCmdProp()
            {
                WeldType = WeldDataCmdProp.WeldTypeCode.Bevel,
                Size = 0,
                Material = wizSetting == null ? null : wizSetting.DefaultWeldingMaterial.IdMprl
            }, true);

            // data on weld Inside line
            def.AddDouble((int)myID.InsideWeldLength, Resources.InsideWeldLength, Resources.Tongue_InsideWeldLengthTT, 0.0, TypeUnit.Length);

            // Inserted plate to Lid plate weld
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataInsertedPlateToCap, Resources.CPLT_InsertedPltToCapWeld, Resources.CPLT_InsertedPltToCapWeld, new WeldDataCmdProp()
            {
                WeldType = WeldDataCmdProp.WeldTypeCode.Bevel,
                Size = 0,
                Material = wizSetting == null ? null : wizSetting.DefaultWeldingMaterial.IdMprl
            }, true);

            // The three weld objects registered just above start with size 0. This sub-library
            // then adds the tongue-to-plate weld, which FromCM and ToCM exchange through
            // cmdData.Weld.
            weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Bevel, Resources.Tongue_WeldTongue_Plate, Resources.TongueToPlateWeldTT, true, myContextProvider.ActualContext);

            // Three plate-editor objects, one per PartType, each starting with an empty operation
            // list and zero edges. MyValidate hides all three. FromCM replaces them from
            // cmdData.ShapeData or PlateEditorData.Default, and ToCM appends them back.
            def.AddObject<PlateEditorData>((int)myID.GussetPlateData, Resources.PlateEditor, string.Empty, new PlateEditorData()
            {
                PartType = SyneLin.Connections.Data.PlateEditor.PartType.Plate,
                Operations = new List<object>(),
                CountEdge = 0,
                IsWeldEdge = false
            }, true);

            def.AddObject<PlateEditorData>((int)myID.LidPlateData, Resources.PlateEditor, string.Empty, new PlateEditorData()
            {
                PartType = SyneLin.Connections.Data.PlateEditor.PartType.LidPlate,
                Operations = new List<object>(),
                CountEdge = 0,
                IsWeldEdge = false
            }, true);

            def.AddObject<PlateEditorData>((int)myID.InsertedPlateData, Resources.PlateEditor, string.Empty, new PlateEditorData()
            {
                PartType = SyneLin.Connections.Data.PlateEditor.PartType.InsertedPlate,
                Operations = new List<object>(),
                CountEdge = 0,
                IsWeldEdge = false
            }, true);
        }

        /// <summary>
        /// These fields are static, so one helper of each kind is shared by every instance of this
        /// command and by every call; anything a helper keeps between calls is shared as well.
        /// </summary>
        static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.0);
        static WeldSubLibCmd weldData = new WeldSubLibCmd();
        /// <summary>
        /// The second argument is 1100 here and 1200 below, both above every myID value (0 to 64).
        /// ShiftId is a const, so using it in these static initializers does not depend on field
        /// order.
        /// </summary>
        static ConnectorsSubLibCmd3 boltsDataOnTonguePlate = new ConnectorsSubLibCmd3(PolarInputType.Corner, ShiftId + 100);
        static ConnectorsSubLibCmd3 boltsDataOnInsertedPlate = new ConnectorsSubLibCmd3(PolarInputType.Corner, ShiftId + 200);

        /// <summary>
        /// Enum.GetValues lists myID in value order, which is declaration order because no member
        /// has an explicit value. Skipping 6 and taking 17 yields PlateGroup through PlateWeldType,
        /// values 6 to 22. Inserting, removing or reordering members before PlateWeldType shifts
        /// this window without any error.
        /// </summary>
        private static readonly myID[] newGussetPlateEnums = ((myID[]) System.Enum.GetValues(typeof(myID)))
            .Skip(6).Take(17)
            .ToArray();

        /// <summary>
        /// These tongue-plate properties are hidden when the member connects to a Tongue. The list
        /// includes ConnectionXposition, even though that property is registered under the cap
        /// plate group.
        /// </summary>
        private static readonly List<myID> tonguePlateEnums = new List<myID>()
        {
            myID.TonguePlateGroup,
            myID.TonguePlateThickness,
            myID.ConnectionXposition,
            myID.ConnectionAlignment,
            myID.TimberTonguePlateType,
            myID.ConnectionTongueLength,
            myID.ConnectionTongueWidth,
            myID.ConnectionTongueExcentricity,
            myID.BoltGroupOnTonguePlate
        };

        /// <summary>
        /// Base for the bolt sub-library arguments; see the two ConnectorsSubLibCmd3 fields.
        /// </summary>
        private const int ShiftId = 1000;

        /// <summary>
        /// Each member's implicit value (0 to 64) is the integer property ID used by the def.Add
        /// calls, by every Read and Write on LibItemData, by the visibility keys and by
        /// GetPropertyMap. Changing the member order changes those IDs, and it also changes the
        /// newGussetPlateEnums window.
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
            NewGussetPlateMaterial,
            NewGussetPlateThickness,
            PlateWidth,
            PlateHeight,
            PlatePositionX,
            PlateAngle,
            PlateShapeCode,
            PlateShapeParam1,
            PlateShapeParam2,
            PlateWeldType,
            PlateWeldSize,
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
            WeldDataNewGussetPlate,
            WeldDataLid,
            WeldDataTonguePlateToCap,
            GussetPlateData,
            LidPlateData,
            WeldGroup,
            RemainingPart,
            R1Entity,
            R2Entity,
            TonguePlateGroup,
            CapPlateGroup,
            InsertedPlateGroup,
            TimberConnectedToType,
            BoltGroupOnTonguePlate,
            BoltGroupOnInsertedPlate,
            ShearGroup,
            ShearPlaneThread,
            BoltShearType,
            TimberTonguePlateType,
            InsertedPlateThickness,
            TimberInsertedPlateType,
            InsertedPlateBoltEndOffset,
            InsertedPlateSurfaceOffset,
            InsertedPlateData,
            WeldDataInsertedPlateToCap,
            ConnectingPlateMaterialGeneral,
            TonguePlateThickness
        }


        /// <summary>
        /// Derives defaults from the model: the plate material, four plate thicknesses, and three
        /// weld types and sizes. With cleanup true it looks up this operation's gusset, tongue,
        /// inserted and cap plates, rounds their thicknesses up, writes them back onto the plates,
        /// and resizes their welds. With cleanup false it writes fixed defaults. Results go into
        /// libData under the thickness, material and weld IDs.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract dataWs = null;
            // context may be null
            if (context != null)
            {
                dataWs = context.DataWs;
            }

            // Feet rounding switches every fallback to its imperial value: for example, the
            // default thickness becomes 0.0127 instead of 0.01 and the gusset weld 0.00635 instead
            // of 0.004.
            bool isFeet = pDSettings.PreferredRounding == PreferredRounding.Feet;
            // The operation id filters beams and plates. The heading beam is the first beam of
            // this operation without a timber section, and it is null when every such beam is
            // timber.
            int currentOperationId = GetOperationID(libData);

            // heading beam
            var headingBeam = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)
                                            && !b.IsTimberSection()).ToList()?.FirstOrDefault();

            // plate thicknesses
            double defaultThickness = isFeet ? 0.0127 : 0.01;
            // With cleanup false, all four stay at defaultThickness, so a metric
            // InitializeOperation writes 0.01 for each. The cleanup path falls back to 0.012
            // instead.
            double gussetThickness = defaultThickness;
            double tongueThickness = defaultThickness;
            double insertedThickness = defaultThickness;
            double capThickness = defaultThickness;
            int matID = 0;
            // matDef is read once; when no gusset plate is found, it is written back with the
            // MatId chosen below.
            MatOpCmdProp matDef = libData.ReadObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral);
            // message holds a material name, not a user message. It is parsed into the weld
            // material when the model has no plate.
            string message = "";

            // material of base beam
            var plate = headingBeam?.Plates.Values.FirstOrDefault();
            // Material source order: first the heading beam's first plate, then the first steel
            // plate anywhere in the connection model.
            plate = plate ?? context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.Material is IMatSteel);

            if (plate != null)
            {
                matID = plate.Material.Id;
                message = plate.Material.Name;
            }
            else
            {
                //for connections where is no heading member, like column with purlin
                var steelMatFromProjectData = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.TypeSteel);
                // Without any plate, the first steel material in the project data supplies the id
                // and name. When there is no such material, the id stays at matDef.MatId.
                matID = steelMatFromProjectData?.IdMprl?.Id ?? matDef.MatId;
                message = steelMatFromProjectData.ReadMprlName();
            }

            matDef.MatId = matID;

            IPlate gusset = null;
            IPlate tongue = null;
            IPlate inserted = null;
            IPlate cap = null;

            // weld
            WeldDataCmdProp.WeldTypeCode WeldDataNewGussetPlate_wType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            // Weld fallbacks for cleanup off or a missing plate: gusset welds are DoubleFillet
            // 0.004 (0.00635 feet), and tongue and inserted welds are Bevel with size 0.
            double WeldDataNewGussetPlate_wSize = isFeet ? 0.00635 : 0.004;
            WeldDataCmdProp.WeldTypeCode WeldDataTonguePlateToCap_wType = WeldDataCmdProp.WeldTypeCode.Bevel;
            double WeldDataTonguePlateToCap_wSize = 0;
            WeldDataCmdProp.WeldTypeCode WeldDataInsertedPlateToCap_wType = WeldDataCmdProp.WeldTypeCode.Bevel;
            double WeldDataInsertedPlateToCap_wSize = 0;

            // create cleanup & fit to structure
            if (cleanup)
            {
                // gusset plate cleanup
                gusset = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault
                    (p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.Plate);
                // The gusset is the first plate with this operation id and PartType Plate. A
                // missing plate or a zero thickness gives 0.012 (0.0127 with feet rounding).
                // Otherwise the thickness goes through Rounding.Mround2 in "up" mode with the
                // plate-thickness precision.
                gussetThickness = gusset == null || gusset.Thickness == 0
                    ? isFeet ? 0.0127 : 0.012
                    : Rounding.Mround2(gusset.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");

                if (gusset != null)
                {
                    // The rounded value is written onto the model plate, so this method changes
                    // the connection model as well as libData.
                    gusset.Thickness = gussetThickness;
                    // The welds of this operation on the gusset get one size, the first item
                    // returned by CalculateCleanUpWeldSize, and every weld in the list is set to
                    // it.
                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, gusset, true).Item1;
                    var meas = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                    WeldDataNewGussetPlate_wSize = meas.Item1;
                    welds?.ForEach(w =>
                    {
                        w.Size = WeldDataNewGussetPlate_wSize;
                    });
                    var w2 = welds?.FirstOrDefault();
                    // The first weld's type is kept only when its integer value is a defined
                    // WeldTypeCode. An empty or null list, or an unknown type, records size 0 and
                    // NotSpecified, even though the model welds have already been given the
                    // computed size.
                    if (w2 != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w2.WeldType))
                        WeldDataNewGussetPlate_wType = (WeldDataCmdProp.WeldTypeCode)w2.WeldType;
                    else
                    {
                        WeldDataNewGussetPlate_wSize = 0;
                        WeldDataNewGussetPlate_wType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }

                // tongue plate cleanup
                tongue = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault
                    (p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.TonguePlate);
                // The tongue plate goes through the same steps as the gusset, matched by PartType
                // TonguePlate, and its welds fill the tongue-to-cap weld values.
                tongueThickness = tongue == null || tongue.Thickness == 0
                    ? isFeet ? 0.0127 : 0.012
                    : Rounding.Mround2(tongue.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");

                if (tongue != null)
                {
                    tongue.Thickness = tongueThickness;
                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, tongue, true).Item1;
                    var meas = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                    WeldDataTonguePlateToCap_wSize = meas.Item1;
                    welds?.ForEach(w =>
                    {
                        w.Size = WeldDataTonguePlateToCap_wSize;
                    });
                    var w2 = welds?.FirstOrDefault();
                    if (w2 != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w2.WeldType))
                        WeldDataTonguePlateToCap_wType = (WeldDataCmdProp.WeldTypeCode)w2.WeldType;
                    else
                    {
                        WeldDataTonguePlateToCap_wSize = 0;
                        WeldDataTonguePlateToCap_wType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }

                // inserted plate cleanup
                inserted = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault
                    (p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.InsertedPlate);
                // The same steps again for PartType InsertedPlate, feeding the inserted-to-cap
                // weld values.
                insertedThickness = inserted == null || inserted.Thickness == 0
                    ? isFeet ? 0.0127 : 0.012
                    : Rounding.Mround2(inserted.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");

                if (inserted != null)
                {
                    inserted.Thickness = insertedThickness;
                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, inserted, true).Item1;
                    var meas = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                    WeldDataInsertedPlateToCap_wSize = meas.Item1;
                    welds?.ForEach(w =>
                    {
                        w.Size = WeldDataInsertedPlateToCap_wSize;
                    });
                    var w2 = welds?.FirstOrDefault();
                    if (w2 != null && System.Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w2.WeldType))
                        WeldDataInsertedPlateToCap_wType = (WeldDataCmdProp.WeldTypeCode)w2.WeldType;
                    else
                    {
                        WeldDataInsertedPlateToCap_wSize = 0;
                        WeldDataInsertedPlateToCap_wType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }

                // cap plate cleanup
                cap = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault
                    (p => p.OperationId == currentOperationId && (int)p.PartType == (int)SyneLin.Connections.Data.PlateEditor.PartType.LidPlate);
                // For the cap (LidPlate), only the thickness is handled; no weld is looked up or
                // resized here.
                capThickness = cap == null || cap.Thickness == 0
                    ? isFeet ? 0.0127 : 0.012
                    : Rounding.Mround2(cap.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
                if (cap != null)
                    cap.Thickness = capThickness;
            }

            //thicknesses
            LibItemDataExtensions.WritePlateThickness(libData, gussetThickness, (int)myID.NewGussetPlateThickness);
            // All four thicknesses are written whether or not cleanup ran.
            LibItemDataExtensions.WritePlateThickness(libData, tongueThickness, (int)myID.TonguePlateThickness);
            LibItemDataExtensions.WritePlateThickness(libData, insertedThickness, (int)myID.InsertedPlateThickness);
            LibItemDataExtensions.WritePlateThickness(libData, capThickness, (int)myID.ConnectionLidThickness);

            //material
            if (gusset == null)
            {
                // Without a gusset plate, the chosen MatId is stored; with one, the gusset's own
                // material is written instead.
                libData.WriteObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral, matDef);
            }
            else
            {
                libData.WriteMaterial(gusset.Material, (int)myID.ConnectingPlateMaterialGeneral);
            }

            // welds
            if (plate != null)
            {
                // With a material source plate, each weld is written against its own plate, or
                // against that source plate when its own was not found.
                libData.WriteWeld(WeldDataNewGussetPlate_wType, WeldDataNewGussetPlate_wSize, gusset ?? plate, dataWs, (int)myID.WeldDataNewGussetPlate);
                libData.WriteWeld(WeldDataTonguePlateToCap_wType, WeldDataTonguePlateToCap_wSize, tongue ?? plate, dataWs, (int)myID.WeldDataTonguePlateToCap);
                libData.WriteWeld(WeldDataInsertedPlateToCap_wType, WeldDataInsertedPlateToCap_wSize, inserted ?? plate, dataWs, (int)myID.WeldDataInsertedPlateToCap);
            }
            else
            {
                // No plate in the model: the weld material is parsed from the project steel name
                // held in message.
                var codestandard = context.DataWs.HeaderData.DesignCode;

                var mat = LibCmdTools.ParseMaterial(message, dataWs);

                // For the CSN_EN_2005 and CSN_P_73_1401 codes with a parsed material, all three
                // weld objects are replaced with the type, size and material worked out above.
                if ((codestandard == CodeType.CSN_EN_2005 || codestandard == CodeType.CSN_P_73_1401) && mat != null)
                {
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate, new WeldDataCmdProp()
                    {
                        WeldType = WeldDataNewGussetPlate_wType,
                        Size = WeldDataNewGussetPlate_wSize,
                        Material = mat
                    });
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlateToCap, new WeldDataCmdProp()
                    {
                        WeldType = WeldDataTonguePlateToCap_wType,
                        Size = WeldDataTonguePlateToCap_wSize,
                        Material = mat
                    });
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataInsertedPlateToCap, new WeldDataCmdProp()
                    {
                        WeldType = WeldDataInsertedPlateToCap_wType,
                        Size = WeldDataInsertedPlateToCap_wSize,
                        Material = mat
                    });
                }
                else
                {
                    // Otherwise only the sizes change; the stored weld types and materials, such
                    // as the wizard default from CreateMyDefine, are kept.
                    var weld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate);
                    weld.Size = WeldDataNewGussetPlate_wSize;
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate, weld);
                    weld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlateToCap);
                    weld.Size = WeldDataTonguePlateToCap_wSize;
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlateToCap, weld);
                    weld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataInsertedPlateToCap);
                    weld.Size = WeldDataInsertedPlateToCap_wSize;
                    libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataInsertedPlateToCap, weld);
                }
            }
        }

        /// <summary>
        /// Sets first-time values from the connection model: the connected timber member, the
        /// heading beam as bottom object, plate and tongue sizes, the cap position and both bolt
        /// layouts. It finishes with CleanUpDefaultValues without cleanup. cmdData must be a
        /// TimberConnectingPlateData, because its fastening members are written through the cast
        /// result.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            var data = cmdData as TimberConnectingPlateData;

            var roundings = InitializeOperationTools.GetRoundings(pDSettings);

            int currentOperationId = GetOperationID(libData);
            // find parent beam selection

            var beams = InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId);
            // The connected member is the first ended beam of this operation with a timber
            // section. It is 0 when there is none or the list is null.
            int identifier = beams?.FirstOrDefault(b => b.IsTimberSection())?.OperationId ?? 0;
            libData.WriteObject<SelectOpCmdProp>((int)myID.ConnectedMember, new SelectOpCmdProp() { ActualId = identifier });

            // The previous bottom selection is read before it is overwritten below. Its beam,
            // statMemb, is used only as the height source when there is no heading beam.
            var r1Entity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
            var statMemb = context.ConnectionModel.Beams.Values.FirstOrDefault(x => x.OperationId == r1Entity.ActualId);

            // find heading beam selection
            var headingBeam = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)
                                             && !(b.IsTimberSection())).ToList()?.FirstOrDefault();

            // Without a heading beam, R1Entity is written as a Beam selection with id 0 and an
            // empty path.
            var head_id = headingBeam?.OperationId ?? 0;

            string head_path = head_id == 0 ? "" : LibCmdTools.GetBeamPath(headingBeam.OperationId, context);
            r1Entity = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = head_id };
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, head_path, (int)myID.R1Entity, r1Entity);


            // new gusset plate default values
            libData.WriteDouble((int)myID.PlateWidth, pDSettings.PreferredRounding == PreferredRounding.Feet ? 0.1778 : 0.180);

            // Gusset sizes are 0.180 × 0.090 metric or 0.1778 × 0.0889 with feet rounding. The
            // tongue width and length that follow are 0.180 and 0.080, or 0.1778 and 0.0762.
            libData.WriteDouble((int)myID.PlateHeight, pDSettings.PreferredRounding == PreferredRounding.Feet ? 0.0889 : 0.090);

            // tongue plate default values
            libData.WriteDouble((int)myID.ConnectionTongueWidth, pDSettings.PreferredRounding == PreferredRounding.Feet ? 0.1778 : 0.180);
            libData.WriteDouble((int)myID.ConnectionTongueLength, pDSettings.PreferredRounding == PreferredRounding.Feet ? 0.0762 : 0.080);


            // cap plate position
            double guss_h = headingBeam?.BoundingBoxInLcs?.Height * 0.5 ?? statMemb?.BoundingBoxInLcs?.Height * 0.5 ?? 0;
            // The cap position is 0.095 (0.09525 with feet rounding) plus half the bounding-box
            // height of the heading beam, else of statMemb, else 0. The sum is then rounded up
            // with the plate precision. Example: a 0.3 m deep heading beam gives 0.095 + 0.15 =
            // 0.245 before rounding.
            double cap_dim1 = Rounding.Mround2((pDSettings.PreferredRounding == PreferredRounding.Feet ? 0.09525 : 0.095) + guss_h, pDSettings.PrecisionRoundingPlate, "up");
            libData.WriteDouble((int)myID.ConnectionXposition, cap_dim1);

            // Connections rows & cols
            var d1_f_1 = 0.035;
            // Metric bolt values in metres. d1_f_1, d1_f_2 and d1_m_1 are used in the tongue rows
            // and columns, and d2_f_1 and d2_f_2 in the inserted-plate columns.
            var d1_f_2 = 0.05;
            var d1_m_1 = -0.05;

            var d2_f_1 = 0.08;
            var d2_f_2 = 0.06;

            // Feet-rounding values are multiples of 0.0254: f1_m = 0.0508, m1_m = -0.0508, f2_m =
            // 0.034925, d2_f_3 = 0.0762 and d2_f_4 = 0.0635.
            var f1_m = 2 * 0.0254;
            var m1_m = -2 * 0.0254;

            var f2_m = 1.375 * 0.0254;

            var d2_f_3 = 3 * 0.0254;
            var d2_f_4 = 2.5 * 0.0254;

            var cap_1 = new List<ValueCount>();
            var cap_2 = new List<ValueCount>();

            if (pDSettings.PreferredRounding == PreferredRounding.Feet)
            {
                // Tongue rows are one at 0.0508 and two at -0.0508 (metric: one at 0.05 and two at
                // -0.05), with one column at 0.034925 (metric: 0.035).
                cap_1.Add(ValueCount.Create(f1_m, 1));
                cap_1.Add(ValueCount.Create(m1_m, 2));
                cap_2.Add(ValueCount.Create(f2_m, 1));
            }
            else
            {
                cap_1.Add(ValueCount.Create(d1_f_2, 1));
                cap_1.Add(ValueCount.Create(d1_m_1, 2));
                cap_2.Add(ValueCount.Create(d1_f_1, 1));
            }

            data.FasteningOnTonguePlate.Rows = NumberGroups.Create(cap_1);
            data.FasteningOnTonguePlate.Cols = NumberGroups.Create(cap_2);
            // The bolt helper copies these rows and columns into libData, so this call must come
            // after Rows and Cols are assigned.
            boltsDataOnTonguePlate.FromCM(libData, data.FasteningOnTonguePlate, context);

            var inserted_2 = new List<ValueCount>();

            if (pDSettings.PreferredRounding == PreferredRounding.Feet)
            {
                inserted_2.Add(ValueCount.Create(d2_f_3, 1));
                inserted_2.Add(ValueCount.Create(d2_f_4, 2));
            }
            else
            {
                // Inserted-plate columns are one at 0.08 and two at 0.06 metric, or one at 0.0762
                // and two at 0.0635 with feet rounding.
                inserted_2.Add(ValueCount.Create(d2_f_1, 1));
                inserted_2.Add(ValueCount.Create(d2_f_2, 2));
            }

            // Both bolt groups take their rows from the same cap_1 list, each through its own
            // NumberGroups.Create call.
            data.FasteningOnInsertedPlate.Rows = NumberGroups.Create(cap_1);
            data.FasteningOnInsertedPlate.Cols = NumberGroups.Create(inserted_2);
            // The end offset (0.035 metric, 0.034925 with feet rounding) goes both into the
            // fastening data and into InsertedPlateBoltEndOffset, so the helper and this command's
            // own property hold the same value.
            var bolt_end = pDSettings.PreferredRounding == PreferredRounding.Feet ? f2_m : 0.035;
            data.FasteningOnInsertedPlate.BoltEndOffset = bolt_end;
            libData.WriteDouble((int)myID.InsertedPlateBoltEndOffset, bolt_end);
            boltsDataOnInsertedPlate.FromCM(libData, data.FasteningOnInsertedPlate, context);

            // Runs last, so the thickness, material and weld defaults are written after the values
            // above. With cleanup false, the model plates are neither looked up nor changed.
            CleanUpDefaultValues(libData, context, pDSettings, false);
            return;
        }

        /// <summary>
        /// Builds ret.UnVisibility, the property IDs to hide, from the connected-to type, the
        /// alignment and the selections, and updates dependent values. It then checks values in a
        /// fixed order, returning false with ret.Message at the first failure. On success it sets
        /// ret.ResData to data and returns true.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool changed = false;

            TimberConnectedToType type = data.ReadEnum<TimberConnectedToType>((int)myID.TimberConnectedToType);
            PositionCode orientationOfCap = data.ReadEnum<PositionCode>((int)myID.ConnectionAlignment);
            // ConnectionType starts hidden for every type; later steps in this method only set it
            // hidden again.
            ret.UnVisibility.Add((int)myID.ConnectionType, true);

            // The tongue bolts keep their shear properties visible only for the Tongue type, while
            // the inserted bolts always have theirs hidden; the shared ShearPlaneThread and
            // BoltShearType properties are shown instead.
            if (type != TimberConnectedToType.Tongue)
                boltsDataOnTonguePlate.HideShearProperties(ret.UnVisibility);

            boltsDataOnInsertedPlate.HideShearProperties(ret.UnVisibility);

            string message;


            // Tongu Plate
            basicPlateData.SetVisibility(true, data, ret.UnVisibility);

            // Shear Data
            bool shearPlaneThread = data.ReadBool((int)myID.ShearPlaneThread);
            // The shared shear settings are pushed into both bolt helpers on every validation, so
            // the two groups always carry the same values.
            BoltShearType boltInteraction = data.ReadEnum<BoltShearType>((int)myID.BoltShearType);
            boltsDataOnTonguePlate.SetShearProperties(data, shearPlaneThread, boltInteraction);
            boltsDataOnInsertedPlate.SetShearProperties(data, shearPlaneThread, boltInteraction);

            MatOpCmdProp MatDef = data.ReadObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral);
            // The general plate material is also written into the plate helper, so the helper's
            // plate follows the same selection.
            basicPlateData.WritePltMaterial(data, MatDef);

            // For every type, the gusset weld type and size, the three plate-editor objects and
            // the angle are hidden.
            ret.UnVisibility.Add((int)myID.PlateWeldSize, true);
            ret.UnVisibility.Add((int)myID.PlateWeldType, true);
            ret.UnVisibility.Add((int)myID.GussetPlateData, true);
            ret.UnVisibility.Add((int)myID.LidPlateData, true);
            ret.UnVisibility.Add((int)myID.InsertedPlateData, true);
            ret.UnVisibility.Add((int)myID.PlateAngle, true);

            // weldData validates the tongue weld and may set changed. changed is reset before the
            // plate checks further down.
            weldData.MyValidate(initialize, data, context, ret, ref changed);

            var R1Data = data.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            int currentOperationId = GetOperationID(data);
            // The connected member selection is filtered to this operation using the list of added
            // members.
            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, R1Data, (int)myID.ConnectedMember, true, LibCmdTools.GetAddedMembers(context));
            // RemainingPart is hidden for every type; overlap and inside weld length follow.
            ret.UnVisibility[(int)myID.RemainingPart] = true;
            TimberTonguePlateType tongueType = data.ReadEnum<TimberTonguePlateType>((int)myID.TimberTonguePlateType);
            // hide overlap and inside weld
            ret.UnVisibility.Add((int)myID.ConnectionOverlap, true);
            ret.UnVisibility.Add((int)myID.InsideWeldLength, true);

            ret.UnVisibility[(int)myID.PlateAngle] = true;

            // One branch per TimberConnectedToType; a value outside these cases throws
            // NotImplementedException.
            switch (type)
            {
                case TimberConnectedToType.Beam:
                case TimberConnectedToType.Column:
                    // hide none beam
                    ret.UnVisibility.Add((int)myID.Plate, true);
                    // Beam and Column: the existing-plate selections and the bottom/side type and
                    // selection properties are hidden, leaving R1Entity and R2Entity to carry
                    // those choices.
                    ret.UnVisibility.Add((int)myID.Member, true);
                    ret.UnVisibility.Add((int)myID.MemberPlate, true);

                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomBeam, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSidePlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideBeam, true);

                    var plateBottom = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    var plateSide = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);

                    // A Beam or Plate bottom object gets a selection filter. With None, the shape,
                    // its parameters and the angle are hidden.
                    if (plateBottom.PartType == RequiredPartType.Beam)
                        LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, plateBottom, (int)myID.R1Entity, false);
                    else if (plateBottom.PartType == RequiredPartType.Plate)
                        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, plateBottom, (int)myID.R1Entity, null, false);
                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateAngle, true);
                    }

                    // A Beam or Plate side object gets a filter and also hides the shift
                    // PlatePositionX. With None, the shape and its parameters are hidden.
                    if (plateSide.PartType == RequiredPartType.Beam)
                    {
                        LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, plateSide, (int)myID.R2Entity, false);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }
                    else if (plateSide.PartType == RequiredPartType.Plate)
                    {
                        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, plateSide, (int)myID.R2Entity, null, false);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }
                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }

                    // hide rectangular parameter?
                    if (data.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode) != PlateShapeCode.Rectangular)
                    {
                        // Even with both objects set, D1 and D2 are hidden for any shape other
                        // than PlateShapeCode.Rectangular.
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }

                    // Connection type of new gusset plate x  shear force on tongue plate
                    if (type == TimberConnectedToType.Column)
                    {
                        // Column: ConnectionType is hidden, and a Welded value is rewritten to
                        // Bolted in data, so the stored value changes during validation.
                        WriteVisibility(ret.UnVisibility, (int)myID.ConnectionType, true);
                        if (data.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.Welded)
                            data.WriteEnum((int)myID.ConnectionType, ConnectionType.Bolted);
                    }

                    break;

                case TimberConnectedToType.Plate:
                    // hide new gusset plate
                    LibCmdTools.SetVisibilityFor(newGussetPlateEnums, true, ret.UnVisibility);
                    // Plate: the whole gusset window, its weld, Member and MemberPlate are hidden,
                    // leaving the Plate selection.
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataNewGussetPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.Member, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.MemberPlate, true);
                    ret.UnVisibility[(int)myID.R1Entity] = true;
                    ret.UnVisibility[(int)myID.R2Entity] = true;

                    // selection for plate
                    if (R1Data.ActualId > 0)
                    {
                        // The Plate choices are limited to model plates parallel to the connected
                        // member's connection direction. No filter is set when no member is chosen
                        // or the search fails. ToCM makes the same call with the same argument
                        // before building the plate path.
                        var connectedMemBottom = context.ConnectionModel.BeamByOperationId(R1Data.ActualId);
                        if (connectedMemBottom != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), connectedMemBottom.GetToConnectionDir().Direction, out List<IPlate> neighBors, 0.08715574274765818))
                        {
                            var plateSelection = data.ReadObject<SelectOpCmdProp>((int)myID.Plate);
                            LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, plateSelection, (int)myID.Plate, neighBors, false);
                        }
                    }
                    break;

                case TimberConnectedToType.Member:
                    // hide new gusset plate
                    LibCmdTools.SetVisibilityFor(newGussetPlateEnums, true, ret.UnVisibility);
                    // Member: the gusset properties, their weld and Plate are hidden, and Member
                    // is filtered relative to the connected member in R1Data.
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataNewGussetPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.Plate, true);
                    ret.UnVisibility[(int)myID.R1Entity] = true;
                    ret.UnVisibility[(int)myID.R2Entity] = true;

                    // selection for member
                    var topMember = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
                    LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, topMember, (int)myID.Member, true, R1Data);

                    // selection for plate
                    if (R1Data.ActualId > 0 && topMember.ActualId > 0)
                    {
                        // MemberPlate is filtered to the Member beam's plates that are parallel to
                        // the connected member's direction. FromCM and ToCM use the same 1e-06
                        // argument, so the stored 1-based index refers to the same list in all
                        // three methods.
                        var connectedMemBottom = context.ConnectionModel.BeamByOperationId(R1Data.ActualId);
                        var connectedMemTop = context.ConnectionModel.BeamByOperationId(topMember.ActualId);
                        if (connectedMemBottom != null && connectedMemTop != null && ConnectionModelTools.GetParallelPlatesToVector(connectedMemTop.Plates.Values, connectedMemBottom.GetToConnectionDir().Direction, out List<IPlate> allPlatesOnMember, 1e-06))
                            LibCommandItem<TimberConnectingPlateData>.SetPlateOfBeamFiltering(data, ret, (int)myID.MemberPlate, allPlatesOnMember, 1, false);
                    }

                    break;
                case TimberConnectedToType.Tongue:
                    // hide all (material and thick is hided on begin of method
                    LibCmdTools.SetVisibilityFor(newGussetPlateEnums, true, ret.UnVisibility);
                    // Tongue hides the gusset window, the tonguePlateEnums list, the three plate
                    // and member selections, the tongue bolts, and both the gusset and
                    // tongue-to-cap welds.
                    LibCmdTools.SetVisibilityFor(tonguePlateEnums, true, ret.UnVisibility);

                    //not all need to be hided 
                    ret.UnVisibility[(int)myID.R1Entity] = true;
                    ret.UnVisibility[(int)myID.R2Entity] = true;
                    ret.UnVisibility.Add((int)myID.Plate, true);
                    ret.UnVisibility.Add((int)myID.Member, true);
                    ret.UnVisibility.Add((int)myID.MemberPlate, true);
                    boltsDataOnTonguePlate.HideAll(ret.UnVisibility);
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataNewGussetPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataTonguePlateToCap, true);
                    break;

                default:
                    throw new System.NotImplementedException();
            }

            // The weld helper's visibility is applied after the switch, once the type-specific
            // hiding is done.
            weldData.SetVisibility(true, data, ret.UnVisibility);


            // Inserted-plate bolts are validated for every type, with the BeamWidthAndHeight
            // sizing method.
            boltsDataOnInsertedPlate.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.BeamWidthAndHeight, ref changed, false);

            if (orientationOfCap == PositionCode.Centre)
            {
                // Centre alignment hides the tongue bolts and their group. Any other alignment
                // validates those bolts the same way as the inserted ones.
                ret.UnVisibility[(int)myID.ConnectionType] = true;
                boltsDataOnTonguePlate.HideAll(ret.UnVisibility);
                ret.UnVisibility[(int)myID.BoltGroupOnTonguePlate] = true;
            }
            else
                boltsDataOnTonguePlate.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.BeamWidthAndHeight, ref changed, false);

            // The changed flags gathered by the helpers above are discarded here, so the plate
            // helper below starts from false.
            changed = false;



            // tongue plate thickness
            PlateMprlData tongueThick = data.ReadObject<PlateMprlData>((int)myID.TonguePlateThickness);
            // The tongue thickness is copied into the raw property 151, which GetPropertyMap also
            // lists, before basicPlateData validates. A non-empty message from that helper ends
            // validation.
            data.WriteObject(151, tongueThick);
            message = basicPlateData.MyValidate(initialize, data, context, ret, ref changed);

            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;
                return false;
            }

            // check gusset plate thickness
            message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.NewGussetPlateThickness).Thickness, myUnitsProvider);
            // The gusset thickness is checked for every type, even when the gusset properties are
            // hidden.
            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;
                return false;
            }

            // lid offsets
            if (tongueType == TimberTonguePlateType.WeldedLidPlate)
            {
                // Only WeldedLidPlate parses the offsets. The parse result is discarded, and any
                // exception becomes the InvalidStringFormat message.
                string offsetData = data.ReadString((int)myID.ConnectionLidOffsets);

                try
                {
                    // jsut for validate offset
                    var test = DataHelper.ParseToOffset(offsetData, 1.0);
                }
                catch
                {
                    ret.Message = Resources.InvalidStringFormat;
                    return false;
                }
            }
            else
            {
                // tongue overlap
                if (data.ReadDouble((int)myID.ConnectionOverlap) <= 0.0)
                {
                    // The overlap must be strictly positive, so 0.0 fails with the NegativeValue
                    // message, while an inside weld length of 0.0 passes.
                    ret.Message = string.Format(Resources.NegativeValue, Resources.Tongue_Overlap);
                    return false;
                }
                // inside weld length
                if (data.ReadDouble((int)myID.InsideWeldLength) < 0.0)
                {
                    ret.Message = string.Format(Resources.NegativeValue, Resources.InsideWeldLength);
                    return false;
                }
            }


            if (tongueType == TimberTonguePlateType.BoltedLidPlate || tongueType == TimberTonguePlateType.WeldedLidPlate)
            {
                // check cap plate thickness
                message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness, myUnitsProvider);
                // The cap thickness is checked only for the two lid tongue types.
                if (!string.IsNullOrEmpty(message))
                {
                    ret.Message = message;
                    return false;
                }
            }


            // ResData is set only when every check has passed.
            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Loads libData from a TimberConnectingPlateData. Selections are resolved from paths
        /// through the context's model; sizes, types and welds are copied; both bolt helpers and
        /// the shear settings are filled. Each plate-editor object is taken from cmdData.ShapeData,
        /// or from PlateEditorData.Default when missing. Nothing is written when the project data
        /// has no steel material.
        /// </summary>
        public override void FromCM(LibItemData libData, TimberConnectingPlateData cmdData, IConnectionEditorContext context)
        {
            // context may be null
            ConnectionDataContract dataWs = null;
            if (context != null)
            {
                dataWs = context.DataWs;
            }

            // The first steel material in the project data names the weld material whenever
            // cmdData gives none.
            var steelMatFromProjectData = context.DataWs.Materials.Values
                .FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.TypeSteel);

            // Returns matName, or the project steel material's name when matName is null or empty.
            string createMatName(string matName)
            {
                if (string.IsNullOrEmpty(matName))
                    return steelMatFromProjectData.ReadMprlName();
                return matName;
            }

            // Early return: with no steel material in the project data, none of the values below
            // are written.
            if (steelMatFromProjectData == null)
                return;
            
            // inserted plate
            libData.WriteEnum((int)myID.TimberInsertedPlateType, cmdData.TimberInsertedPlateType);
            // The inserted-plate values and the connected-to type are written before the switch;
            // the type is written once more after the connected member.
            libData.WriteDouble((int)myID.InsertedPlateBoltEndOffset, cmdData.InsertedPlateBoltEndOffset);
            libData.WriteDouble((int)myID.InsertedPlateSurfaceOffset, cmdData.InsertedPlateSurfaceOffset);

            // timber type
            libData.WriteEnum((int)myID.TimberConnectedToType, cmdData.TimberConnectedToType);

            // plates thickness

            LibItemDataExtensions.WritePlateThickness(libData, cmdData.PlateThickness, (int)myID.NewGussetPlateThickness);

            // Four thicknesses: the gusset from PlateThickness, the tongue from Thickness, and the
            // inserted and lid plates from their own fields.
            LibItemDataExtensions.WritePlateThickness(libData, cmdData.Thickness, (int)myID.TonguePlateThickness);

            LibItemDataExtensions.WritePlateThickness(libData, cmdData.InsertedPlateThickness, (int)myID.InsertedPlateThickness); 


            LibItemDataExtensions.WritePlateThickness(libData, cmdData.ConnectionLidThickness, (int)myID.ConnectionLidThickness);  

            
            // plates material
            MatOpCmdProp MatDef = libData.ReadObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral);
            if (MatDef != null)
            {
                // An empty material name gives MatId 1, and a name that does not parse gives 0.
                // Example: a null name becomes MatId 1, which ToCM later writes as "#1"; an
                // unparsable name becomes 0, which ToCM writes as a null name.
                if (string.IsNullOrEmpty(cmdData.PlateMaterialName))
                    MatDef.MatId = 1;
                else
                {
                    var mat = ParseMaterial(cmdData.PlateMaterialName, dataWs);
                    MatDef.MatId = mat?.Id ?? 0;
                }
                libData.WriteObject((int)myID.ConnectingPlateMaterialGeneral, MatDef);
            }

            // get connected member
            int connectedMemberId = LibCommandItem<TimberConnectingPlateData>.ParseBeamPath(cmdData.ConnectedMemberPath, context);
            // The connected member path is parsed to an operation id and stored as the
            // ConnectedMember selection.
            libData.WriteObject<SelectOpCmdProp>((int)myID.ConnectedMember, new SelectOpCmdProp() { ActualId = connectedMemberId });
            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);
            libData.WriteEnum((int)myID.TimberConnectedToType, cmdData.TimberConnectedToType);

            switch (cmdData.TimberConnectedToType)
            {
                case TimberConnectedToType.Beam:
                case TimberConnectedToType.Column:
                    var bottomObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    // The bottom and side selections keep their stored objects and receive the
                    // incoming paths through WriteBeamOrPlateSelection.
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomObjectPath, (int)myID.R1Entity, bottomObj);

                    var sideObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.SideObjectPath, (int)myID.R2Entity, sideObj);

                    libData.WriteDouble((int)myID.PlateWidth, cmdData.PlateWidth);
                    libData.WriteDouble((int)myID.PlateHeight, cmdData.PlateHeight);
                    libData.WriteDouble((int)myID.PlatePositionX, cmdData.PlatePositionX);
                    libData.WriteDouble((int)myID.PlateAngle, cmdData.PlateAngle);
                    libData.WriteEnum((int)myID.PlateShapeCode, cmdData.PlateShapeCode);
                    libData.WriteDouble((int)myID.PlateShapeParam1, cmdData.PlateShapeParam1);
                    libData.WriteDouble((int)myID.PlateShapeParam2, cmdData.PlateShapeParam2);

                    // weld
                    var wd = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate);
                    // The gusset weld is replaced only when both the stored weld and the incoming
                    // weld exist. The integer weld type is cast directly to WeldTypeCode, and the
                    // material name falls back to the project steel.
                    var wm = cmdData.NewGussetPlateWeld;
                    if (wd != null && wm != null)
                    {
                        wd.WeldType = (WeldDataCmdProp.WeldTypeCode)wm.WeldType;
                        wd.Size = wm.Size;

                        MaterialMprlData wm_mat = null;
                        var mat_n = createMatName(wm.WeldMaterialName);
                        wm_mat = ParseMaterial(mat_n, dataWs);
                        wd.Material = wm_mat;

                        libData.WriteObject((int)myID.WeldDataNewGussetPlate, wd);
                    }
                    break;
                case TimberConnectedToType.Plate:
                    var cPlateData = libData.ReadObject<SelectOpCmdProp>((int)myID.Plate);
                    // Nothing is stored when there is no stored selection, no path, or no part for
                    // the parsed operation id.
                    if (cPlateData == null || string.IsNullOrEmpty(cmdData.ConnectedToPlatePath))
                        break;
                    SyneLin.Connections.ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out uint op_id, out uint op_sub_id);
                    var connectedToPlate = context.ConnectionModel.PartByOperationId((int)op_id);
                    if (connectedToPlate == null)
                        break;
                    // Only the operation id from the path is used to find the part; the parsed
                    // sub-id is ignored. The stored id is rebuilt from the found part's own
                    // operation and sub-id; a path that matches no part leaves the selection unset.
                    cPlateData.ActualId = (int)ConnectionModelTools.GetIdentifier((uint)connectedToPlate.OperationId, (uint)connectedToPlate.OperationSubId);
                    libData.WriteObject<SelectOpCmdProp>((int)myID.Plate, cPlateData);
                    break;

                case TimberConnectedToType.Member:
                    // Member: ConnectedMemberPath gives the connected member's operation id, and
                    // ConnectedToPlatePath gives the other beam and a plate id. That beam is
                    // stored as Member before any check, so it stays set even when the plate
                    // lookup fails.
                    var parseOperationId = SyneLin.Connections.ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
                    if (parseOperationId <= 0)
                        break;
                    SyneLin.Connections.ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedToPlatePath, out int beamOperationId, out int plateId);
                    var topBeamData = new SelectOpCmdProp() { ActualId = beamOperationId };
                    libData.WriteObject((int)myID.Member, topBeamData);
                    var topBeam = context.ConnectionModel.BeamByOperationId(parseOperationId);
                    var bottomMemb = context.ConnectionModel.BeamByOperationId(beamOperationId);

                    // find cross-section               
                    if (topBeam == null || bottomMemb == null || !ConnectionModelTools.GetParallelPlatesToVector(bottomMemb.Plates.Values, topBeam.GetToConnectionDir().Direction, out List<IPlate> platesOnMember, 1e-06))
                        break;
                    // A parsed plate id that is not a plate of this beam leaves the selection
                    // unset.
                    if (!bottomMemb.Plates.TryGetValue(plateId, out var plate))
                        break;
                    // MemberPlate stores a 1-based position in that beam's parallel-plate list;
                    // for example, the third plate in the list is stored as 3. ToCM subtracts 1 to
                    // index back into the same list.
                    var parsedPlateIndex = platesOnMember.IndexOf(plate);
                    if (parsedPlateIndex < 0)
                        break;
                    SelectOpCmdProp sop = new SelectOpCmdProp() { ActualId = parsedPlateIndex + 1 };
                    libData.WriteObject<SelectOpCmdProp>((int)myID.MemberPlate, sop);
                    break;

                case TimberConnectedToType.Tongue:
                    break;

                default:
                    throw new System.NotImplementedException();
            }

            // These tongue values are copied for every type, including Tongue.
            libData.WriteDouble((int)myID.ConnectionXposition, cmdData.ConnectionXposition);
            libData.WriteDouble((int)myID.ConnectionTongueLength, cmdData.ConnectionTongueLength);
            libData.WriteDouble((int)myID.ConnectionTongueWidth, cmdData.ConnectionTongueWidth);
            libData.WriteDouble((int)myID.ConnectionTongueExcentricity, cmdData.ConnectionTongueExcentricity);


            // The plate helper reads its own part of cmdData here.
            basicPlateData.FromCM(libData, cmdData, context);
            libData.WriteEnum((int)myID.ConnectionAlignment, cmdData.ConnectionAlignment);
            libData.WriteEnum((int)myID.TimberTonguePlateType, cmdData.TimberTonguePlateType);
            libData.WriteDouble((int)myID.ConnectionOverlap, cmdData.ConnectionOverlap);
            libData.WriteString((int)myID.ConnectionLidOffsets, cmdData.ConnectionLidOffsets);
            libData.WriteEnum((int)myID.ConnectionLidShape, cmdData.ConnectionLidShape);

            libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);

            // weld on inside line of tongue plate
            weldData.FromCM(libData, cmdData.Weld, context);
            // The inner weld goes through weldData, while the inside weld length is copied
            // directly.
            libData.WriteDouble((int)myID.InsideWeldLength, cmdData.InsideWeldLength);

            //weld on Tongue plate (after weld_plate)
            var wmTon = cmdData.TonguePlateToLidWeld;
            // The tongue-to-lid and inserted-to-lid welds are written only when cmdData holds
            // them; a missing one leaves the stored weld unchanged.
            if (wmTon != null)
            {
                var mat_name = createMatName(wmTon.WeldMaterialName);
                LibItemDataExtensions.WriteWeld(libData, (WeldDataCmdProp.WeldTypeCode)wmTon.WeldType, wmTon.Size, mat_name, dataWs, (int)myID.WeldDataTonguePlateToCap);
            }
            var wmIns = cmdData.InsertedPlateToLidWeld;
            if (wmIns != null)
            {
                var mat_name = createMatName(wmIns.WeldMaterialName);
                LibItemDataExtensions.WriteWeld(libData, (WeldDataCmdProp.WeldTypeCode)wmIns.WeldType, wmIns.Size, mat_name, dataWs, (int)myID.WeldDataInsertedPlateToCap);
            }

            // the same to bolts            
            boltsDataOnTonguePlate.FromCM(libData, cmdData.FasteningOnTonguePlate, context);
            // Each bolt helper is filled from its own fastening data.
            boltsDataOnInsertedPlate.FromCM(libData, cmdData.FasteningOnInsertedPlate, context);

            // shear 
            var shearThread = cmdData.FasteningOnTonguePlate?.ShearPlaneThread ?? cmdData.FasteningOnInsertedPlate?.ShearPlaneThread ?? true;
            // The shear values come from the tongue fastening, else the inserted one, else true
            // and NoTransfer. They are then written to both helpers and to the shared properties.
            var shearType = cmdData.FasteningOnTonguePlate?.BoltInteraction ?? cmdData.FasteningOnInsertedPlate?.BoltInteraction ?? BoltShearType.NoTransfer;

            boltsDataOnTonguePlate.SetShearProperties(libData, shearThread, shearType);
            boltsDataOnInsertedPlate.SetShearProperties(libData, shearThread, shearType);

            libData.WriteBool((int)myID.ShearPlaneThread, shearThread);
            libData.WriteEnum((int)myID.BoltShearType, shearType);

            //PlateEditorData of gusset plate
            PlateEditorData pdTongue = null;
            // The gusset plate-editor object is written only for Beam and Column; for the other
            // types the stored object is left as it was.
            if (cmdData.TimberConnectedToType == TimberConnectedToType.Beam || cmdData.TimberConnectedToType == TimberConnectedToType.Column)
            {
                // Takes the first ShapeData entry whose PartType is Plate.
                pdTongue = cmdData.ShapeData?.FirstOrDefault(x => x.PartType == SyneLin.Connections.Data.PlateEditor.PartType.Plate);
                // the first initialization after move to P+, the losted cmdData.ShapeData
                if (pdTongue == null)
                {
                    // A missing entry is replaced by PlateEditorData.Default with its PartType
                    // set, so the property receives an object of the matching part type.
                    pdTongue = PlateEditorData.Default;
                    pdTongue.PartType = SyneLin.Connections.Data.PlateEditor.PartType.Plate;
                }
                libData.WriteObject((int)myID.GussetPlateData, pdTongue);
            }

            //PlateEditorData of tongue plate
            var pdLid = cmdData.ShapeData?.FirstOrDefault(x => x.PartType == SyneLin.Connections.Data.PlateEditor.PartType.LidPlate);
            // The lid and inserted plate-editor objects are written for every type, with the same
            // default fallback.
            if (pdLid == null)
            {
                pdLid = PlateEditorData.Default;
                pdLid.PartType = SyneLin.Connections.Data.PlateEditor.PartType.LidPlate;
            }
            libData.WriteObject((int)myID.LidPlateData, pdLid);

            //PlateEditorData of inserted plate
            var pdBase = cmdData.ShapeData?.FirstOrDefault(x => x.PartType == SyneLin.Connections.Data.PlateEditor.PartType.InsertedPlate);
            if (pdBase == null)
            {
                pdBase = PlateEditorData.Default;
                pdBase.PartType = SyneLin.Connections.Data.PlateEditor.PartType.InsertedPlate;
            }
            libData.WriteObject((int)myID.InsertedPlateData, pdBase);
        }

        /// <summary>
        /// Writes libData back into a TimberConnectingPlateData. Selections become paths and values
        /// are copied. A bolt group is copied only when its helper reports IsFromOpenModel, and is
        /// set to null otherwise. Plate-editor objects are appended to cmdData.ShapeData, which
        /// must therefore be a non-null list.
        /// </summary>
        public override void ToCM(TimberConnectingPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            TimberInsertedPlateType InsertedPlate = libData.ReadEnum<TimberInsertedPlateType>((int)myID.TimberInsertedPlateType);
            double InsertedPlateBoltEndOffset = libData.ReadDouble((int)myID.InsertedPlateBoltEndOffset);
            double InsertedPlateSurfaceOffset = libData.ReadDouble((int)myID.InsertedPlateSurfaceOffset);
            double InsertedPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.InsertedPlateThickness).Thickness;

            cmdData.TimberInsertedPlateType = InsertedPlate;
            cmdData.InsertedPlateBoltEndOffset = InsertedPlateBoltEndOffset;
            cmdData.InsertedPlateSurfaceOffset = InsertedPlateSurfaceOffset;
            cmdData.InsertedPlateThickness = InsertedPlateThickness;

            MatOpCmdProp MatDef = libData.ReadObject<MatOpCmdProp>((int)myID.ConnectingPlateMaterialGeneral);
            // A MatId below 1 writes a null material name; otherwise the name is "#" plus the id,
            // so MatId 7 gives "#7".
            if (MatDef.MatId < 1)
            {
                cmdData.PlateMaterialName = null;
            }
            else
            {
                cmdData.PlateMaterialName = "#" + MatDef.MatId;
            }

            var cMemberData = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            // GetBeamPathOrNull turns the connected member id into a path.
            cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(cMemberData.ActualId, context);

            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);
            cmdData.TimberConnectedToType = libData.ReadEnum<TimberConnectedToType>((int)myID.TimberConnectedToType);
            switch (cmdData.TimberConnectedToType)
            {
                case TimberConnectedToType.Beam:
                case TimberConnectedToType.Column:
                    var bottomObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    // The same ActualId is passed twice to GetObjectPath along with the part type,
                    // so one selection can name either a beam or a plate.
                    cmdData.BottomObjectPath = LibCmdTools.GetObjectPath(context, bottomObj.ActualId, bottomObj.ActualId, bottomObj.PartType);

                    var sideObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);
                    cmdData.SideObjectPath = LibCmdTools.GetObjectPath(context, sideObj.ActualId, sideObj.ActualId, sideObj.PartType);

                    cmdData.PlateThickness = libData.ReadObject<PlateMprlData>((int)myID.NewGussetPlateThickness).Thickness;
                    cmdData.PlateWidth = libData.ReadDouble((int)myID.PlateWidth);
                    cmdData.PlateHeight = libData.ReadDouble((int)myID.PlateHeight);
                    cmdData.PlatePositionX = libData.ReadDouble((int)myID.PlatePositionX);
                    cmdData.PlateAngle = libData.ReadDouble((int)myID.PlateAngle);
                    cmdData.PlateShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode);
                    cmdData.PlateShapeParam1 = libData.ReadDouble((int)myID.PlateShapeParam1);
                    cmdData.PlateShapeParam2 = libData.ReadDouble((int)myID.PlateShapeParam2);
                    LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataNewGussetPlate), cmdData.NewGussetPlateWeld, context.DataWs.HeaderData.DesignCode);
                    // With no side object, the shape is forced to Rectangle, overwriting the value
                    // read a few lines above.
                    if (sideObj.PartType == RequiredPartType.None)
                        cmdData.PlateShapeCode = PlateShapeCode.Rectangle;
                    break;
                case TimberConnectedToType.Plate:
                    // The plate path is written only when the connected member is set and the
                    // parallel-plate search succeeds; otherwise ConnectedToPlatePath keeps its
                    // current value.
                    if (cMemberData.ActualId > 0)
                    {
                        var connectedMemBottom = context.ConnectionModel.BeamByOperationId(cMemberData.ActualId);
                        if (connectedMemBottom != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), connectedMemBottom.GetToConnectionDir().Direction, out List<IPlate> neighBors, 0.08715574274765818))
                        {
                            int plateOpId = libData.ReadObject<SelectOpCmdProp>((int)myID.Plate).ActualId;
                            cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(plateOpId, context);
                        }
                    }
                    break;
                case TimberConnectedToType.Member:
                // Tongue shares the Member branch, so a tongue connection still writes a plate
                // path when Member and MemberPlate hold valid values.
                case TimberConnectedToType.Tongue:
                    var membData = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
                    if (cMemberData.ActualId > 0 && membData.ActualId > 0)
                    {
                        var connectedMemBottom = context.ConnectionModel.BeamByOperationId(cMemberData.ActualId);
                        var connectedMemTop = context.ConnectionModel.BeamByOperationId(membData.ActualId);
                        if (connectedMemBottom != null && connectedMemTop != null && ConnectionModelTools.GetParallelPlatesToVector(connectedMemTop.Plates.Values, connectedMemBottom.GetToConnectionDir().Direction, out List<IPlate> platesOnMember, 1e-06))
                        {
                            int plateIndex = libData.ReadObject<SelectOpCmdProp>((int)myID.MemberPlate).ActualId - 1;
                            // The stored 1-based index is converted back to a list index; a stored
                            // 0, or a position past the end of the list, writes no path.
                            if (plateIndex >= 0 && plateIndex < platesOnMember.Count)
                            {
                                IPlate plate = platesOnMember[plateIndex];
                                cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamPath(membData.ActualId, plate.Id, context);
                            }
                        }
                    }

                    break;
                default:
                    throw new System.NotImplementedException();
            }


            cmdData.ConnectionXposition = libData.ReadDouble((int)myID.ConnectionXposition);
            cmdData.ConnectionTongueLength = libData.ReadDouble((int)myID.ConnectionTongueLength);
            cmdData.ConnectionTongueWidth = libData.ReadDouble((int)myID.ConnectionTongueWidth);
            cmdData.ConnectionTongueExcentricity = libData.ReadDouble((int)myID.ConnectionTongueExcentricity);

            basicPlateData.ToCM(cmdData, libData, context);
            // ConPltMaterialName copies PlateMaterialName after basicPlateData.ToCM has run.
            cmdData.ConPltMaterialName = cmdData.PlateMaterialName;
            cmdData.ConnectionAlignment = libData.ReadEnum<PositionCode>((int)myID.ConnectionAlignment);
            cmdData.TimberTonguePlateType = libData.ReadEnum<TimberTonguePlateType>((int)myID.TimberTonguePlateType);
            cmdData.ConnectionOverlap = libData.ReadDouble((int)myID.ConnectionOverlap);
            cmdData.ConnectionLidThickness = libData.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness;
            cmdData.ConnectionLidOffsets = libData.ReadString((int)myID.ConnectionLidOffsets);
            cmdData.ConnectionLidShape = libData.ReadEnum<PlateShapeCode>((int)myID.ConnectionLidShape);
            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);

            // weld on inside line of tongue plate
            weldData.ToCM(cmdData.Weld, libData, context);
            cmdData.InsideWeldLength = libData.ReadDouble((int)myID.InsideWeldLength);

            // welds of tongue plate and inserted plate
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlateToCap), cmdData.TonguePlateToLidWeld, context.DataWs.HeaderData.DesignCode);
            // Both lid welds are converted with the project's design code.
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataInsertedPlateToCap), cmdData.InsertedPlateToLidWeld, context.DataWs.HeaderData.DesignCode);

            // copy bolts if the library is visible            
            if (boltsDataOnTonguePlate.IsFromOpenModel(libData))
                boltsDataOnTonguePlate.ToCM(cmdData.FasteningOnTonguePlate, libData, context);
            else
                cmdData.FasteningOnTonguePlate = null;

            // Like the tongue group above, an inserted bolt group whose helper does not report
            // IsFromOpenModel is set to null in cmdData instead of being copied.
            if (boltsDataOnInsertedPlate.IsFromOpenModel(libData))
                boltsDataOnInsertedPlate.ToCM(cmdData.FasteningOnInsertedPlate, libData, context);
            else
                cmdData.FasteningOnInsertedPlate = null;

            // Order in ShapeData: the gusset (Beam and Column only), then the lid, then the
            // inserted plate. Each call appends, so a cmdData that is reused gains repeated
            // entries.
            if (cmdData.TimberConnectedToType == TimberConnectedToType.Beam || cmdData.TimberConnectedToType == TimberConnectedToType.Column)
            {
                var prop = libData.ReadObject<PlateEditorData>((int)myID.GussetPlateData);
                cmdData.ShapeData.Add(prop);
            }

            //PlateEditorData of tongue plate
            var pd1 = libData.ReadObject<PlateEditorData>((int)myID.LidPlateData);
            cmdData.ShapeData.Add(pd1);

            //PlateEditorData of inserted plate
            var pd2 = libData.ReadObject<PlateEditorData>((int)myID.InsertedPlateData);
            cmdData.ShapeData.Add(pd2);
            return;
        }

        /// <summary>
        /// Extends the base map with six entries that tie property IDs to part types and value
        /// types. The gusset weld and thickness map to the gusset plate. The tongue-to-cap weld and
        /// the raw IDs 105 and 151 map to ExternalPlate. The lid thickness maps to the lid plate.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            var retval = base.GetPropertyMap();

            retval.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataNewGussetPlate, PartType = ConnectionPartType.PlateTypeGussetPlate, PropertyType = typeof(WeldDataCmdProp) });
            retval.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataTonguePlateToCap, PartType = ConnectionPartType.ExternalPlate, PropertyType = typeof(WeldDataCmdProp) });
            retval.Add(new PropertyMapItem { PropertyID = 105, PartType = ConnectionPartType.ExternalPlate, PropertyType = typeof(WeldDataCmdProp) });
            retval.Add(new PropertyMapItem { PropertyID = 151, PartType = ConnectionPartType.ExternalPlate, PropertyType = typeof(PlateMprlData) });

            retval.Add(new PropertyMapItem { PropertyID = (int)myID.NewGussetPlateThickness, PartType = ConnectionPartType.PlateTypeGussetPlate, PropertyType = typeof(PlateMprlData) });
            retval.Add(new PropertyMapItem { PropertyID = (int)myID.ConnectionLidThickness, PartType = ConnectionPartType.PlateTypeLidPlate, PropertyType = typeof(PlateMprlData) });
            return retval;
        }
    }
}

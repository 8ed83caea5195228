/*
 * Library command for a cleat connection. It defines the cleat's editable properties, fills in
 * defaults, checks input and decides which fields are hidden. It also upgrades stored data from
 * older versions and converts between the property bag (LibItemData) and the CleatData model.
 * CreateMyDefine registers the myID properties plus those added by the static weld and bolt
 * sub-commands. InitializeOperation seeds starting values and then calls CleanUpDefaultValues with
 * cleanup off, so that call only writes weld defaults. MyValidate runs on edits and picks the
 * visible bolt sets from the PostionRelatedTo and ConnectionType values. FromCM and ToCM depend on
 * the static positionOfTcleat flag last set by MyValidate or CreateMyDefine to choose between
 * Position and PositionOfTcleat.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ConModeler.Model;
using CI.Geometry2D;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Model.ViewsCollection.DataCommand;
using CI.Geometry3D;
using SyneLin.Connections;
using CI.Extensions.LibWS;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Cmd;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using GALVENO.StructModel.Businness;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Connection;
using GALVENO.StructModel.Libraries.Connection.Others;
using COM;
using ConModeler.ConnectionPlugIn.Connection;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.ConnectionPlugIn.Tools;
using ConModeler.ConnectionPlugIn.View;
using SyneLin.DimModel;
using SyneLin.ModelHelpers;
using SyneLin.PostProcessorServices;
using SyneLin.WsLib;
using SyneLin.WsLibPluginIde;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using ConModeler.ConnectionPlugIn.Tools.OperationTools;
using ConModeler.Properties;
using SyneLin.Connections.Model.Plates;
using SyneLin.Connections.PDesign;
using PrideZa.Public;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model.Welds;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Tools.Extensions;
using SyneLin.Connections.Tools.Geometry.Model;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.StorageManager;
using SyneLin.OpenModel.Connection.Parameters;
using SyneLin.OpenModel.Parameters;
using CI.Math;
using Lib = SyneLin.WsLibCssService.Lib;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;
using ip = ConModeler.ConnectionPlugIn.CleatLibCmd.myID;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The weld and bolt sub-commands below are static, so every instance of this command shares
    /// them. The same is true of the positionOfTcleat flag, whose value carries over from one call
    /// to the next and from one instance to another.
    /// </summary>
    [Guid("460ce8c5-9f97-466c-8c32-a0607b4777e0")]
    public class CleatLibCmd : LibCommandItem<CleatData>
    {
        /// <summary>
        /// Property ids used as keys in LibItemData. Each member's int value is its key, and
        /// MainGroup 0 matches the group added first in CreateMyDefine. Inserting or reordering
        /// members shifts the id of every later member. The 40 members take ids 0 to 39, below the
        /// 101+ ids this class uses for sub-command properties.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            ConnectedMember,
            ConnectedMemberPart,
            ConnectedToMember,
            Profile,
            Length,
            Shift,
            Position,
            ConnectionType,
            ProfileConversely,
            CreateNotch,
            NotchOffset,
            SameBoltsOnLegs,
            Conn2Name,
            Conn2ReferencePointPosition,
            Conn2Rows,
            Conn2Columns,
            Conn2GridType,
            Conn2Editor,
            ConnectedToPlate,
            ConnectedToItemType,
            WeldData2,
            Version,
            grWeld,
            RemainingPart,
            ConnectedMember2,
            RemainingPart2,
            Gap,
            Fast2Rows,
            Fast2Columns,
            Fast2GridType,
            ConnectedMemberEntity,
            ConnectedToEntity,
            BehindMemberPlate,
            Fast2Type,
            ShearPlaneThread,
            BoltShearType,
            PositionOfTcleat,
            PostionRelatedTo,
            OffsetTop
        }

        #region Data

        /// <summary>
        /// Weld sub-command for the cleat-to-member weld, plus a bolt sub-command for the primary
        /// bolts. Both register their own properties into the same definition and validate and
        /// convert them on the same LibItemData.
        /// </summary>
        static WeldSubLibCmd weldData = new WeldSubLibCmd();
        static ConnectorsSubLibCmd2 boltsData = new ConnectorsSubLibCmd2(new UnitsProvider());

        /// <summary>
        /// These offsets are added to the property ids of the second and the US-style bolt sets, so
        /// four ConnectorsSubLibCmd3 instances can share one property bag. For example, the
        /// symmetry property is ConnectorsSymmetryId 406 for boltsData3a and 406 + 1000 = 1406 for
        /// boltsData3b, as written in MyValidate.
        /// </summary>
        const int ShiftId_boltData3b = 1000;
        const int ShiftId_boltData3USa = 2000;
        const int ShiftId_boltData3USb = 3000;
        /// <summary>
        /// boltsData3a and boltsData3USa describe the primary bolt layout and the "b" sets describe
        /// the second leg. The "a/b" pair is used when bolts are set out from the centre line, the
        /// "US" pair when they are set out from the top of steel.
        /// </summary>
        static ConnectorsSubLibCmd3 boltsData3a = new ConnectorsSubLibCmd3(PolarInputType.RowsCols, 0);
        static ConnectorsSubLibCmd3 boltsData3b = new ConnectorsSubLibCmd3(PolarInputType.RowsCols, ShiftId_boltData3b);
        static ConnectorsSubLibCmd3 boltsData3USa = new ConnectorsSubLibCmd3(PolarInputType.RowsCols, ShiftId_boltData3USa);
        static ConnectorsSubLibCmd3 boltsData3USb = new ConnectorsSubLibCmd3(PolarInputType.RowsCols, ShiftId_boltData3USb);

        /// <summary>
        /// MyValidate tests this bit on composite member ids and hides the remaining-part choice
        /// when it is clear. BeamOperationIdMask is subtracted from a beam's OperationId in
        /// CleanUpDefaultValues to get back the operation id.
        /// </summary>
        const int PlateOfBeamFlag = 0x40000000;
        const int BeamOperationIdMask = 0x60000000;
        /// <summary>
        /// These reach properties registered by the weld and bolt sub-commands, so this class can
        /// read, write or hide them directly by number. Each value has to agree with the id the
        /// sub-command actually uses.
        /// </summary>
        const int WeldTypeId = 101;
        const int WeldDataId = 105;
        const int ConnectorsReferencePointId = 202;
        const int ConnectorsSymmetryId = 406;
        const int ConnectorsRowDistancesId = 409;

        static bool positionOfTcleat = false;

        /// <summary>
        /// The legacy second-bolt properties (Conn2*) and the newer ones (Fast2*). MyValidate
        /// always hides both groups together.
        /// </summary>
        static readonly myID[] conn2Enums = new myID[] { myID.Conn2Name, myID.Conn2ReferencePointPosition, myID.Conn2Rows, myID.Conn2Columns, myID.Conn2GridType };
        static readonly myID[] fast2Enums = new myID[] { myID.Fast2Type, myID.Fast2Rows, myID.Fast2Columns, myID.Fast2GridType };

        #endregion

        /// <summary>
        /// myUnitsProvider comes from the base class. It is only created here when the base
        /// constructor left it null, so an existing provider is kept.
        /// </summary>
        public CleatLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new UnitsProvider();
            }
        }

        /// <summary>
        /// Registers every property with its caption, tooltip, default and unit. Property ids come
        /// from myID or from the sub-commands' own id ranges. The end result also depends on the
        /// current design code and rounding setting.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // Stored wizard settings are kept only when they match the current design code.
            // Otherwise defaults for that code are built. With no context, the settings are
            // dropped and the weld material default below becomes null.
            var wizSettings = SettingsStorage.ReadData<WizardSettings>();
            PreferredRounding rounding = PreferredRounding.NotRounded;

            // Without a context or its DataWs, rounding stays NotRounded, so the metric defaults
            // below are used.
            if ((myContextProvider != null) && (myContextProvider.ActualContext.DataWs != null))
            {
                var dsesignCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if ((wizSettings == null) || (dsesignCode != wizSettings.DesignCode))
                    wizSettings = WizardSettings.Default(dsesignCode);
                rounding = myContextProvider.ActualContext.Rounding;
            }
            else
            {
                wizSettings = null;
            }


            CultureInfo cult = CultureInfo.InvariantCulture;
            // def25 and def50 are the default sizes closest to -0.025 and 0.025 for the active
            // rounding. With NotRounded they are typically -0.025 and 0.025, which feed the bolt
            // position defaults below.
            double def25 = DefaultSizeHelper.GetClosestDefaultSize(-0.025, rounding);
            double def50 = DefaultSizeHelper.GetClosestDefaultSize(0.025, rounding);
            double def10 = DefaultSizeHelper.GetClosestDefaultSize(0.01, rounding);

            // These defaults switch to multiples of 0.0254 when rounding is anything other than
            // NotRounded. For example, def_IS4_035 becomes 1.5 × 0.0254 = 0.0381 instead of 0.035.
            double def_IS4_05 = rounding == PreferredRounding.NotRounded ? 0.050 : 0.0508;
            double def_IS4_035 = rounding == PreferredRounding.NotRounded ? 0.035 : 1.5 * 0.0254;
            double default_AngleOffsetTop = rounding == PreferredRounding.NotRounded ? -0.030 : -0.0508;

            def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_CleatHeader, string.Empty);

            // ConnectedMemberEntity and ConnectedToEntity are the selectors actually used by
            // validation and conversion. The binary-serialised list offers a beam-or-plate part
            // type. ConnectedMember, ConnectedMemberPart, ConnectedToMember, ConnectedToPlate and
            // ConnectedToItemType are still registered, but MyValidate hides them. UpdateToV17
            // reads them to build the entity selectors.
            def.AddObject((int)ip.ConnectedMemberEntity, Resources.Member, Resources.CleatConnectedMemberTT,
            new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam }, true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject((int)ip.ConnectedMember, Resources.Member, Resources.CleatConnectedMemberTT, new SelectOpCmdProp(), true);
            def.AddEnum((int)ip.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.None, LibCmdDefines.AddedMemberPartPlusMininusDefine);
            def.AddObject((int)ip.ConnectedMemberPart, Resources.Guss_MemberPlates, Resources.MemberPartCaption, new SelectOpCmdProp(), true);
            def.AddObject((int)ip.ConnectedMember2, Resources.Member + " 2", Resources.CleatConnectedMemberTT, new SelectOpCmdProp(), true);
            def.AddEnum((int)ip.RemainingPart2, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.None, LibCmdDefines.AddedMemberPartPlusMininusDefine);

            def.AddEnum((int)ip.ConnectedToItemType, Resources.ConnectedToType, Resources.ConnectedToTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);

            def.AddObject((int)ip.ConnectedToMember, Resources.ConnectedTo, Resources.Cleat_ConnectedToTT, new SelectOpCmdProp(), true);
            def.AddObject((int)ip.ConnectedToPlate, Resources.ConnectedTo, Resources.Cleat_ConnectedToPlateTT, new SelectOpCmdProp(), true);
            def.AddObject((int)ip.ConnectedToEntity, Resources.ConnectedTo, Resources.Cleat_ConnectedToTT, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam }, true, TypeUnit.None,
                DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            // CssId starts at 0. MyValidate and InitializeOperation replace a zero id with a
            // default angle profile.
            def.AddObject((int)ip.Profile, Resources.Cleat_Profile, Resources.Cleat_ProfileTT, new CssOpCmdProp(), true,
                TypeUnit.Length);

            def.AddBool((int)ip.ProfileConversely, Resources.Cleat_ProfileConversely, Resources.Cleat_ProfileConverselyTT, false);
            // Position and PositionOfTcleat share a caption but offer different choice lists.
            // MyValidate shows only one of them, depending on the profile type.
            def.AddEnum((int)ip.Position, Resources.LocationCaption, Resources.Cleat_PositionTT,
                PositionCode.Behind,
                LibCmdDefines.FrontRearBothDefine);
            def.AddEnum((int)ip.PositionOfTcleat, Resources.LocationCaption, Resources.Cleat_PositionTT,
                PositionCode.Behind,
                LibCmdDefines.FrontRearDefine);
            def.AddBool((int)ip.BehindMemberPlate, Resources.ShiftBehindPlt, Resources.ShiftBehindPltTT, false);

            def.AddEnum((int)ip.ConnectionType, Resources.ConnectionType, Resources.Cleat_PlateConnectionTypeTT, CleatConnectionType.ToConnectionPlate, LibCmdDefines.DefCleatConnectionTypeList);

            // The Gap property is stored in CleatData.Offset by ToCM and read back from it by
            // FromCM.
            def.AddDouble((int)ip.Gap, Resources.Guss_Gap, Resources.FinPlate_GapTT, 0.01, TypeUnit.Length);

            // This choice selects between the centre-line bolt sets (3a/3b) and the top-of-steel
            // sets (3USa/3USb). OffsetTop only applies to the top-of-steel option.
            def.AddEnum((int)ip.PostionRelatedTo, Resources.PlateSizeInputMethod, Resources.PlateSizeInputMethodTT2, PositionRelatedTo.BoltToTheCenterLine, LibCmdDefines.PositionCenterLineTopOfSteelDefine);
            def.AddDouble((int)ip.OffsetTop, Resources.Cmd_BasePlate_OffsetTop, Resources.Cmd_BasePlate_OffsetTopTT, default_AngleOffsetTop, TypeUnit.Length);
            def.AddDouble((int)ip.Length, Resources.Cleat_Length, Resources.Cleat_LengthTT, 0, TypeUnit.Length);
            def.AddDouble((int)ip.Shift, Resources.Cleat_Shift, Resources.Cleat_ShiftTT, 0, TypeUnit.Length);
            def.AddBool((int)ip.CreateNotch, Resources.Notch, Resources.NotchTT, false);
            def.AddDouble((int)ip.NotchOffset, Resources.NotchOffset, Resources.NotchOffsetTT, def10, TypeUnit.Length);



            def.AddGroupe((int)ip.grWeld, Resources.WeldsGroup);


            // The weld sub-command adds the cleat-to-member weld under its own ids, including
            // WeldDataId 105. WeldData2 is the second weld, to the connected-to part. Its material
            // comes from the wizard settings only when those settings exist.
            weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Fillet, Resources.MemberCaption, Resources.CleatToConnectedMemberWeldTT, true, myContextProvider.ActualContext);

            def.AddObject((int)ip.WeldData2, Resources.ConnectedTo, Resources.CleatToConnectedToMemberWeldTT, new WeldDataCmdProp() {
                WeldType = WeldDataCmdProp.WeldTypeCode.Fillet,
                Size = 0,
                Material = wizSettings == null ? null : wizSettings.DefaultWeldingMaterial.IdMprl
            }, true);

            // The default column string is built in invariant culture from the two sizes scaled by
            // 1000 and formatted to one decimal. With def25 = -0.025 and def50 = 0.025 it reads
            // "-25.0; 25.0". The Conn2Columns default below uses the same string.
            boltsData.AddMyDefine(def, Fastener.NotSpecified, rounding, "0", string.Format(cult, "{0:F1}; {1:F1}", def25 * 1000, def50 * 1000), setMetric: false);
            // The four ConnectorsSubLibCmd3 sets are registered in the same definition. The "b"
            // and "USb" calls pass extra false/0 arguments and use the 1000/3000 id offsets, which
            // keeps their properties apart from the primary sets.
            boltsData3a.AddMyDefine(def, Fastener.NotSpecified, rounding, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal, NumberGroups.Create(0.0),
                NumberGroups.CreateGroups(def25, def50), uniqueType: UniqueType.Size | UniqueType.ToDistances);

            boltsData3USa.AddMyDefine(def, Fastener.NotSpecified, def_IS4_05, def_IS4_035, rounding, ConnectorsSubLibCmd3.HeaderType.Cleat_US, uniqueType: UniqueType.ToDistances);

            def.AddBool((int)ip.SameBoltsOnLegs, Resources.Cleat_SameBoltsOnLegs, Resources.Cleat_SameBoltsOnLegsTT, true);

            boltsData3b.AddMyDefine(def, Fastener.NotSpecified, rounding, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal, NumberGroups.Create(0.0),
                NumberGroups.CreateGroups(def25, def50), false, 0, 0, false, uniqueType: UniqueType.Size | UniqueType.ToDistances);

            boltsData3USb.AddMyDefine(def, Fastener.NotSpecified, def_IS4_05, def_IS4_035, rounding, ConnectorsSubLibCmd3.HeaderType.Cleat_US, false, uniqueType: UniqueType.ToDistances);

            // Legacy string-based second-leg bolt properties, kept so that older data can be read.
            // VersionUpdate copies Conn2Rows, Conn2Columns and Conn2GridType into the Fast2*
            // properties.
            def.AddObject((int)ip.Conn2Name, Resources.TypeCaption, Resources.Cmd_BoltTypeTT, new BoltAssemblyOpCmdProp(), true);
            def.AddEnum((int)ip.Conn2ReferencePointPosition, Resources.ReferencePointPosition, Resources.ReferencePointPositionTT, PositionCode.CenterC, LibCmdDefines.MemberXPlusMinusEdgeCustomDefine);
            // The string values go through the named FastenerPosStringConverter with "NoFormat".
            // The rows default "0" means a single row at zero.
            def.AddString((int)ip.Conn2Rows, Resources.Rows, Resources.RowsTT, "0", TypeUnit.Length, "ConModeler ConModeler.ConnectionPlugIn.View.FastenerPosStringConverter", "NoFormat");
            def.AddString((int)ip.Conn2Columns, Resources.Positions, Resources.PositionsOfBoltsTT, string.Format(cult, "{0:F1}; {1:F1}", def25 * 1000, def50 * 1000), TypeUnit.Length, "ConModeler ConModeler.ConnectionPlugIn.View.FastenerPosStringConverter", "NoFormat");
            def.AddEnum((int)ip.Conn2GridType, Resources.ConnectorGrid, Resources.ConnectorGridTT, ConnectorGridType.None, LibCmdDefines.ConnectorsGridTypeDefine);



            // NumberGroups-based second-leg bolt properties. They are filled by VersionUpdate
            // (v14) and by FromCM when a second fastening is present.
            def.AddObject((int)ip.Fast2Type, Resources.TypeCaption, Resources.Cmd_BoltTypeTT, new BoltAssemblyOpCmdProp(), true);
            def.AddObject((int)ip.Fast2Rows, Resources.Rows, Resources.RowsTT, NumberGroups.Create(0.0), false, TypeUnit.Length);
            def.AddObject((int)ip.Fast2Columns, Resources.Positions, Resources.PositionsOfBoltsTT, NumberGroups.CreateGroups(def25, def50), false, TypeUnit.Length);
            def.AddEnum((int)ip.Fast2GridType, Resources.ConnectorGrid, Resources.ConnectorGridTT, ConnectorGridType.None, LibCmdDefines.ConnectorsGridTypeDefine);


            // ShearPlaneThread and BoltShearType are read in MyValidate and pushed into all four
            // bolt sets through SetShearProperties.
            def.AddBool((int)ip.ShearPlaneThread, Resources.ShearPlaneThread, Resources.ShearPlaneThreadTT, true);
            def.AddEnum((int)ip.BoltShearType, Resources.Cmd_Bolt_ShearForceTransfer, Resources.Cmd_Bolt_ShearForceTransferTT, BoltShearType.OnShearPlane, LibCmdDefines.BoltShearTypes);
            def.AddInt((int)ip.Version, "Version", string.Empty, 0);
            // Resets the shared flag each time the definition is built, so conversions that run
            // before the next validation use Position rather than PositionOfTcleat.
            positionOfTcleat = false;
        }

        /// <summary>
        /// Writes default weld type and size for both welds from the welds already in the model.
        /// When cleanup is true it also re-sizes those welds and fills a zero cleat length. It
        /// returns early without DataWs. pDSettings is read without a null check.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract dataWs = context != null ? context.DataWs : null;
            if (dataWs == null)
            {
                return;
            }

            // isEuropean is true only when the preferred rounding is Imperial. It picks the
            // 0.00635 / 0.1016 style defaults below.
            bool isEuropean = pDSettings.PreferredRounding == PreferredRounding.Imperial;
            int currentOperationId = GetOperationID(libData);

            // The connected member is resolved to a plate. A plate selection is looked up
            // directly. A beam selection is a composite id split into beam and plate index. A
            // negative plate index falls back to the beam's first plate, and an index out of range
            // leaves the plate null.
            SelectOpCmdWithFilterSwitchProp connectedMemberIdObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedMemberEntity);
            IPlate connectedMemberPlate = null;
            IPlate connectedToMemberPlate = null;
            int beamId = -1;
            int plateId = -1;
            SelectOpCmdWithFilterSwitchProp connectedBeamIdObj;

            if (connectedMemberIdObj.PartType == RequiredPartType.Plate)
            {
                connectedMemberPlate = context.ConnectionModel.PartByOperationId(connectedMemberIdObj.ActualId) as IPlate;
            }
            else
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedMemberIdObj.ActualId, out beamId, out plateId);
                IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamId);
                if (plateId >= 0)
                {
                    List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beam);
                    if (plates.Count > plateId)
                    {
                        connectedMemberPlate = plates[plateId];
                    }
                }
                else
                {
                    connectedMemberPlate = beam?.Plates?.Values?.FirstOrDefault();
                }
            }

            // The connected-to part is resolved the same way. Here a missing beam also leads to
            // the fallback branch, where the null-conditional chain yields null.
            connectedBeamIdObj = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedToEntity);
            if (connectedBeamIdObj.PartType == RequiredPartType.Plate)
            {
                connectedToMemberPlate = context.ConnectionModel.PartByOperationId(connectedBeamIdObj.ActualId) as IPlate;
            }
            else
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedBeamIdObj.ActualId, out beamId, out plateId);
                IConnectedBeam beamTo = context.ConnectionModel.BeamByOperationId(beamId);
                if (plateId >= 0 && beamTo != null)
                {
                    List<IPlate> platesTo = LibCmdTools.GetPlatesOfBeam(beamTo);
                    if (platesTo.Count > plateId)
                    {
                        connectedToMemberPlate = platesTo[plateId];
                    }
                }
                else
                {
                    connectedToMemberPlate = beamTo?.Plates?.Values?.FirstOrDefault();
                }
            }

            // This is the fallback weld size when no plate or no weld is found. The same value
            // seeds both welds.
            double connMemberMaterialThickness = isEuropean ? 0.00635 : 0.004;

            double defSizeottomPlt = connMemberMaterialThickness;
            double defConPltSize = connMemberMaterialThickness;

            WeldDataCmdProp.WeldTypeCode connectedMemberWeldType = WeldDataCmdProp.WeldTypeCode.Fillet;

            WeldDataCmdProp.WeldTypeCode connectedToMemberWeldType = WeldDataCmdProp.WeldTypeCode.Fillet;

            if (cleanup)
            {
                // Finds the beam created by this operation by taking out the sub-id and mask from
                // its OperationId. For example, with OperationSubId 2 and currentOperationId 7,
                // the beam's OperationId must be 7 + (2 << 16) + 0x60000000 for it to match.
                var connectedMemberBeam = context.ConnectionModel.Beams.Values.FirstOrDefault(b => (b.OperationId - (b.OperationSubId << 16) - BeamOperationIdMask) == currentOperationId);

                // HasValue is an extension from the referenced libraries. The welds of this
                // operation on the member plate are re-sized to the size computed for them. The
                // first weld's type is kept only when its int value is also defined in
                // WeldDataCmdProp.WeldTypeCode.
                if (connectedMemberPlate.HasValue())
                {
                    var welds = context.ConnectionModel.GetWeldsForOperationAndMember(currentOperationId, connectedMemberPlate).Item1;
                    (double size, double effectiveThroat) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);

                    defConPltSize = size;

                    // This writes the new size into the weld objects returned by the model, not
                    // only into libData.
                    welds?.ForEach(w => w.Size = defConPltSize);

                    var w1 = welds == null ? null : welds.FirstOrDefault();
                    if ((w1 != null) && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w1.WeldType))
                        connectedMemberWeldType = (WeldDataCmdProp.WeldTypeCode)w1.WeldType;
                }

                if (connectedToMemberPlate.HasValue())
                {
                    var welds = context.ConnectionModel.GetWeldsForOperationAndMember(currentOperationId, connectedToMemberPlate).Item1;
                    // When no weld of this operation touches the connected-to plate, the welds on
                    // the connected member beam are used instead. That lookup receives a null beam
                    // if the search above found none.
                    if (!welds.Any())
                        welds = context.ConnectionModel.GetWeldsForOperationAndMember(currentOperationId, connectedMemberBeam).Item1;
                    (double size, double effectiveThroat) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);

                    defSizeottomPlt = size;

                    welds?.ForEach(w => w.Size = defSizeottomPlt);

                    var w1 = welds?.FirstOrDefault();
                    if ((w1 != null) && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)w1.WeldType))
                        connectedToMemberWeldType = (WeldDataCmdProp.WeldTypeCode)w1.WeldType;
                }

                // A zero length is replaced first by the operation beam's bounding-box length,
                // rounded to the plate precision. If that is also zero or no beam was found,
                // 0.1016 or 0.1 is used depending on isEuropean.
                double length = 0;
                length = libData.ReadDouble((int)ip.Length);
                if (length.IsZero())
                {
                    if (connectedMemberBeam != null)
                    {
                        length = connectedMemberBeam.BoundingBoxInLcs.Length.Mround2(pDSettings.PrecisionRoundingPlate, thickness: "");
                    }
                    if (length.IsZero())
                    {
                        length = isEuropean ? 0.1016 : 0.1;
                    }
                }
                libData.WriteDouble((int)ip.Length, length);
            }

            // These writes happen even when cleanup is false, so InitializeOperation still gets
            // the fallback weld sizes. The second weld is written with both the member plate and
            // the connected-to plate.
            libData.WriteWeld(connectedMemberWeldType, defConPltSize, connectedMemberPlate, dataWs, WeldDataId);
            libData.WriteWeld(connectedToMemberWeldType, defSizeottomPlt, connectedMemberPlate, connectedToMemberPlate, dataWs, (int)ip.WeldData2);

        }

        /// <summary>
        /// Seeds a new operation. It picks the connected member and the connected-to beam from the
        /// model, writes fixed defaults chosen by rounding, picks a default angle profile, and
        /// finally writes weld defaults via CleanUpDefaultValues without cleanup.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            bool isEuropean = pDSettings.PreferredRounding == PreferredRounding.Imperial;

            // The roundings returned here are not kept. Only the side effects of the call can
            // matter.
            InitializeOperationTools.GetRoundings(pDSettings);

            int currentOperationId = GetOperationID(libData);
            // The first continuous beam is preferred as the connected-to member and the first
            // ended beam as the connected member. If there is no ended beam, the continuous beam
            // is used as the connected member too.
            IConnectedBeam connectedToMemberBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);

            IConnectedBeam connectedMemberBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, true);

            IConnectedBeam connectedMember = connectedMemberBeam ?? connectedToMemberBeam;

            IPlate connectedMemberPlate = null;

            // The member plate is the first plate whose part type is Column, or else the first
            // plate. Its index in the beam's plate list is joined with the beam's operation id
            // into one composite id. That id is split again by ExtractBeamAndPlateOfBeamID in the
            // other methods.
            if (connectedMember?.Plates.Count > 0)
            {
                connectedMemberPlate = connectedMember.Plates.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.Column) ?? connectedMember.Plates.Values.First();
                int fid = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(connectedMember.OperationId, connectedMember.Plates.Values.ToList().IndexOf(connectedMemberPlate));
                libData.WriteObject((int)ip.ConnectedMemberEntity, new SelectOpCmdWithFilterSwitchProp()
                {
                    PartType = RequiredPartType.Beam,
                    ActualId = fid
                });
            }

            // Fallback order for the connected-to member: the continuous beam, then another ended
            // beam that is not the connected member, then the connected member itself.
            var connectedToMember = connectedToMemberBeam ?? InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId).FirstOrDefault(b => b != connectedMember) ?? connectedMember;
            if (connectedToMember != null)
            {
                libData.WriteObject((int)ip.ConnectedToEntity, new SelectOpCmdWithFilterSwitchProp
                {
                    PartType = RequiredPartType.Beam,
                    ActualId = connectedToMember.OperationId
                });
                connectedToMember.Plates.Values.FirstOrDefault();
            }
            // Defaults: notch on, connection type from the manufacturing preference, position
            // BehindAll, and rounding-based length, gap, notch offset and bolt row distances.
            // These are written before the DataWs check, so they apply even when the method
            // returns early.
            libData.WriteBool((int)ip.CreateNotch, true);
            libData.WriteEnum((int)ip.ConnectionType, pDSettings.ManufacturingPreference);
            libData.WriteDouble((int)ip.Length, isEuropean ? 0.1016 : 0.1);
            libData.WriteEnum((int)ip.Position, PositionCode.BehindAll);
            libData.WriteDouble((int)ip.Gap, isEuropean ? 0.0127 : 0.01);
            libData.WriteDouble((int)ip.NotchOffset, isEuropean ? 0.0127 : 0.01);
            // Row distances go straight to the bolt sub-command's id 409. The Imperial set is
            // 0.0254 / -0.0508 and the other is 0.025 / -0.05.
            libData.WriteObject(ConnectorsRowDistancesId, NumberGroups.Create(isEuropean ? new double[] { 0.0254, -0.0508 } : new double[] { 0.025, -0.05}));

            // Profile, OffsetTop and the weld defaults need DataWs, so without it they keep
            // whatever was in libData.
            if (context?.DataWs is null) return;

            MaterialMprlData material = null;
            if (connectedMemberPlate != null)
            {
                // The member plate's material is passed on so that a profile created from the
                // angle table gets the same material.
                material = ParseMaterial(connectedMemberPlate.Material.Name, context.DataWs);
            }
            var profile = libData.ReadObject<CssOpCmdProp>((int)ip.Profile);
            // Looks up a default angle in the web cleat library table. If nothing is found there,
            // it falls back to one already in the model.
            profile.CssId = GetDefaultLProfile(context, pDSettings.WebCleatLibraryId, material);
            libData.WriteObject<CssOpCmdProp>((int)ip.Profile, profile);

            libData.WriteDouble((int)ip.OffsetTop, isEuropean ? -0.0508 : -0.03);
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Validation returns false with ret.Message set when a weld message comes back or the
        /// length is negative. Otherwise it returns true with ret.ResData set to data.
        /// ret.UnVisibility is indexed by property id, and true hides that property. The method
        /// also writes corrected values back into data, such as default bolt types, symmetry,
        /// profile and the T-cleat position.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            CleatConnectionType connectionType = data.ReadEnum<CleatConnectionType>((int)ip.ConnectionType);
            PositionRelatedTo setupType = data.ReadEnum<PositionRelatedTo>((int)ip.PostionRelatedTo);
            // Centre-line setup hides OffsetTop and both US bolt sets. Top-of-steel hides both
            // centre-line sets and Shift. It also hides Length for three connection types. Any
            // other value throws.
            switch (setupType)
            {
                case PositionRelatedTo.BoltToTheCenterLine:
                    WriteVisibility(ret.UnVisibility, (int)ip.OffsetTop, true);
                    boltsData3USa.HideAll(ret.UnVisibility);
                    boltsData3USb.HideAll(ret.UnVisibility);
                    break;
                case PositionRelatedTo.BoltToTheTopOfSteel:
                    boltsData3a.HideAll(ret.UnVisibility);
                    boltsData3b.HideAll(ret.UnVisibility);
                    WriteVisibility(ret.UnVisibility, (int)ip.Shift, true);
                    if (connectionType == CleatConnectionType.ToConnectionPlate || connectionType == CleatConnectionType.BehindProfileBolted || connectionType == CleatConnectionType.BehindMemberFlange)
                    {
                        WriteVisibility(ret.UnVisibility, (int)ip.Length, true);
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }

            bool changeData = false;

            var currentOperationId = GetOperationID(data);

            ret.UnVisibility[(int)ip.PositionOfTcleat] = true;
            var connectedBeamIdObj = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedMemberEntity);
            int beamId = -1;
            int plateId = -1;

            // A plate selection is filtered by LibCmdTools. A beam selection may have its id
            // changed by the filter. When it changes, beam and plate index are split again so the
            // steps below use the new beam.
            if (connectedBeamIdObj.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, connectedBeamIdObj, (int)ip.ConnectedMemberEntity);
            }
            else
            {
                int oldValue = connectedBeamIdObj.ActualId;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedBeamIdObj.ActualId, out beamId, out plateId);
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, connectedBeamIdObj, (int)ip.ConnectedMemberEntity);
                changeData = oldValue != connectedBeamIdObj.ActualId;
                if (changeData)
                {
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedBeamIdObj.ActualId, out beamId, out plateId);
                }
            }

            // When the PlateOfBeamFlag bit is clear in the member id, the remaining-part choice is
            // hidden.
            if ((connectedBeamIdObj.ActualId & PlateOfBeamFlag) == 0)
            {
                ret.UnVisibility[(int)ip.RemainingPart] = true;
            }

            // Member 2 only applies when the member is a beam. Its candidate list comes from
            // GetFilteredBeam2 for the current beam id, so beamId must already be resolved at this
            // point.
            if (connectedBeamIdObj.PartType == RequiredPartType.Plate)
            {
                ret.UnVisibility[(int)ip.RemainingPart2] = ret.UnVisibility[(int)ip.ConnectedMember2] = true;
            }
            else
            {
                var connectedBeamIdObj2 = data.ReadObject<SelectOpCmdProp>((int)ip.ConnectedMember2);
                int oldValue = connectedBeamIdObj2.ActualId;
                var connectedBeam2 = GetFilteredBeam2(context, new SelectOpCmdProp() { ActualId = beamId });
                LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, connectedBeamIdObj2, (int)ip.ConnectedMember2, true, connectedBeam2);
                changeData |= oldValue != connectedBeamIdObj2.ActualId;

                if ((connectedBeamIdObj2.ActualId & PlateOfBeamFlag) == 0)
                {
                    ret.UnVisibility[(int)ip.RemainingPart2] = true;
                }
            }

            // When the connected-to id is 0 or equals the member beam, it is set to the first key
            // in DataWs.Beams that differs from beamId. If every key equals beamId, the id stays
            // as it was.
            var connectedToMemberIdObj = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedToEntity);
            if (connectedToMemberIdObj.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, connectedToMemberIdObj, (int)ip.ConnectedToEntity);
            }
            else
            {
                int oldValue = connectedToMemberIdObj.ActualId;
                if (connectedToMemberIdObj.ActualId == 0 || connectedToMemberIdObj.ActualId == beamId)
                {
                    foreach (var keyValue in context.DataWs.Beams)
                    {
                        if (keyValue.Key != beamId)
                        {
                            connectedToMemberIdObj.ActualId = keyValue.Key;
                            changeData = true;
                            break;
                        }
                    }
                }

                // If the member is a plate, the connected-to beam is filtered as a beam-with-plate
                // selection. Otherwise it is filtered as a plain beam, passing the member beam id.
                // changeData is overwritten here, not combined with the earlier value.
                if (connectedBeamIdObj.PartType == RequiredPartType.Plate)
                {
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedBeamIdObj.ActualId, out beamId, out plateId);
                    LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, connectedToMemberIdObj, (int)ip.ConnectedToEntity);
                    changeData = oldValue != connectedToMemberIdObj.ActualId;
                    if (changeData)
                    {
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedBeamIdObj.ActualId, out beamId, out plateId);
                    }
                }
                else
                {
                    LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, connectedToMemberIdObj, (int)ip.ConnectedToEntity, false, new SelectOpCmdProp { ActualId = beamId });
                    changeData = oldValue != connectedToMemberIdObj.ActualId;
                }
            }

            // The legacy selectors and the legacy and new second-bolt groups are always hidden.
            // Version and SameBoltsOnLegs are hidden too, though some connection types below show
            // SameBoltsOnLegs again.
            WriteVisibility(ret.UnVisibility, (int)ip.ConnectedMember, true);
            WriteVisibility(ret.UnVisibility, (int)ip.ConnectedMemberPart, true);
            WriteVisibility(ret.UnVisibility, (int)ip.ConnectedToItemType, true);
            WriteVisibility(ret.UnVisibility, (int)ip.ConnectedToMember, true);
            WriteVisibility(ret.UnVisibility, (int)ip.ConnectedToPlate, true);


            LibCmdTools.SetVisibilityFor(conn2Enums, true, ret.UnVisibility);
            LibCmdTools.SetVisibilityFor(fast2Enums, true, ret.UnVisibility);
            LibCmdTools.SetVisibilityFor((int)ip.Version, true, ret.UnVisibility);
            LibCmdTools.SetVisibilityFor((int)ip.SameBoltsOnLegs, true, ret.UnVisibility);

            // Cleared before the bolt checks, so changes to member selection do not count toward
            // the bolt validation. ValidatePrimaryBoltData also takes this flag by value, so
            // changes made inside it are not passed back here.
            changeData = false;

            // The per-set shear fields are hidden, and the shared ShearPlaneThread and
            // BoltShearType values are copied into every bolt set so that all of them agree.
            boltsData3a.HideShearProperties(ret.UnVisibility);
            boltsData3b.HideShearProperties(ret.UnVisibility);
            boltsData3USa.HideShearProperties(ret.UnVisibility);
            boltsData3USb.HideShearProperties(ret.UnVisibility);

            bool isShearThreadProperty = data.ReadBool((int)ip.ShearPlaneThread);
            BoltShearType shearType = data.ReadEnum<BoltShearType>((int)ip.BoltShearType);
            boltsData3a.SetShearProperties(data, isShearThreadProperty, shearType);
            boltsData3b.SetShearProperties(data, isShearThreadProperty, shearType);
            boltsData3USa.SetShearProperties(data, isShearThreadProperty, shearType);
            boltsData3USb.SetShearProperties(data, isShearThreadProperty, shearType);

            switch (connectionType)
            {
                // Bolted to a connection plate: weld fields are hidden, SameBoltsOnLegs is shown,
                // and the bolt reference point is hidden. Primary bolts use rows by spacing and
                // columns by number.
                case CleatConnectionType.ToConnectionPlate:
                    LibCmdTools.SetVisibilityFor((int)ip.grWeld, true, ret.UnVisibility);
                    LibCmdTools.SetVisibilityFor((int)ip.SameBoltsOnLegs, false, ret.UnVisibility);
                    LibCmdTools.SetVisibilityForAll<WeldSubLibCmd.myID>(true, ret.UnVisibility);
                    LibCmdTools.SetVisibilityFor((int)ip.WeldData2, true, ret.UnVisibility);
                    ret.UnVisibility[ConnectorsReferencePointId] = true;



                    ValidatePrimaryBoltData(initialize, data, context, ret, changeData, setupType, PlateSizeMethodTypes.RowsBySpace_ColsByNumber);

                    // With different bolts on each leg, both second-leg bolt types default to the
                    // first bolt assembly in DataWs when unset. First throws if DataWs has none.
                    if (data.ReadBool((int)ip.SameBoltsOnLegs))
                    {
                        HideSecondaryBoltData(ret);
                    }
                    else
                    {
                        BoltAssemblyOpCmdProp boltDefId = data.ReadObject<BoltAssemblyOpCmdProp>((int)ip.Conn2Name);
                        if (boltDefId.Id == default)
                        {
                            boltDefId.Id = context.DataWs.BoltAssembly.First().Key;
                            data.WriteObject((int)ip.Conn2Name, boltDefId);
                            changeData = true;
                        }
                        BoltAssemblyOpCmdProp boltDefId2 = data.ReadObject<BoltAssemblyOpCmdProp>((int)ip.Fast2Type);
                        if (boltDefId2.Id == default)
                        {
                            boltDefId2.Id = context.DataWs.BoltAssembly.First().Key;
                            data.WriteObject((int)ip.Fast2Type, boltDefId2);
                            changeData = true;
                        }
                        // Called with the id offsets of the second-leg sets (1000 and 3000),
                        // matching the offsets the primary call uses (0 and 2000).
                        LibItemDataExtensions.SwitchBoltProperties(data, setupType, ShiftId_boltData3b, ShiftId_boltData3USb);

                        switch (setupType)
                        {
                            case PositionRelatedTo.BoltToTheCenterLine:
                                boltsData3USb.HideAll(ret.UnVisibility);
                                boltsData3b.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.RowsBySpace_ColsByNumber, ref changeData);
                                // The centre-line second set is forced to point-symmetric through
                                // its shifted symmetry id, 406 + 1000.
                                data.WriteEnum(ConnectorsSymmetryId + ShiftId_boltData3b, Symmetry.PointSymmetric);
                                break;
                            case PositionRelatedTo.BoltToTheTopOfSteel:
                                boltsData3b.HideAll(ret.UnVisibility);
                                boltsData3USb.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.RowsBySpace_ColsByNumber, ref changeData);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                    break;
                // Welded to the profile: all bolt sets and the shared shear fields are hidden, and
                // only the weld is validated. A non-empty weld message fails validation.
                case CleatConnectionType.ToProfile:
                    HideAllBoltData(ret);
                    WriteVisibility(ret.UnVisibility, (int)ip.ShearPlaneThread, true);
                    WriteVisibility(ret.UnVisibility, (int)ip.BoltShearType, true);
                    string message = weldData.MyValidate(initialize, data, context, ret, ref changeData);
                    LibCmdTools.SetVisibilityFor((int)ip.SameBoltsOnLegs, true, ret.UnVisibility);
                    if (!string.IsNullOrEmpty(message))
                    {
                        ret.Message = message;
                        return false;
                    }
                    break;
                // Bolted behind the profile: the weld sub-command's fields are hidden, and only
                // the primary bolts are validated, with rows by number and columns by spacing.
                case CleatConnectionType.BehindProfileBolted:
                    LibCmdTools.SetVisibilityForAll<WeldSubLibCmd.myID>(true, ret.UnVisibility);
                    ValidatePrimaryBoltData(initialize, data, context, ret, changeData, setupType, PlateSizeMethodTypes.RowsByNumber_ColsBySpace);
                    HideSecondaryBoltData(ret);
                    break;
                // Behind the member flange: WeldData2 is hidden, the first weld is checked before
                // the bolts, and a weld message fails validation before the bolts are reached.
                case CleatConnectionType.BehindMemberFlange:
                    LibCmdTools.SetVisibilityFor((int)ip.WeldData2, true, ret.UnVisibility);
                    message = weldData.MyValidate(initialize, data, context, ret, ref changeData);
                    if (!string.IsNullOrEmpty(message))
                    {
                        ret.Message = message;
                        return false;
                    }
                    ValidatePrimaryBoltData(initialize, data, context, ret, changeData, setupType, PlateSizeMethodTypes.RowsByNumber_ColsBySpace);
                    HideSecondaryBoltData(ret);
                    break;
                // These three types leave the visibility set so far unchanged. VersionUpdate
                // rewrites Betweenplates and ToConnectionPlateBehindMemberFlange when it upgrades
                // data older than version 3.
                case CleatConnectionType.Betweenplates:
                case CleatConnectionType.ToConnectionPlateBehindMemberFlange:
                case CleatConnectionType.ToConnectionPlateBolted:
                    break;
                // Other types hide the weld type, the reference point and SameBoltsOnLegs, then
                // validate the primary bolts and then the weld.
                default:
                    ret.UnVisibility[WeldTypeId] = ret.UnVisibility[ConnectorsReferencePointId] = ret.UnVisibility[(int)ip.SameBoltsOnLegs] = true;
                    ValidatePrimaryBoltData(initialize, data, context, ret, changeData, setupType, PlateSizeMethodTypes.RowsByNumber_ColsBySpace);
                    HideSecondaryBoltData(ret);
                    message = weldData.MyValidate(initialize, data, context, ret, ref changeData);
                    if (!string.IsNullOrEmpty(message))
                    {
                        ret.Message = message;
                        return false;
                    }
                    break;
            }

            if (!data.ReadBool((int)ip.CreateNotch))
            {
                ret.UnVisibility[(int)ip.NotchOffset] = true;
            }

            // With position BehindAll, the shift-behind-plate option is forced off and hidden.
            if (data.ReadEnum<PositionCode>((int)ip.Position) == PositionCode.BehindAll)
            {
                data.WriteBool((int)ip.BehindMemberPlate, false);
                LibCmdTools.SetVisibilityFor((int)ip.BehindMemberPlate, true, ret.UnVisibility);
            }

            // A zero profile id is replaced by the first suitable angle already in the model. This
            // overload never adds a new profile.
            var profile = data.ReadObject<CssOpCmdProp>((int)ip.Profile);
            if (profile.CssId == 0)
            {
                int cssId = GetDefaultLProfile(context);
                profile.CssId = cssId;
                data.WriteObject((int)ip.Profile, profile);
                ret.ResData = data;
            }

            // Only a strictly negative length fails. A length of 0 passes, and
            // CleanUpDefaultValues replaces it later.
            if (data.ReadDouble((int)ip.Length) < 0)
            {
                var message = string.Format(Resources.NegativeValue, Resources.Cleat_Length);
                ret.Message = message;
                return false;
            }

            var crossSectionId = data.ReadObject<CssOpCmdProp>((int)ip.Profile);

            // The indexer throws if the profile id is not a key in CrossSections. The type pattern
            // skips entries that are not WsLibCssService cross-section data.
            if (context.DataWs.CrossSections[crossSectionId.CssId] is SyneLin.WsLibCssService.CrossSectionData css)
            {
                var cssItem = css.ReadData();
                if (cssItem != null)
                {
                    var cssOperator = SyneLin.WsLibCssService.CssItemFactory.Create(css.LibraryId);
                    var localCss = cssOperator.GetCrossSection(cssItem, cssOperator.GetLocalCssFactory());

                    if (localCss?.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.UProfile || localCss?.CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ISection)
                    {
                        var oldPosition = data.ReadEnum((int)ip.Position);
                        var cleatPosition = data.ReadEnum((int)ip.PositionOfTcleat);
                        data.WriteEnum((int)ip.Position, cleatPosition);
                        ret.UnVisibility[(int)ip.Position] = true;
                        ret.UnVisibility[(int)ip.PositionOfTcleat] = false;

                        ret.UnVisibility[(int)ip.ProfileConversely] = true;
                        data.WriteBool((int)ip.ProfileConversely, false);

                        ret.UnVisibility[(int)ip.BehindMemberPlate] = true;
                        data.WriteBool((int)ip.BehindMemberPlate, false);

                        data.WriteBool((int)ip.SameBoltsOnLegs, false);
                        ret.UnVisibility[(int)ip.SameBoltsOnLegs] = true;

                        positionOfTcleat = true;
                    }
                    else
                    {
                        positionOfTcleat = false;
                    }
                }
            }
            // ResData is set to the possibly modified data on every successful path.
            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Validates the generic bolt sub-command and then the primary bolt set that matches the
        /// setup type. changeData is a copy, so its updates stay inside this method.
        /// </summary>
        void ValidatePrimaryBoltData(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, bool changeData, PositionRelatedTo positionRelatedTo, PlateSizeMethodTypes plateSizeMethod)
        {
            boltsData.MyValidate(initialize, data, context, ret, plateSizeMethod, ref changeData);
            LibItemDataExtensions.SwitchBoltProperties(data, positionRelatedTo, 0, ShiftId_boltData3USa);

            // The centre-line primary set is forced to point-symmetric at the unshifted symmetry
            // id 406. The top-of-steel set keeps its own symmetry.
            switch (positionRelatedTo)
            {
                case PositionRelatedTo.BoltToTheCenterLine:
                    boltsData3a.MyValidate(initialize, data, context, ret, plateSizeMethod, ref changeData);
                    data.WriteEnum(ConnectorsSymmetryId, Symmetry.PointSymmetric);
                    break;
                case PositionRelatedTo.BoltToTheTopOfSteel:
                    boltsData3USa.MyValidate(initialize, data, context, ret, plateSizeMethod, ref changeData);
                    break;
                default:
                    throw new NotImplementedException();
            }


        }

        /// <summary>
        /// Hides both second-leg sets. Used for every connection type that bolts only one leg.
        /// </summary>
        void HideSecondaryBoltData(ValidateResult ret)
        {
            boltsData3b.HideAll(ret.UnVisibility);
            boltsData3USb.HideAll(ret.UnVisibility);
        }

        /// <summary>
        /// Hides all five bolt sub-commands. Used when the cleat is welded to the profile.
        /// </summary>
        void HideAllBoltData(ValidateResult ret)
        {
            boltsData.HideAll(ret.UnVisibility);
            boltsData3a.HideAll(ret.UnVisibility);
            boltsData3b.HideAll(ret.UnVisibility);
            boltsData3USa.HideAll(ret.UnVisibility);
            boltsData3USb.HideAll(ret.UnVisibility);
        }

        /// <summary>
        /// Builds the member-2 candidates: every beam whose cross-section type differs from the
        /// given beam's, followed by the given beam itself. It throws if the given id matches no
        /// beam, because connectedMember would be null. Each beam is looked up again by its own
        /// operation id to get its cross-section.
        /// </summary>
        List<SelectOpCmdProp> GetFilteredBeam2(IConnectionEditorContext context, SelectOpCmdProp connectedBeam)
        {
            IConnectedBeam connectedMember = context.ConnectionModel.BeamByOperationId(connectedBeam.ActualId);

            var opProps = context.ConnectionModel.Beams.Values
                .Where(b => !(context.ConnectionModel.BeamByOperationId(b.OperationId).CrossSection.CrossSectionType == connectedMember.CrossSection.CrossSectionType))
                .Select(b => new SelectOpCmdProp() { ActualId = b.OperationId }).ToList();

            opProps.Add(new SelectOpCmdProp() { ActualId = connectedBeam.ActualId });
            return opProps;
        }

        /// <summary>
        /// Upgrades stored data step by step according to the version it was saved with. The weld
        /// sub-command is upgraded first. The v14 bolt conversion runs before the v17 selector
        /// conversion, so data older than 14 gets the first but not the second.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldData.VersionUpdate(libData, globalVersion);

            // Before version 3, WeldData2 takes its type and size from the first weld. A null
            // second weld is created first. The two old connection types are then mapped to newer
            // ones, and the second weld type is cleared.
            if (globalVersion < 3)
            {
                var weldtype1 = libData.ReadObject<WeldDataCmdProp>(WeldDataId);
                WeldDataCmdProp weldType = libData.ReadObject<WeldDataCmdProp>((int)ip.WeldData2);
                if (weldType == null)
                {
                    weldType = new WeldDataCmdProp();
                }
                weldType.WeldType = weldtype1.WeldType;
                weldType.Size = weldtype1.Size;
                libData.WriteObject((int)ip.WeldData2, weldType);

                CleatConnectionType cleatConnectionType = libData.ReadEnum<CleatConnectionType>((int)ip.ConnectionType);
                if (cleatConnectionType == CleatConnectionType.Betweenplates)
                {
                    libData.WriteEnum((int)ip.ConnectionType, CleatConnectionType.BehindProfileBolted);
                    weldType.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject((int)ip.WeldData2, weldType);
                }
                else if (cleatConnectionType == CleatConnectionType.ToConnectionPlateBehindMemberFlange)
                {
                    libData.WriteEnum((int)ip.ConnectionType, CleatConnectionType.ToProfile);
                    weldType.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject((int)ip.WeldData2, weldType);
                }
            }

            #region V14

            // Before version 14, the primary bolts are converted to the fastener form. The
            // string-based second-leg rows and columns are parsed into NumberGroups with the same
            // factor of 1000 that the default strings were formatted with.
            if (globalVersion < 14)
            {
                ConnectorsSubLibCmd2.ConvertToFasteners(libData, libData, default(PlateSizeMethodTypes), Fastener.NotSpecified, false);

                libData.WriteObject((int)ip.Fast2Rows, ConnectorsSubLibCmd2.ParseToNumberGroups(libData.ReadString((int)ip.Conn2Rows), 1000));
                libData.WriteObject((int)ip.Fast2Columns, ConnectorsSubLibCmd2.ParseToNumberGroups(libData.ReadString((int)ip.Conn2Columns), 1000));
                libData.WriteEnum((int)ip.Fast2GridType, libData.ReadEnum<ConnectorGridType>((int)ip.Conn2GridType));
            }

            #endregion

            // Only data saved at versions 14 to 16 gets the entity selectors rebuilt from the
            // legacy selectors.
            if (globalVersion < 17 && globalVersion > 13)
            {
                UpdateToV17(libData);
            }

        }


        /// <summary>
        /// Builds ConnectedMemberEntity and ConnectedToEntity from the legacy separate selectors.
        /// The connected-to id is taken from ConnectedToMember for a beam and from ConnectedToPlate
        /// otherwise.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            SelectOpCmdProp connectedMemberId = libData.ReadObject<SelectOpCmdProp>((int)ip.ConnectedMember);
            SelectOpCmdProp connectedMemberPartId = libData.ReadObject<SelectOpCmdProp>((int)ip.ConnectedMemberPart);
            SelectOpCmdProp connectedToMemberId = libData.ReadObject<SelectOpCmdProp>((int)ip.ConnectedToMember);
            SelectOpCmdProp connectedToPlateId = libData.ReadObject<SelectOpCmdProp>((int)ip.ConnectedToPlate);

            var type = libData.ReadEnum<RequiredPartType>((int)ip.ConnectedToItemType);
            var connectedToItemType = type;

            // The legacy part id is one-based, as FromCM writes it, so 1 is subtracted. For
            // example, part 1 becomes plate index 0, and part 0 becomes -1, which the other
            // methods treat as "no plate of the beam".
            int connectedMemberPlateId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(connectedMemberId.ActualId, connectedMemberPartId.ActualId - 1);
            var connectedMember = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = connectedMemberPlateId };

            var connectedTo = new SelectOpCmdWithFilterSwitchProp() { PartType = connectedToItemType, ActualId = connectedToItemType == RequiredPartType.Beam ? connectedToMemberId.ActualId : connectedToPlateId.ActualId };

            libData.WriteObject((int)ip.ConnectedMemberEntity, connectedMember);
            libData.WriteObject((int)ip.ConnectedToEntity, connectedTo);
        }


        #region Intelligent model

        #region CM -> LIB

        /// <summary>
        /// Fills libData from a CleatData model. It writes both the entity selectors and the legacy
        /// selectors, then profile, geometry, welds and bolts. The position field is chosen by the
        /// shared positionOfTcleat flag.
        /// </summary>
        public override void FromCM(LibItemData libData, CleatData cmdData, IConnectionEditorContext context)
        {
            int plateIndex = 0;
            // ConnectedMemberPart is parsed into a beam operation id and a plate id. The plate id
            // is turned into an index in the beam's plate list. FindIndex gives -1 when the plate
            // is not found. When the beam is not found the index stays 0.
            ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedMemberPart, out int beamOperationId, out int plateId);
            IConnectedBeam connectedMemberBeam = context.ConnectionModel.Beams?.Values.FirstOrDefault(beam => beam.OperationId == beamOperationId);
            if (connectedMemberBeam != null)
            {
                plateIndex = LibCmdTools.GetPlatesOfBeam(connectedMemberBeam).FindIndex(p => p.Id == plateId);
            }

            SelectOpCmdWithFilterSwitchProp opConnectedBeam = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam };
            opConnectedBeam.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, plateIndex);
            libData.WriteObject((int)ip.ConnectedMemberEntity, opConnectedBeam);
            // ParseBeamPath comes from the base class. It turns model paths into operation ids for
            // the legacy member selectors.
            libData.WriteObject((int)ip.ConnectedMember, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ConnectedMemberPath, context) });

            libData.WriteEnum((int)ip.RemainingPart, cmdData.RemainingPart);
            libData.WriteObject((int)ip.ConnectedMember2, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ConnectedMember2Path, context) });
            libData.WriteEnum((int)ip.RemainingPart2, cmdData.RemainingPart2);

            // A plate path produces a plate entity built from the parent operation id and the part
            // sub-id. Without a plate path, the member path produces a beam entity.
            if (!string.IsNullOrEmpty(cmdData.ConnectedToPlatePath))
            {
                ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out uint parentOpId, out uint partSubId);
                SelectOpCmdWithFilterSwitchProp connectedToEntity = new SelectOpCmdWithFilterSwitchProp() { ActualId = (int)ConnectionModelTools.GetIdentifier(parentOpId, partSubId), PartType = RequiredPartType.Plate };

                libData.WriteObject((int)ip.ConnectedToEntity, connectedToEntity);
            }
            else
            {
                var connectedToMemberId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedToMemberPath);

                libData.WriteObject((int)ip.ConnectedToEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = connectedToMemberId, PartType = RequiredPartType.Beam });
            }

            // The legacy selectors are written from the same paths. ConnectedToItemType records
            // which of the two kinds was used.
            if (!string.IsNullOrEmpty(cmdData.ConnectedToPlatePath))
            {
                ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out uint parentOpId, out uint partSubId);
                SelectOpCmdProp connectedTo = new SelectOpCmdProp() { ActualId = (int)ConnectionModelTools.GetIdentifier(parentOpId, partSubId) };

                libData.WriteObject((int)ip.ConnectedToPlate, connectedTo);
                libData.WriteEnum((int)ip.ConnectedToItemType, RequiredPartType.Plate);
            }
            else
            {
                SelectOpCmdProp connectedTo = new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ConnectedToMemberPath, context) };
                libData.WriteObject((int)ip.ConnectedToMember, connectedTo);

                // The legacy member part is one-based. It defaults to 1, and becomes the plate's
                // index plus 1 when its beam is found, so a plate that is not found gives 0.
                // Without the beam, the raw parsed plate id is kept.
                plateId = 1;
                if (cmdData.ConnectedMemberPart != null && ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedMemberPart, out int beamId, out int parsedPlateId))
                {
                    plateId = parsedPlateId;
                    IConnectedBeam memberBeam = context.ConnectionModel.Beams?.Values.FirstOrDefault(beam => beam.OperationId == beamId);
                    if (memberBeam != null)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(memberBeam);
                        plateId = plates.FindIndex(p => p.Id == plateId) + 1;
                    }
                }
                libData.WriteObject((int)ip.ConnectedMemberPart, new SelectOpCmdProp() { ActualId = plateId });
                libData.WriteEnum((int)ip.ConnectedToItemType, RequiredPartType.Beam);
            }

            // The profile name is resolved to a cross-section id in DataWs. ToCM writes it back as
            // "#" followed by the id.
            libData.WriteObject((int)ip.Profile, LibCmdTools.ParseCssId(cmdData.ProfileName, context.DataWs));

            libData.WriteBool((int)ip.ProfileConversely, cmdData.ProfileConversely);
            libData.WriteDouble((int)ip.Length, cmdData.Length);
            libData.WriteDouble((int)ip.Shift, cmdData.Shift);
            // When the last validation saw a T-cleat profile, the position goes to
            // PositionOfTcleat, which MyValidate copies into Position.
            if (positionOfTcleat)
            {
                libData.WriteEnum((int)ip.PositionOfTcleat, cmdData.Position);
            }
            else
            {
                libData.WriteEnum((int)ip.Position, cmdData.Position);
            }
            libData.WriteEnum((int)ip.ConnectionType, cmdData.ConnectionType);
            libData.WriteDouble((int)ip.Gap, cmdData.Offset);
            libData.WriteBool((int)ip.CreateNotch, cmdData.CreateNotch);
            libData.WriteBool((int)ip.BehindMemberPlate, cmdData.BehindMemberPlate);
            libData.WriteDouble((int)ip.NotchOffset, cmdData.NotchOffset);

            weldData.FromCM(libData, cmdData.Weld, context);

            // The second weld is written only when the model has one. Its material is looked up by
            // name in DataWs.
            if (cmdData.Weld2 != null)
            {
                MaterialMprlData mat = ParseMaterial(cmdData.Weld2.WeldMaterialName, context.DataWs);
                WeldDataCmdProp weld2 = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.Weld2.WeldType, Size = cmdData.Weld2.Size, Material = mat };
                libData.WriteObject((int)ip.WeldData2, weld2);
            }

            // The primary bolt set filled depends on the model's PositionRelatedTo. The value is
            // also stored, so MyValidate shows the matching set.
            boltsData.FromCM(libData, cmdData.Anchoring, context);
            libData.WriteEnum((int)ip.PostionRelatedTo, cmdData.PositionRelatedTo);
            switch (cmdData.PositionRelatedTo)
            {
                case PositionRelatedTo.BoltToTheCenterLine:
                    boltsData3a.FromCM(libData, cmdData.Fastening, context);
                    break;
                case PositionRelatedTo.BoltToTheTopOfSteel:
                    boltsData3USa.FromCM(libData, cmdData.Fastening, context);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // With different bolts on each leg, data comes from Fastening2 in the newer form, or
            // else from Anchoring2 in the legacy string form.
            bool sameBoltsOnLegs = cmdData.SameBoltsOnLegs;
            libData.WriteBool((int)ip.SameBoltsOnLegs, sameBoltsOnLegs);
            if (!sameBoltsOnLegs)
            {
                if (cmdData.Fastening2 != null)
                {
                    BoltAssemblyOpCmdProp boltAssembly = libData.ReadObject<BoltAssemblyOpCmdProp>((int)ip.Conn2Name);
                    BoltAssemblyOpCmdProp boltAssembly2 = libData.ReadObject<BoltAssemblyOpCmdProp>((int)ip.Fast2Type);

                    // Fastener names that start with '#' carry a bolt assembly id after the '#'.
                    // Any other name falls back to the first assembly in DataWs. Conn2Name takes
                    // the id from the primary Fastening and Fast2Type takes it from Fastening2. A
                    // name with no digits after '#' makes int.Parse throw.
                    if (cmdData.Fastening.FastenerName[0] == '#')
                        boltAssembly.Id = int.Parse(cmdData.Fastening.FastenerName.Substring(1));
                    else
                        boltAssembly.Id = context.DataWs.BoltAssembly.First().Key;
                    libData.WriteObject((int)ip.Conn2Name, boltAssembly);

                    if (cmdData.Fastening2.FastenerName[0] == '#')
                        boltAssembly2.Id = int.Parse(cmdData.Fastening2.FastenerName.Substring(1));
                    else
                        boltAssembly2.Id = context.DataWs.BoltAssembly.First().Key;
                    libData.WriteObject((int)ip.Fast2Type, boltAssembly2);

                    if (cmdData.Fastening2.Rows != null)
                    {
                        libData.WriteObject((int)ip.Fast2Rows, cmdData.Fastening2.Rows);
                    }
                    if (cmdData.Fastening2.Cols != null)
                    {
                        libData.WriteObject((int)ip.Fast2Columns, cmdData.Fastening2.Cols);
                    }
                    libData.WriteEnum((int)ip.Fast2GridType, cmdData.Fastening2.RowsGridType);

                    switch (cmdData.PositionRelatedTo)
                    {
                        case PositionRelatedTo.BoltToTheCenterLine:
                            boltsData3b.FromCM(libData, cmdData.Fastening2, context);
                            break;
                        case PositionRelatedTo.BoltToTheTopOfSteel:
                            boltsData3USb.FromCM(libData, cmdData.Fastening2, context);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }
                else if (cmdData.Anchoring2 != null)
                {
                    BoltAssemblyOpCmdProp boltAssembly = libData.ReadObject<BoltAssemblyOpCmdProp>((int)ip.Conn2Name);
                    if (cmdData.Anchoring.AnchorName[0] == '#')
                        boltAssembly.Id = int.Parse(cmdData.Anchoring.AnchorName.Substring(1));
                    else
                        boltAssembly.Id = context.DataWs.BoltAssembly.First().Key;
                    libData.WriteObject((int)ip.Conn2Name, boltAssembly);

                    libData.WriteString((int)ip.Conn2Rows, cmdData.Anchoring2.Rows);
                    libData.WriteString((int)ip.Conn2Columns, cmdData.Anchoring2.Cols);
                    libData.WriteEnum((int)ip.Conn2ReferencePointPosition, cmdData.Anchoring2.ReferencePointPosition);
                    libData.WriteEnum((int)ip.Conn2GridType, cmdData.Anchoring2.GridType);
                }
            }

            libData.WriteDouble((int)ip.OffsetTop, cmdData.OffsetTop);


        }

        #endregion

        #region LIB -> CM
        /// <summary>
        /// Fills a CleatData model from libData. Selector ids are turned back into model paths, the
        /// second member's plate is chosen by geometry, and bolts are read from the sets that match
        /// PostionRelatedTo. The position is read from the field chosen by the shared
        /// positionOfTcleat flag.
        /// </summary>
        public override void ToCM(CleatData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            SelectOpCmdWithFilterSwitchProp connectedMember = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedMemberEntity);
            int beamId = -1, plateId = -1;
            IPlate plate = null;
            // A plate member clears ConnectedMemberPart. A beam member sets ConnectedMemberPart
            // only when the plate index is within range. A negative index clears it, and an index
            // that is too high leaves it as it was.
            if (connectedMember.PartType == RequiredPartType.Plate)
            {
                cmdData.ConnectedPlatePath = LibCmdTools.GetPlatePath(connectedMember.ActualId, context);
                cmdData.ConnectedMemberPart = null;
            }
            else
            {
                LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedMember.ActualId, out beamId, out plateId);
                var connMember = context.ConnectionModel.BeamByOperationId(beamId);
                if (connMember != null)
                {
                    cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(connMember.OperationId, context);

                    if (plateId >= 0)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(connMember);
                        if (plates.Count > plateId && plateId > -1)
                        {
                            plate = plates[plateId];
                            cmdData.ConnectedMemberPart = LibCmdTools.GetPlateOfBeamPath(beamId, plate.Id, context);
                        }
                    }
                    else
                    {
                        cmdData.ConnectedMemberPart = null;
                    }
                }
            }
            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)ip.RemainingPart);

            SelectOpCmdProp opConnectedMember2 = libData.ReadObject<SelectOpCmdProp>((int)ip.ConnectedMember2);
            cmdData.ConnectedMember2Path = LibCmdTools.GetBeamPathOrNull(opConnectedMember2.ActualId, context);
            cmdData.RemainingPart2 = libData.ReadEnum<AddedMemberPartCode>((int)ip.RemainingPart2);

            // Member 2 is resolved only for a positive id. Its plate starts as the same index as
            // member 1's plate.
            if (opConnectedMember2.ActualId > 0)
            {
                IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(opConnectedMember2.ActualId);

                if (beam != null)
                {
                    List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beam);
                    var index = plateId;
                    var partTypes = plates.Select(x => x.PartType);
                    var differentPartTypes = partTypes.Distinct();

                    // When member 2 has several plates of the same part type, index alone is
                    // ambiguous. The plate used is the first one parallel to member 1's plate
                    // whose centre plane lies within its own thickness of member 1's centre point.
                    // For example, with a thickness of 0.01, a plate 0.004 away is chosen.
                    if (plate != null && differentPartTypes.Count() != partTypes.Count())
                    {
                        for (int i = 0; i < plates.Count; i++)
                        {
                            IPlate pl = plates[i];

                            if (pl.IsParallelTo(plate))
                            {
                                IPoint3D platePoint = plate.CenterPlane.PointOnPlane.ToIndoPoint3D();
                                double distance = Math.Abs(pl.CenterPlane.GetPointDistance(platePoint));
                                if (distance.IsLesser(pl.Thickness))
                                {
                                    index = plates.IndexOf(pl);
                                    break;
                                }
                            }
                        }
                    }

                    // A negative or out-of-range index leaves ConnectedMember2Part unchanged.
                    if (index >= 0 && index < plates.Count)
                    {
                        IPlate member2Plate = plates[index];
                        cmdData.ConnectedMember2Part = LibCmdTools.GetPlateOfBeamPath(opConnectedMember2.ActualId, member2Plate.Id, context);
                    }
                }
            }

            var connectedTo = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ip.ConnectedToEntity);
            if (connectedTo.PartType == RequiredPartType.Plate)
            {
                cmdData.ConnectedToMemberPath = null;
                cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(connectedTo.ActualId, context);
            }
            else
            {
                // If the member is a plate and the connected-to part is a beam, the connected-to
                // id is a composite beam-and-plate id, so it comes out as a plate-of-beam path. A
                // negative plate index clears both paths.
                if (connectedMember.PartType == RequiredPartType.Plate && connectedTo.PartType == RequiredPartType.Beam)
                {
                    int connBeamToId = -1, plateIdTo = -1;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedTo.ActualId, out connBeamToId, out plateIdTo);
                    var connMemberTo = context.ConnectionModel.BeamByOperationId(connBeamToId);
                    if (connMemberTo != null)
                    {
                        if (plateIdTo >= 0)
                        {
                            var platesTo = LibCmdTools.GetPlatesOfBeam(connMemberTo);

                            if (platesTo.Count > plateIdTo && plateIdTo > -1)
                            {
                                cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamByInxPath(connBeamToId, plateIdTo, context);
                                cmdData.ConnectedToMemberPath = null;
                            }
                        }
                        else
                        {
                            cmdData.ConnectedToPlatePath = null;
                            cmdData.ConnectedToMemberPath = null;
                        }
                    }
                }
                else
                {
                    // Otherwise the connected-to id is a plain beam operation id. An unknown beam
                    // leaves both paths untouched.
                    IConnectedBeam connectedToMemberBeam = context.ConnectionModel.BeamByOperationId(connectedTo.ActualId);

                    if (connectedToMemberBeam != null)
                    {
                        cmdData.ConnectedToPlatePath = null;
                        cmdData.ConnectedToMemberPath = LibCmdTools.GetBeamPathOrNull(connectedToMemberBeam.OperationId, context);
                    }
                }
            }

            var profileid = libData.ReadObject<CssOpCmdProp>((int)ip.Profile).CssId;

            // The "#" + id form is the same one FromCM reads back through ParseCssId.
            cmdData.ProfileName = "#" + profileid.ToString();
            cmdData.ProfileConversely = libData.ReadBool((int)ip.ProfileConversely);
            cmdData.Length = libData.ReadDouble((int)ip.Length);
            cmdData.Shift = libData.ReadDouble((int)ip.Shift);
            if (positionOfTcleat)
            {
                cmdData.Position = libData.ReadEnum<PositionCode>((int)ip.PositionOfTcleat);
            }
            else
            {
                cmdData.Position = libData.ReadEnum<PositionCode>((int)ip.Position);
            }
            cmdData.ConnectionType = libData.ReadEnum<CleatConnectionType>((int)ip.ConnectionType);
            cmdData.Offset = libData.ReadDouble((int)ip.Gap);
            cmdData.CreateNotch = libData.ReadBool((int)ip.CreateNotch);
            cmdData.BehindMemberPlate = libData.ReadBool((int)ip.BehindMemberPlate);
            cmdData.NotchOffset = libData.ReadDouble((int)ip.NotchOffset);



            // The second weld's type is cast between the two weld type enums by value. Its
            // material name is resolved for the model's design code.
            weldData.ToCM(cmdData.Weld, libData, context);
            var weld2 = libData.ReadObject<WeldDataCmdProp>((int)ip.WeldData2);
            cmdData.Weld2.WeldType = (WeldTypeCode)weld2.WeldType;
            cmdData.Weld2.Size = weld2.Size;
            cmdData.Weld2.WeldMaterialName = GetWeldMaterialName(weld2, context.DataWs.HeaderData.DesignCode);

            boltsData.ToCM(cmdData.Anchoring, libData, context);
            var postionRelatedTo = libData.ReadEnum<PositionRelatedTo>((int)ip.PostionRelatedTo);
            cmdData.PositionRelatedTo = postionRelatedTo;
            switch (postionRelatedTo)
            {
                case PositionRelatedTo.BoltToTheCenterLine:
                    boltsData3a.ToCM(cmdData.Fastening, libData, context);
                    break;
                case PositionRelatedTo.BoltToTheTopOfSteel:
                    boltsData3USa.ToCM(cmdData.Fastening, libData, context);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The anchoring reference point is always written as CenterC, whatever is stored in
            // the bolt data.
            cmdData.Anchoring.ReferencePointPosition = PositionCode.CenterC;

            bool sameBoltsOnLegs = libData.ReadBool((int)ip.SameBoltsOnLegs);
            cmdData.SameBoltsOnLegs = sameBoltsOnLegs;
            // The second anchoring copies the name, shear transfer and thread settings from the
            // primary anchoring. Only rows, columns and grid come from the legacy Conn2*
            // properties. Fastening2 comes from the matching second bolt set.
            if (!sameBoltsOnLegs)
            {
                cmdData.Anchoring2.AnchorName = cmdData.Anchoring.AnchorName;
                cmdData.Anchoring2.Rows = libData.ReadString((int)ip.Conn2Rows);
                cmdData.Anchoring2.Cols = libData.ReadString((int)ip.Conn2Columns);
                cmdData.Anchoring2.ReferencePointPosition = PositionCode.CenterC;
                cmdData.Anchoring2.GridType = libData.ReadEnum<ConnectorGridType>((int)ip.Conn2GridType);
                cmdData.Anchoring2.ApplyBoltShearType = cmdData.Anchoring.ApplyBoltShearType;
                cmdData.Anchoring2.ShearPlaneThread = cmdData.Anchoring.ShearPlaneThread;
                switch (postionRelatedTo)
                {
                    case PositionRelatedTo.BoltToTheCenterLine:
                        boltsData3b.ToCM(cmdData.Fastening2, libData, context);
                        break;
                    case PositionRelatedTo.BoltToTheTopOfSteel:
                        boltsData3USb.ToCM(cmdData.Fastening2, libData, context);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }

            cmdData.OffsetTop = libData.ReadDouble((int)ip.OffsetTop);
        }

        #endregion

        #endregion

        #region GetPropertyMap


        public override List<PropertyMapItem> GetPropertyMap()
        {
            return base.GetPropertyMap();
        }
        #endregion

        /// <summary>
        /// Returns the first cross-section that is either a simple rolled section whose stored form
        /// code is AngleEqual, or any RolledLPar section. Otherwise it returns the first key in the
        /// collection, and First throws when that collection is empty.
        /// </summary>
        static int GetDefaultLProfile(IConnectionEditorContext context)
        {
            foreach (var cs in context.DataWs.CrossSections.Values)
            {
                if (cs.LibraryId == Lib.CssItem_GUID.SimpleRolled)
                {
                    var rec = cs.LibData.Data.Values.FirstOrDefault(d => d.Type == "CssMprlData");
                    if (rec == null)
                        continue;

                    var mprl = cs.LibData.ReadObject<CssMprlData>(rec.Id);
                    if (mprl.FormCode == CssType.AngleEqual.ToString())
                        return cs.Id;
                }
                if (cs.LibraryId == Lib.CssItem_GUID.RolledLPar)
                    return cs.Id;
            }
            return context.DataWs.CrossSections.Keys.First();
        }

        /// <summary>
        /// Prefers the first angle of the given table that meets the size rule. It reuses an
        /// existing model cross-section with the same stored name. If there is none and the context
        /// is a data repository, it adds the angle as a new cross-section. Without a suitable
        /// angle, or without a repository, it falls back to the model-only search.
        /// </summary>
        static int GetDefaultLProfile(IConnectionEditorContext context, Guid anglesTableId, MaterialMprlData material)
        {
            var defaultProfile = GetDefaultLProfileFromMprl(anglesTableId, material);
            if (defaultProfile == null)
                return GetDefaultLProfile(context);

            // Every cross-section with a CssMprlData record is compared by name, whatever library
            // it comes from.
            foreach (var cs in context.DataWs.CrossSections.Values)
            {
                var rec = cs.LibData.Data.Values.FirstOrDefault(d => d.Type == "CssMprlData");
                if (rec != null)
                {
                    var mprl = cs.LibData.ReadObject<CssMprlData>(rec.Id);

                    if (mprl.Name == defaultProfile.Name)
                        return cs.Id;
                }
            }

            var icser = context as IConnectionDataRepository;
            if (icser != null)
            {
                IConnectionDataRepository repository = icser;
                // The new id is one above the highest existing key. For keys {3, 7} the profile
                // gets 8. The record is written as a Diff with action Add, and the same id is
                // returned for the Profile property.
                defaultProfile.Id = context.DataWs.CrossSections.Keys.Max() + 1;
                List<WsDataRecord> l = new List<WsDataRecord>
                {
                    new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Add,
                        Id = defaultProfile.Id,
                        Value = defaultProfile,
                        Type = "cnCss"
                    }
                };
                repository.Write("connGeometry|Css", WsDataRecorder_WriteType.Diff, l);
                return defaultProfile.Id;
            }

            return GetDefaultLProfile(context);
        }

        /// <summary>
        /// Takes the first angle in table order whose larger leg (B or D) is at least 0.080 and
        /// whose thickness t is above 0.006. It wraps that angle as simple rolled steel data with
        /// the given material. It returns null when the table is missing or no angle qualifies.
        /// </summary>
        static CrossSectionData GetDefaultLProfileFromMprl(Guid anglesTableId, MaterialMprlData material)
        {
            var storage = StorageManager.Instance.GetStorage();
            var angles = storage.GetTable(anglesTableId);

            if (angles != null)
            {
                foreach (var header in angles)
                {
                    var anglSection = storage.GetElement(header) as IMprlCrossSection;
                    var anglDim = anglSection.Dimension as ICssDimensionAngle;

                    // For example, B = 0.08, D = 0.06 and t = 0.008 qualifies. A section with t
                    // exactly 0.006 does not, because the comparison is strict.
                    if (Math.Max(anglDim.B, anglDim.D) >= 0.080 && anglDim.t > 0.006)
                    {
                        var css = new CssMprlData() { FormCode = "Angle", Name = header.Name, TableId = anglesTableId };
                        var cssData = SimpleCssFactory.CreateSimpleRolledData(css, material);

                        CrossSectionData cssd = new CrossSectionData()
                        {
                            LibraryId = Lib.CssItem_GUID.SimpleRolled,
                            LibData = cssData,
                            CssType = MaterialType.Steel,
                            Name = header.Name
                        };
                        return cssd;
                    }
                }
            }

            return null;
        }
    }
}

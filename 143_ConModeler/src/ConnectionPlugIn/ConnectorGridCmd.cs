/*
 * Defines an editor command that joins a main part (a plate or a plate of a beam) to further
 * connected items with a fastener of type Anchoring, Welding or Contact, optionally on a concrete
 * foundation block. CreateMyDefine registers every property under an integer id from myID.
 * MyValidate runs on each edit to hide, filter and default those properties by fastener type, item
 * count and block choice. FromCM loads a ConnectorGridData into property data and ToCM writes it
 * back, with the connected parts carried as one comma-separated path string that starts with the
 * main part. The static bolt, second-bolt and weld sub-commands add their own properties and
 * visibility rules, and VersionUpdate with UpdateToV17 moves older per-item fields into the entity
 * fields read now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALVENO;
using SyneLin.WsLib;
using SyneLin.OpenModel.Parameters;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Common;
using SyneLin.Connections;
using System.Text;
using CI.Common;
using CI.Geometry3D;
using GALVENO.UI.Common;
using SyneLin.Connections.Commands;
using TypeUnit = SyneLin.Common.TypeUnit;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The command stores its state in LibItemData keyed by myID values and converts to and from
    /// ConnectorGridData in FromCM and ToCM.
    /// </summary>
    [Guid("484ca5b7-3b1d-47e0-af63-b4d37a508a9d")]
    public class ConnectorGridCmd : LibCommandItem<ConnectorGridData>
    {
        /// <summary>
        /// Property ids. Ids 2 to 41 are the older per-item fields: item i (1 to 10) uses 2+4(i-1)
        /// for its type, 3+4(i-1) for its beam, 4+4(i-1) for the beam plate and 5+4(i-1) for the
        /// plate, so item 3 uses 10, 11, 12 and 13. Several ranges below are built arithmetically
        /// from these values, so renumbering breaks them.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            ConnectedItemCount = 1,
            Item1Type = 2,
            Beam1 = 3,
            Beam1Plate = 4,
            Plate1 = 5,
            Item2Type = 6,
            Beam2 = 7,
            Beam2Plate = 8,
            Plate2 = 9,
            Item3Type = 10,
            Beam3 = 11,
            Beam3Plate = 12,
            Plate3 = 13,
            Item4Type = 14,
            Beam4 = 15,
            Beam4Plate = 16,
            Plate4 = 17,
            Item5Type = 18,
            Beam5 = 19,
            Beam5Plate = 20,
            Plate5 = 21,
            Item6Type = 22,
            Beam6 = 23,
            Beam6Plate = 24,
            Plate6 = 25,
            Item7Type = 26,
            Beam7 = 27,
            Beam7Plate = 28,
            Plate7 = 29,
            Item8Type = 30,
            Beam8 = 31,
            Beam8Plate = 32,
            Plate8 = 33,
            Item9Type = 34,
            Beam9 = 35,
            Beam9Plate = 36,
            Plate9 = 37,
            Item10Type = 38,
            Beam10 = 39,
            Beam10Plate = 40,
            Plate10 = 41,

            /// <summary>
            /// One combined selection per item, 800 for item 1 up to 809 for item 10. LastEntity
            /// takes the last item's place when the fastener is Welding.
            /// </summary>
            Item1Entity = 800,
            Item2Entity = 801,
            Item3Entity = 802,
            Item4Entity = 803,
            Item5Entity = 804,
            Item6Entity = 805,
            Item7Entity = 806,
            Item8Entity = 807,
            Item9Entity = 808,
            Item10Entity = 809,
            LastEntity = 899,
            /// <summary>
            /// Per-item type ids that also allow a concrete block. CreateMyDefine only adds them
            /// for items 2 to 10, so 902 to 910 are used and 901 itself is never defined.
            /// </summary>
            Item1TypeBlock = 901,
            Item10TypeBlock = 910,

            /// <summary>
            /// Ids from 10000 upward. foundationBlockEnums and newBlockEnums are contiguous ranges
            /// over part of this block, so inserting a value here shifts what those ranges cover.
            /// </summary>
            FastenerType = 10000,
            FoundationGroup = 10001,
            BlockType = 10002,
            ExistingBlock = 10003,
            NewBlockRelatedTo = 10004,
            NewBlockToPlate = 10005,
            NewBlockToMember = 10006,
            NewBlockToMemberPlate = 10007,
            Concrete = 10008,
            FoundationBlockOffset = 10009,
            FoundationBlockHeight = 10010,
            ShearTransferMethod = 10011,
            ShearTransferMethodFake = 10012,
            ShearIronCssName = 10013,
            ShearIronLength = 10014,
            BasePlateContactType = 10015,
            BasePlateContactThickness = 10016,
            ShearIronPosition = 10017,
            ShearIronRotation = 10018,
            WeldDataMemberFlanges = 10019,
            DefinedBy = 10020,
            CoordSystem = 10021,
        }

        private static IUnitsProvider unitsProvider = new UnitsProvider();

        /// <summary>
        /// Static, so one instance of each sub-command is shared by every ConnectorGridCmd; state
        /// such as the type set by boltsData3.ChangeType stays in place between calls.
        /// </summary>
        private static ConnectorsSubLibCmd2 boltsData = new ConnectorsSubLibCmd2(new UnitsProvider());
        private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.Angle, 0);
        private static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

        public ConnectorGridCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
            // myUnitsProvider is not declared in this class; it gets a UnitsProvider only when it
            // is still null.
            if (myUnitsProvider == null) myUnitsProvider = new UnitsProvider();
        }

        /// <summary>
        /// Registers every property the grid command shows, together with its label, tooltip,
        /// default and unit. The ids used here must match what MyValidate, FromCM, ToCM and
        /// UpdateToV17 read.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            PreferredRounding pPrecission = myContextProvider.ActualContext.Rounding;
            // Default offset for the foundation block: the default size closest to 0.1 under the
            // context's rounding preference.
            double dstDefaultSize = DefaultSizeHelper.GetClosestDefaultSize(0.1, pPrecission);

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_FastenerGrid, string.Empty);
            def.AddEnum<Fastener>((int)myID.FastenerType, ConModeler.Properties.Resources.Cmd_ConGrid_FastenerType, ConModeler.Properties.Resources.Cmd_ConGrid_FastenerTypeTT, Fastener.Anchoring, LibCmdDefines.FastenerTypeBoltAnchorContactDefine);
            // Two connected items by default: the main part plus one more.
            def.AddInt((int)myID.ConnectedItemCount, ConModeler.Properties.Resources.Cmd_ConGrid_ItemsCount, ConModeler.Properties.Resources.Cmd_ConGrid_ItemsCountTT, 2);
            // Adds the older per-item fields and the newer entity field for each of the ten item
            // slots, so data from either layout finds its ids.
            for (int i = 1; i <= IntItemsCount; i++)
            {
                // The type id is computed as 2+4(i-1) rather than taken from myID; for i = 10 this
                // gives 38, which is Item10Type.
                def.AddEnum<RequiredPartType>(2 + 4 * (i - 1), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemType, i), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemTypeTT, i), RequiredPartType.Plate, LibCmdDefines.ConnectionPartBeamPlateDefine);
                if (i != 1)
                {
                    // Item 1 is skipped because it is the main part, which is never the concrete
                    // block.
                    def.AddEnum<RequiredPartType>((int)myID.Item1TypeBlock + i - 1, string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemType, i), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemTypeTT, i), RequiredPartType.Plate, LibCmdDefines.ConnectionPartBeamPlateConcreteBlockDefine);
                }

                def.AddObject<SelectOpCmdProp>(3 + 4 * (i - 1), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_Beam, i), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_BeamTT, i), new SelectOpCmdProp(), true, TypeUnit.None);
                def.AddObject<SelectOpCmdProp>(4 + 4 * (i - 1), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_BeamPart, i), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_BeamPartTT, i), new SelectOpCmdProp(), true, TypeUnit.None);
                def.AddObject<SelectOpCmdProp>(5 + 4 * (i - 1), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_Plate, i), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_PlateTT, i), new SelectOpCmdProp(), true, TypeUnit.None);

                // Each numbered entity defaults to a plate and carries a serialized list of
                // allowed part types (ConnectionPartBeamPlateLst).
                def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Item1Entity + (i - 1), string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemType, i),
                                                               string.Format(ConModeler.Properties.Resources.Cmd_ConGrid_ItemTypeTT, i),
                                                               new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate },
                                                               true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            }

            // LastEntity gets a different allowed-type list (ConnectionPartBeamPlateCBlockLst).
            // Welding reads the last item from here, and FromCM writes a ConcreteBlock entity into
            // it.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.LastEntity, ConModeler.Properties.Resources.Cmd_ConGrid_LastEntity, ConModeler.Properties.Resources.Cmd_ConGrid_LastEntityTT,
                                                                    new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate },
                                                                    true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateCBlockLst, typeof(RequiredPartTypeDescritionArray)));


            def.AddEnum<DefinedBy>((int)myID.DefinedBy, ConModeler.Properties.Resources.Cmd_Beam_DefinedBy, ConModeler.Properties.Resources.Cmd_Beam_DefinedBy, DefinedBy.ByConnectedMember, LibCmdDefines.FirstPlateCoordSysDefine);
            // The local coordinate system is kept as text of twelve space-separated numbers; the
            // last argument names the converter type used to show it.
            def.AddString((int)myID.CoordSystem, ConModeler.Properties.Resources.CoordSystem, ConModeler.Properties.Resources.CoordSystem, string.Empty, TypeUnit.Count, "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter");

            // The bolt sub-commands append their own properties to the same definition, after the
            // LCS fields and before the foundation group.
            boltsData.AddMyDefine(def, null, pPrecission);
            boltsData3.AddMyDefine(def, null, pPrecission, ConnectorsSubLibCmd3.HeaderType.RowsPositions);

            // The foundation block fields. Their ids 10001 to 10016 form the range in
            // foundationBlockEnums.
            def.AddGroupe((int)myID.FoundationGroup, ConModeler.Properties.Resources.Cmd_BasePlate_FoundationBlock, string.Empty);
            def.AddEnum<ItemType>((int)myID.BlockType, ConModeler.Properties.Resources.Cmd_ConGrid_AnchoredTo, ConModeler.Properties.Resources.Cmd_ConGrid_AnchoredToTT, ItemType.ConcreteBlockNew,
                                  LibCmdDefines.NewExistingBlockDefine);
            def.AddEnum<RequiredPartType>((int)myID.NewBlockRelatedTo, ConModeler.Properties.Resources.Cmd_ConGrid_RelatedTo, string.Empty, RequiredPartType.Plate, LibCmdDefines.ItemTypePltBeamPltDefine);
            def.AddObject<SelectOpCmdProp>((int)myID.NewBlockToMember, ConModeler.Properties.Resources.PartType_Beam, null, new SelectOpCmdProp(), true, TypeUnit.None);
            def.AddObject<PlateWithSideCmdProp>((int)myID.NewBlockToMemberPlate, ConModeler.Properties.Resources.PartType_PlateOfBeam, null, new PlateWithSideCmdProp() { PlateSide = PlateSideCode.Top }, true, TypeUnit.None);
            def.AddObject<PlateWithSideCmdProp>((int)myID.NewBlockToPlate, ConModeler.Properties.Resources.PartType_Plate, null, new PlateWithSideCmdProp() { PlateSide = PlateSideCode.Top }, true, TypeUnit.None);

            def.AddObject<SelectOpCmdProp>((int)myID.ExistingBlock, ConModeler.Properties.Resources.Cmd_ConGrid_ExistingBlock, string.Empty, new SelectOpCmdProp(), true, TypeUnit.None);

            def.AddObject<MatOpCmdProp>((int)myID.Concrete, ConModeler.Properties.Resources.Cmd_BasePlate_ConcreteGrade, ConModeler.Properties.Resources.Cmd_BasePlate_ConcreteGradeTT,
                                        new MatOpCmdProp() { Filter = SyneLin.WsLibCssService.MaterialType.Concrete }, true, TypeUnit.None);
            // Length defaults below: block height 0.6, shear iron length 0.1 and mortar joint
            // thickness 0.03, all in TypeUnit.Length.
            def.AddObject<OffsetCmdProp>((int)myID.FoundationBlockOffset, ConModeler.Properties.Resources.Cmd_BasePlate_FoundBlockOffset, ConModeler.Properties.Resources.Cmd_BasePlate_FoundBlockOffsetTT,
                                         new OffsetCmdProp(dstDefaultSize), false, TypeUnit.Length);
            def.AddDouble((int)myID.FoundationBlockHeight, ConModeler.Properties.Resources.Cmd_BasePlate_FoundBlockHeight, ConModeler.Properties.Resources.Cmd_BasePlate_FoundBlockHeightTT, 0.6, TypeUnit.Length);
            def.AddEnum<ShearForceTransferMethods>((int)myID.ShearTransferMethod, ConModeler.Properties.Resources.Cmd_BasePlate_ShearForceTransfer, ConModeler.Properties.Resources.Cmd_BasePlate_ShearForceTransferTT,
                                                   ShearForceTransferMethods.ByFriction, LibCmdDefines.ShearForceTransferMethodsDefine);
            // A text field that shares the shear-transfer label and defaults to the Anchors
            // resource string. ValidateConcreteBlockVisibility leaves it unhidden only for Direct
            // contact, where ToCM writes ByAnchors.
            def.AddString((int)myID.ShearTransferMethodFake, ConModeler.Properties.Resources.Cmd_BasePlate_ShearForceTransfer, ConModeler.Properties.Resources.Cmd_BasePlate_ShearForceTransferTT, SyneLin.Connections.Properties.Resources.Anchors, TypeUnit.None);
            def.AddObject<CssOpCmdProp>((int)myID.ShearIronCssName, ConModeler.Properties.Resources.Cmd_BasePlate_ShearIronCss, ConModeler.Properties.Resources.Cmd_BasePlate_ShearIronCss, new CssOpCmdProp(), true, TypeUnit.Length);
            def.AddDouble((int)myID.ShearIronLength, ConModeler.Properties.Resources.Cmd_BasePlate_ShearIronLength, ConModeler.Properties.Resources.Cmd_BasePlate_ShearIronLengthTT, 0.1, TypeUnit.Length);
            def.AddObject<PointClass>((int)myID.ShearIronPosition, ConModeler.Properties.Resources.ShearIronPosition, ConModeler.Properties.Resources.ShearIronPositionTT, new PointClass(), false, TypeUnit.Length);
            def.AddDouble((int)myID.ShearIronRotation, ConModeler.Properties.Resources.ShearIronRotation, ConModeler.Properties.Resources.ShearIronRotationTT, 0.0, TypeUnit.Angle);

            // Adds the shear lug weld properties (flanges and webs, both defaulting to fillet
            // welds) from the shared weld sub-command.
            weldData.AddMyDefine(def, WeldTypeCode.FilletWeld, ConModeler.Properties.Resources.ShearLugFlangesWeld, WeldTypeCode.FilletWeld,
                        ConModeler.Properties.Resources.ShearLugWebsWeld, ConModeler.Properties.Resources.ShearLugFlangesWeldTT, ConModeler.Properties.Resources.ShearLugWebsWeldTT,
                         true, myContextProvider.ActualContext);

            def.AddEnum<BasePlateContactType>((int)myID.BasePlateContactType, ConModeler.Properties.Resources.FoundationConctactType, ConModeler.Properties.Resources.FoundationConctactTypeTT, BasePlateContactType.Anchoring,
                                  LibCmdDefines.BasePlateContactTypeDefine);

            def.AddDouble((int)myID.BasePlateContactThickness, ConModeler.Properties.Resources.MortarJointThickness, ConModeler.Properties.Resources.MortarJointThicknessTT, 0.03, TypeUnit.Length);
        }


        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
        }

        /// <summary>
        /// Ids 10001 to 10016, FoundationGroup through BasePlateContactThickness.
        /// ShearIronPosition, ShearIronRotation and later ids are outside this range, which is why
        /// MyValidate hides position and rotation separately.
        /// </summary>
        private static readonly ConnectorGridCmd.myID[] foundationBlockEnums = Enumerable.Range((int)myID.FoundationGroup, 16).Select(i => (ConnectorGridCmd.myID)i).ToArray();

        /// <summary>
        /// Ids 10004 to 10018, NewBlockRelatedTo through ShearIronRotation: every field of a new
        /// block. BlockType and ExistingBlock are outside it, so hiding this range for an existing
        /// block leaves the block choice visible.
        /// </summary>
        private static readonly ConnectorGridCmd.myID[] newBlockEnums = Enumerable.Range((int)myID.NewBlockRelatedTo, 15).Select(i => (ConnectorGridCmd.myID)i).ToArray();

        /// <summary>
        /// Number of item slots; each range and bound over item ids depends on it.
        /// </summary>
        private const int IntItemsCount = 10;
        /// <summary>
        /// Angular tolerance passed to every parallel and perpendicular plate check in this class.
        /// </summary>
        private const double ParallelCheckPrecision = 1.7453292519057202e-05;
        private static readonly char[] charSeparators = new char[] { ',' };
        /// <summary>
        /// Token written into the connected-plates path in place of an item that cannot be
        /// resolved, so later items keep their comma positions.
        /// </summary>
        private static readonly string InvalidPart = "Error";
        /// <summary>
        /// The twelve LCS values are separated by spaces; empty entries are dropped when splitting,
        /// so repeated spaces do no harm.
        /// </summary>
        private static readonly char[] LcsDataSeparators = new char[] { ' ' };

        /// <summary>
        /// Recomputes visibility, filters and defaults after each edit. First the fastener switch
        /// chooses which property groups to hide, then the older per-item fields are hidden and the
        /// main part is resolved. After that the LCS text is checked and each further item is
        /// validated against the main plate, and finally the bolt and weld sub-commands run. A
        /// false return carries its reason in ret.Message.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // With more than ten items, the ten entity fields are hidden and validation stops with
            // an error before ret.ResData is set.
            int iCount = data.ReadInt((int)myID.ConnectedItemCount);
            if (iCount > IntItemsCount)
            {
                LibCmdTools.SetVisibilityFor(Enumerable.Range((int)myID.Item1Entity, IntItemsCount).Select(i => (ConnectorGridCmd.myID)i).ToList(), true, ret.UnVisibility);
                ret.Message = ConModeler.Properties.Resources.Cmd_CinGrid_ItemsCountErr;
                return false;
            }

            Fastener type = data.ReadEnum<Fastener>((int)myID.FastenerType);

            switch (type)
            {
                // Anchoring hides all foundation block fields here. DoConnectedItemValidation
                // shows them again later if one of the items is a concrete block.
                case Fastener.Anchoring:
                    boltsData3.ChangeType(type);
                    LibCmdTools.SetVisibilityFor(foundationBlockEnums, true, ret.UnVisibility);
                    ret.UnVisibility[205] = true;
                    // Not in foundationBlockEnums, so hidden by explicit id.
                    ret.UnVisibility[(int)myID.ShearIronPosition] = true;
                    ret.UnVisibility[(int)myID.ShearIronRotation] = true;
                    weldData.SetVisibility(true, data, ret.UnVisibility);
                    break;
                // Welding needs at least the main part and one more item. A count of 0 or 1
                // becomes 2 and is written back, so the item loop below runs at least once.
                case Fastener.Welding:
                    if (iCount <= 1)
                    {
                        iCount = 2;
                        data.WriteInt((int)myID.ConnectedItemCount, iCount);
                    }
                    LibCmdTools.SetVisibilityFor(foundationBlockEnums, true, ret.UnVisibility);
                    // Welding uses no bolts, so both bolt sub-commands hide all their properties.
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    ret.UnVisibility[(int)myID.ShearIronPosition] = true;
                    ret.UnVisibility[(int)myID.ShearIronRotation] = true;
                    weldData.SetVisibility(true, data, ret.UnVisibility);
                    break;
                // Contact always uses the foundation block, so its fields are validated directly.
                // A non-empty message from ValidateAnchorVisibility (non-positive height or shear
                // iron length) fails validation.
                case Fastener.Contact:
                    boltsData3.ChangeType(type);
                    string val = ValidateAnchorVisibility(data, context, ret);
                    if (!string.IsNullOrEmpty(val))
                    {
                        ret.Message = val;
                        return false;
                    }
                    break;
                default:
                    break;
            }

            // Ids 2 to 41 are the older per-item fields. They stay in the data for UpdateToV17 but
            // are always hidden, as are the per-item block types 901 to 910 next.
            LibCmdTools.SetVisibilityFor(Enumerable.Range(2, 40).Select(i => (ConnectorGridCmd.myID)i).ToList(), true, ret.UnVisibility);
            LibCmdTools.SetVisibilityFor(Enumerable.Range((int)myID.Item1TypeBlock, IntItemsCount).Select(i => (ConnectorGridCmd.myID)i).ToList(), true, ret.UnVisibility);


            // Item 1 is the main part. Its plate, directly or as a plate of a beam, gives the
            // plane that every other item is checked against.
            SelectOpCmdWithFilterSwitchProp mainConnectedEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Item1Entity);
            int currentOperationId = GetOperationID(data);
            CI.Geometry3D.Plane3D mainPlane = null;

            IPlate mainPlate = null;
            // For a plate-of-beam main entity, ActualId is a composite id holding the beam's
            // operation id and the plate's index, which ExtractBeamAndPlateOfBeamID splits again.
            if (mainConnectedEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, mainConnectedEntity, (int)myID.Item1Entity, null);
                mainPlate = context.ConnectionModel.PartByOperationId(mainConnectedEntity.ActualId) as IPlate;
            }
            else
            {
                LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, mainConnectedEntity, (int)myID.Item1Entity);
                int mainBeamOpId = -1, mainBeamPlateOpId = -1;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(mainConnectedEntity.ActualId, out mainBeamOpId, out mainBeamPlateOpId);
                IConnectedBeam mainBeam = context.ConnectionModel.BeamByOperationId(mainBeamOpId);
                mainPlate = mainBeam?.GetIndexPlate(mainBeamPlateOpId);
            }

            // Cursors for item 2: its entity id (801) moves by 1 per item, while its older beam
            // and beam-plate ids (7 and 8) move by 4.
            int itemEntityId = (int)myID.Item2Entity;
            int itemEntityBeamId = (int)myID.Beam2;
            int itemEntityBeamPlateId = (int)myID.Beam2Plate;

            //LCS

            ret.UnVisibility[(int)myID.DefinedBy] = true;
            // CoordSystem starts hidden and is shown only when the LCS is given by coordinates.
            ret.UnVisibility[(int)myID.CoordSystem] = true;
            var definedBy = data.ReadEnum<DefinedBy>((int)myID.DefinedBy);
            if (definedBy == DefinedBy.ByConnectedMember)
            {
                ret.UnVisibility[(int)myID.CoordSystem] = true;
            }
            else
            {
                data.WriteEnum((int)myID.DefinedBy, definedBy);
                ret.UnVisibility[(int)myID.CoordSystem] = false;
                // An empty LCS text gets a default of twelve values and is written back, so the
                // count check below passes on first use.
                string text = data.ReadString((int)myID.CoordSystem);
                if (string.IsNullOrEmpty(text))
                {
                    text = "0 0 0 1 0 0 0 1 0 0 0 1";
                    data.WriteString((int)myID.CoordSystem, text);
                }
                // The LCS must have exactly twelve numbers; "1 0 0" gives three tokens and fails
                // with InvalidLcsData.
                var lines = text.Split(LcsDataSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (lines.Count != 12)
                {
                    ret.Result = false;
                    ret.Message = ConModeler.Properties.Resources.InvalidLcsData;
                    return ret.Result;
                }
                // Each token is parsed with the invariant culture only as a check; the values are
                // parsed again in ToCM, which relies on this check having passed.
                try
                {
                    foreach (var str in lines)
                        Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    ret.Result = false;
                    ret.Message = ConModeler.Properties.Resources.InvalidLcsData;
                    return ret.Result;
                }
            }

            int cid = 2;
            // Without a resolved main plate there is no plane to compare with, so the item loop is
            // skipped while the hiding below still runs.
            if (mainPlate != null)
            {
                mainPlane = mainPlate.CenterPlane;
                // Visits items 2 to iCount; with iCount = 3 it runs for cid 2 and 3.
                while (cid <= iCount)
                {
                    // In welding, the last item is read from LastEntity instead of its numbered
                    // slot. With iCount = 3, item 2 reads 801 and item 3 reads LastEntity.
                    int index = (cid == iCount && type == Fastener.Welding) ? (int)myID.LastEntity : itemEntityId;
                    var connectedEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>(index);
                    var conBeamProp = data.ReadObject<SelectOpCmdProp>(itemEntityBeamId);
                    var conBeamPlateProp = data.ReadObject<SelectOpCmdProp>(itemEntityBeamPlateId);
                    // Any item failing validation stops the whole method with the message set by
                    // DoConnectedItemValidation.
                    if (!DoConnectedItemValidation(data, context, ret, currentOperationId, mainPlane, mainPlate, connectedEntity, index, conBeamProp, conBeamPlateProp))
                    {
                        return false;
                    }

                    // At the last item, welding passes the numbered slot it did not read, while
                    // other types pass LastEntity.
                    if (cid == iCount)
                    {
                        if (type == Fastener.Welding)
                            WriteVisibility(ret.UnVisibility, itemEntityId, true);
                        else
                            WriteVisibility(ret.UnVisibility, (int)myID.LastEntity, true);
                    }
                    itemEntityId++;
                    cid++;
                    itemEntityBeamId += 4;
                    itemEntityBeamPlateId += 4;
                }
            }

            // Only non-welding types run the bolt sub-commands. The two ExtendedPlate flags are
            // set to false after those calls so that whatever the sub-commands set for them is
            // overridden.
            if (type != Fastener.Welding)
            {
                bool hideAll = false;
                boltsData.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.Custom, ref hideAll);
                ret.UnVisibility[(int)ConnectorsSubLibCmd2.myID.ExtendedPlate] = false;
                boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.FromConnectedMember, ref hideAll);
                ret.UnVisibility[(int)ConnectorsSubLibCmd3.MyID.FromConnectedMemberExtendedPlate] = false;

                // Hides entity slots beyond the count, ids 800+iCount up to 809. With iCount = 3
                // that is 803 to 809, leaving items 1 to 3 visible. LastEntity is hidden next
                // because it is only used for welding.
                LibCmdTools.SetVisibilityFor(Enumerable.Range((int)myID.Item1Entity + iCount, (int)myID.Item10Entity - (int)myID.Item1Entity - iCount + 1).Select(i => (ConnectorGridCmd.myID)i).ToList(), true, ret.UnVisibility);

                LibCmdTools.SetVisibilityFor((int)myID.LastEntity, true, ret.UnVisibility);
            }
            else
            {
                // For welding the last numbered slot is hidden too, since LastEntity holds that
                // item: with iCount = 3, ids 802 to 809 are hidden.
                LibCmdTools.SetVisibilityFor(Enumerable.Range((int)myID.Item1Entity + iCount - 1, (int)myID.Item10Entity - (int)myID.Item1Entity - iCount + 2).Select(i => (ConnectorGridCmd.myID)i).ToList(), true, ret.UnVisibility);
            }

            bool hideAll2 = false;

            // The weld sub-command always runs last, after every branch has set its own weld
            // visibility.
            weldData.MyValidate(initialize, data, context, ret, ref hideAll2);


             ret.ResData = data;
             return true;
        }

        /// <summary>
        /// Returns an error message, or an empty string when there is none. A new block has its
        /// fields made visible and its height and shear iron length checked. An existing block
        /// hides the new-block fields and its welds, gets a concrete-block filter on its selection,
        /// and skips the data checks.
        /// </summary>
        private string ValidateAnchorVisibility(LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // A new block hides the existing-block selection.
            if (data.ReadEnum<ItemType>((int)myID.BlockType) == ItemType.ConcreteBlockNew)
            {
                ret.UnVisibility[(int)myID.ExistingBlock] = true;
            }
            else
            {
                LibCmdTools.SetVisibilityFor(newBlockEnums, true, ret.UnVisibility);
                weldData.SetVisibility(true, data, ret.UnVisibility);
                var block = data.ReadObject<SelectOpCmdProp>((int)myID.ExistingBlock);
                LibCmdTools.SetFilterForConcreteBlock(data, context, GetOperationID(data), ret, block, (int)myID.ExistingBlock);
                return string.Empty;
            }

            // Visibility and defaults are set before the values are checked, so the concrete
            // default is written even when the check then fails.
            ValidateConcreteBlockVisibility(data, context, ret);

            // validation of user input
            return ValidateConcreteBlockData(data);
        }

        /// <summary>
        /// Sets visibility, selection filters and defaults for a new concrete block: its reference
        /// part, concrete grade, shear transfer fields and contact thickness.
        /// </summary>
        private void ValidateConcreteBlockVisibility(LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            int currentOperationId = GetOperationID(data);
            // The block is placed on a plate or on a plate of a member; any other value throws
            // NotSupportedException.
            var relatedTo = data.ReadEnum<RequiredPartType>((int)myID.NewBlockRelatedTo);
            if (relatedTo == RequiredPartType.Plate)
            {
                ret.UnVisibility[(int)myID.NewBlockToMember] = true;
                ret.UnVisibility[(int)myID.NewBlockToMemberPlate] = true;
                var plates = context.ConnectionModel.Parts.Values.OfType<IPlate>();
                var prop = data.ReadObject<PlateWithSideCmdProp>((int)myID.NewBlockToPlate);
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, prop, (int)myID.NewBlockToPlate, plates);
            }
            else if (relatedTo == RequiredPartType.PlateOfBeam)
            {
                ret.UnVisibility[(int)myID.NewBlockToPlate] = true;
                var mem = data.ReadObject<SelectOpCmdProp>((int)myID.NewBlockToMember);
                LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, mem, (int)myID.NewBlockToMember);

                // Plate filtering for the member waits until a member is picked (ActualId > 0) and
                // found in the model.
                if (mem.ActualId > 0)
                {
                    var beam = context.ConnectionModel.BeamByOperationId(mem.ActualId);
                    if(beam!=null)
                    {
                        var plates = LibCmdTools.GetPlatesOfBeam(beam);
                        SetPlateOfBeamFilteringWithSide(data, ret, (int)myID.NewBlockToMemberPlate, plates, 0);
                    }
                   
                }
            }
            else
            {
                throw new NotSupportedException();
            }

            // A grade id of 0 becomes the first concrete material in the workspace and is written
            // back. With no concrete material it stays 0.
            var nmat = data.ReadObject<MatOpCmdProp>((int)myID.Concrete);
            if (nmat.MatId == 0)
            {
                var mat = context.DataWs.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.Concrete);
                if (mat != null)
                {
                    nmat.MatId = mat.IdMprl.Id;
                    data.WriteObject((int)myID.Concrete, nmat);
                }
            }

            // A shear lug needs a cross-section: an id of 0 becomes the key of the first
            // cross-section in the workspace, and the changed data goes into ret.ResData.
            if (data.ReadEnum<ShearForceTransferMethods>((int)myID.ShearTransferMethod) == ShearForceTransferMethods.ByShearLug)
            {
                var css = data.ReadObject<CssOpCmdProp>((int)myID.ShearIronCssName);
                if (css.CssId == 0)
                {
                    css.CssId = context.DataWs.CrossSections.First().Key;
                    data.WriteObject((int)myID.ShearIronCssName, css);
                    ret.ResData = data;
                }
            }
            else
            {
                // Without a shear lug, the lug section, length, position, rotation and welds are
                // hidden.
                ret.UnVisibility[(int)myID.ShearIronLength] = true;
                ret.UnVisibility[(int)myID.ShearIronCssName] = true;
                ret.UnVisibility[(int)myID.ShearIronPosition] = true;
                ret.UnVisibility[(int)myID.ShearIronRotation] = true;
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }
            // The substitute text field is hidden by default; only Direct contact below sets its
            // flag to null instead.
            ret.UnVisibility[(int)myID.ShearTransferMethodFake] = true;

            BasePlateContactType type = data.ReadEnum<BasePlateContactType>((int)myID.BasePlateContactType);

            // Anchoring contact hides only the mortar joint thickness. Other contact types keep it
            // visible.
            if (type == BasePlateContactType.Anchoring)
            {
                ret.UnVisibility[(int)myID.BasePlateContactThickness] = true;
                return;
            }
            else if (type == BasePlateContactType.Direct)
            {
                // Direct contact shows the fixed Anchors text in place of the shear transfer
                // choice and hides every shear lug field, matching ToCM, which writes ByAnchors
                // for Direct.
                ret.UnVisibility[(int)myID.ShearTransferMethodFake] = null;
                ret.UnVisibility[(int)myID.ShearTransferMethod] = true;
                ret.UnVisibility[(int)myID.ShearIronLength] = true;
                ret.UnVisibility[(int)myID.ShearIronCssName] = true;
                ret.UnVisibility[(int)myID.ShearIronPosition] = true;
                ret.UnVisibility[(int)myID.ShearIronRotation] = true;
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }
        }

        /// <summary>
        /// Checks the new-block values and returns the first error message, or an empty string. The
        /// block height must be positive, and so must the shear iron length when the shear lug
        /// method is chosen: a height of 0 or -0.2 is rejected.
        /// </summary>
        private static string ValidateConcreteBlockData(LibItemData data)
        {
            if (data.ReadDouble((int)myID.FoundationBlockHeight).IsLesserOrEqual(0.0))
            {
                return string.Format(ConModeler.Properties.Resources.NegativeValue, ConModeler.Properties.Resources.Cmd_BasePlate_FoundBlockHeight);
            }

            if (data.ReadEnum<ShearForceTransferMethods>((int)myID.ShearTransferMethod) == ShearForceTransferMethods.ByShearLug &&
                data.ReadDouble((int)myID.ShearIronLength).IsLesserOrEqual(0.0))
            {
                // The message is formatted with the shear force transfer label, not the shear iron
                // length label.
                return string.Format(ConModeler.Properties.Resources.NegativeValue, ConModeler.Properties.Resources.Cmd_BasePlate_ShearForceTransfer);
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads a ConnectorGridData into property data. It fills the bolt data and fastener type,
        /// splits the connected-plates path into item selections, then sets the LCS and the
        /// foundation block. For welding with a block, the block becomes one extra last item.
        /// </summary>
        public override void FromCM(LibItemData libData, ConnectorGridData cmdData, IConnectionEditorContext context)
        {
            boltsData.FromCM(libData, cmdData.Anchoring, context);
            boltsData3.FromCM(libData, cmdData.Fastening, context);
            libData.WriteEnum((int)myID.FastenerType, cmdData.FastenerType);


            // Stays 0 when the path is empty, which also skips the welding block handling at the
            // end.
            int itemCount = 0;
            IPlate firstPlate = null;
            if (!string.IsNullOrEmpty(cmdData.ConnectedPlatesPath))
            {
                // The path is "main,item2,item3"; each comma-separated entry is one item, so its
                // length becomes the item count.
                var sp = cmdData.ConnectedPlatesPath.Split(charSeparators);
                itemCount = sp.Length;
                libData.WriteInt((int)myID.ConnectedItemCount, itemCount);
                var iid = (int)myID.Item1Entity;
                for (int i = 0; i < sp.Length; i++)
                {
                    var dataPath = sp[i];
                    var prop = new SelectOpCmdWithFilterSwitchProp();
                    
                    // First pass: each entry is written straight into its entity slot, 800 plus
                    // the zero-based index.
                    LibCmdTools.WritePlateOrBeamPlateSelection(libData, context, dataPath, iid + i, prop);
                }

                // Second pass: writes the older per-item fields (type, beam, beam plate, plate)
                // that UpdateToV17 reads, with all four ids moving by 4 per item.
                int itemType = 2;
                int itemEntityBeamId = (int)myID.Beam1;
                int itemEntityBeamPlateId = (int)myID.Beam1Plate;
                int itemEntityId = (int)myID.Plate1;


                for (int i = 0; i < sp.Length; i++)
                {
                    string con_dataPath = sp[i];
                    // Item 1 sets the main plate. Later items are resolved with firstPlate and the
                    // parallel tolerance, and in welding the last item's type goes to its block
                    // type id (901 plus the zero-based index).
                    if (i == 0)
                        firstPlate = LibCmdTools.WriteBeamOrPlateOperationId(libData, context, con_dataPath, itemEntityBeamId, itemEntityBeamPlateId, itemEntityId, itemType) as IPlate;
                    else if (i == sp.Length - 1 && (cmdData.FastenerType == Fastener.Welding))
                        LibCmdTools.WriteBeamOrParallelPlate(libData, context, con_dataPath, itemEntityBeamId, itemEntityBeamPlateId, itemEntityId, (int)myID.Item1TypeBlock + i, firstPlate, ParallelCheckPrecision);
                    else
                        LibCmdTools.WriteBeamOrParallelPlate(libData, context, con_dataPath, itemEntityBeamId, itemEntityBeamPlateId, itemEntityId, itemType, firstPlate, ParallelCheckPrecision);

                    itemType += 4;
                    itemEntityBeamId += 4;
                    itemEntityBeamPlateId += 4;
                    itemEntityId += 4;
                }
                // Rebuilds the entity fields from the older fields just written, which replaces
                // the first pass's selections; it has to run after the second pass.
                UpdateToV17(libData);
                
            }

            // The twelve LCS values are joined with spaces in the invariant culture, the same
            // layout MyValidate checks and ToCM parses.
            if (cmdData.DefinedBy == DefinedBy.ByCoordinates)
            {
                var text = string.Join(" ",cmdData.CoordSystem.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                libData.WriteString((int)myID.CoordSystem, text);
                libData.WriteEnum((int)myID.DefinedBy, cmdData.DefinedBy);
            }


            // With no block, everything below is skipped, including the extra welding item, so the
            // welding count stays equal to the path length.
            if (cmdData.BlockType == ItemType.ConcreteBlockNone)
            {
                return;
            }

            libData.WriteEnum((int)myID.BlockType, cmdData.BlockType);

            // A new block refers to a plate when AnchorPlatePath is set, and to a plate of a beam
            // otherwise.
            if (cmdData.BlockType == ItemType.ConcreteBlockNew)
            {
                var relatedTo = string.IsNullOrEmpty(cmdData.AnchorPlatePath) ? RequiredPartType.PlateOfBeam : RequiredPartType.Plate;
                libData.WriteEnum((int)myID.NewBlockRelatedTo, relatedTo);
                if (relatedTo == RequiredPartType.Plate)
                {
                    var plt = libData.ReadObject<PlateWithSideCmdProp>((int)myID.NewBlockToPlate);
                    plt.PlateSide = cmdData.PlateSide;

                    // The existing plate property is kept so its other settings remain; only the
                    // side and, when the path parses, the id are replaced.
                    if (ConnectionTemplatesTools.ParsePartOperationId(cmdData.AnchorPlatePath, out uint octreeIndex, out uint index))
                    {
                        plt.ActualId = (int)ConnectionModelTools.GetIdentifier(octreeIndex, index);
                    }
                    libData.WriteObject((int)myID.NewBlockToPlate, plt);
                }
                else if (relatedTo == RequiredPartType.PlateOfBeam)
                {
                    if (ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.AnchorBeamPlatePath, out int beamOpId, out int beamPltId))
                    {
                        libData.WriteObject((int)myID.NewBlockToMember, new SelectOpCmdProp() { ActualId = beamOpId});

                        var beam = context.ConnectionModel.BeamByOperationId(beamOpId);
                        if (beam != null)
                        {
                            // The stored plate id is the plate's position in beam.Plates.Values.
                            // If the plate is not found, IndexOf gives -1, which ToCM then
                            // ignores.
                            var plate = beam.GetPlate(beamPltId);
                            int pltId = beam.Plates.Values.ToList().IndexOf(plate);

                            libData.WriteObject((int)myID.NewBlockToMemberPlate, new PlateWithSideCmdProp() { ActualId = pltId, PlateSide = cmdData.PlateSide });
                        }
                    }
                }


                var blk = cmdData.NewConcreteBlock;

                var fo = libData.ReadObject<OffsetCmdProp>((int)myID.FoundationBlockOffset);
                fo.Value = blk.FoundationBlockOffset;
                libData.WriteObject((int)myID.FoundationBlockOffset, fo);
                libData.WriteDouble((int)myID.FoundationBlockHeight, blk.FoundationBlockHeight);
                libData.WriteEnum((int)myID.BasePlateContactType, blk.BasePlateContact);
                libData.WriteDouble((int)myID.BasePlateContactThickness, blk.BasePlateContactThickness);

                // The grade is looked up from its name through ParseMatId and stored as a material
                // id.
                var nmat = libData.ReadObject<MatOpCmdProp>((int)myID.Concrete);
                nmat.MatId = ParseMatId(blk.MatConcreteName, context.DataWs);
                libData.WriteObject((int)myID.Concrete, nmat);


                // Direct contact keeps the shear transfer values already in libData. Otherwise the
                // method is written, and for a shear lug its section, length, position, rotation
                // and welds as well.
                if (blk.BasePlateContact != BasePlateContactType.Direct)
                {
                    libData.WriteEnum((int)myID.ShearTransferMethod, blk.ShearForceTransfer);
                    if (blk.ShearForceTransfer == ShearForceTransferMethods.ByShearLug)
                    {
                        libData.WriteObject((int)myID.ShearIronCssName, LibCmdTools.ParseCssId(blk.ShearIronCssName, context.DataWs));
                        libData.WriteDouble((int)myID.ShearIronLength, blk.ShearIronLength);
                        libData.WriteObject((int)myID.ShearIronPosition, (PointClass)blk.ShearIronPosition);
                        libData.WriteDouble((int)myID.ShearIronRotation, blk.ShearIronRotation);

                        weldData.FromCM(libData, cmdData.WebWeld, cmdData.FlangesWeld, context);
                    }
                }
            }
            else
            {
                // When the block path does not parse, ExistingBlock keeps its earlier value.
                uint octreeIndex = 0, index = 0;
                if (ConnectionTemplatesTools.ParseConcreteBlockOperationId(cmdData.ExistingBlockPath, ref octreeIndex, ref index))
                {
                	int val = (int)ConnectionModelTools.GetIdentifier(octreeIndex, index);
                    libData.WriteObject((int)myID.ExistingBlock, new SelectOpCmdProp() { ActualId = val});
                }
                
            }

            // In welding the block is added as one more item after the path entries: with two
            // entries the count becomes 3 and block type id 903 is set to ConcreteBlock.
            if(cmdData.FastenerType == Fastener.Welding && itemCount > 0)
            {
                libData.WriteInt((int)myID.ConnectedItemCount, itemCount + 1);
               
                libData.WriteEnum((int)myID.Item1TypeBlock + itemCount, RequiredPartType.ConcreteBlock);
            }

            // LastEntity then holds the block with ActualId -1, so in welding the block is the
            // last item.
            if (cmdData.FastenerType == Fastener.Welding && itemCount > 0 && cmdData.BlockType != ItemType.ConcreteBlockNone)
            {
                libData.WriteObject((int)myID.LastEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = -1, PartType = RequiredPartType.ConcreteBlock });
            }
        }

        /// <summary>
        /// Writes the property data back into a ConnectorGridData. It fills the fastener type and
        /// main part, then the LCS, then the connected-plates path and bolts, and last the
        /// foundation block. An early return leaves the later fields of cmdData as they were.
        /// </summary>
        public override void ToCM(ConnectorGridData cmdData, LibItemData libData, IConnectionEditorContext context)
        {

            // Over ten items nothing is written, not even the fastener type.
            int iCount = libData.ReadInt((int)myID.ConnectedItemCount);
            if (iCount > IntItemsCount)
            {
                return;
            }

            
            cmdData.FastenerType = libData.ReadEnum<Fastener>((int)myID.FastenerType);


            //Parts Validation
            SelectOpCmdWithFilterSwitchProp mainConnectedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Item1Entity);
            // Built as the main path followed by ",path" for each further item.
            StringBuilder connectedPlates = new StringBuilder();
            string mainPath = string.Empty;
            CI.Geometry3D.Plane3D mainPlane = null;

            // A main plate with ActualId 0 keeps its path but gets no plane, so the method returns
            // after the LCS is written. A non-zero id that is not a plate clears the path.
            if (mainConnectedEntity.PartType == RequiredPartType.Plate)
            {

                mainPath = LibCmdTools.GetPlatePath(mainConnectedEntity.ActualId, context);
                if (mainConnectedEntity.ActualId != 0)
                {
                    var plt = context.ConnectionModel.PartByOperationId(mainConnectedEntity.ActualId) as IPlate;
                    if (plt != null)
                    {
                        mainPlane = plt.CenterPlane;
                    }
                    else
                    {
                        mainPath = null;
                    }
                }

                if (!string.IsNullOrEmpty(mainPath))
                {
                    connectedPlates.Append(mainPath);
                }
            }
            else
            {
                // The composite id is split into the beam's operation id and the index of the
                // plate among the beam's plates.
                int mainBeamOpId = -1, mainBeamPlateOpId = -1;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(mainConnectedEntity.ActualId, out mainBeamOpId, out mainBeamPlateOpId);

                IConnectedBeam mainBeam = context.ConnectionModel.BeamByOperationId(mainBeamOpId);
                if (mainBeam != null)
                {
                    //MainBeamPath from PlateOfBeamPath is to avoid cycling in case BeamByPlateOfBeam
                    cmdData.MainConnectedBeam = LibCmdTools.GetBeamPathOrNull(mainBeam.OperationId, context);
                    if (mainBeamPlateOpId >= 0)
                    {
                        List<IPlate> mainPlates = LibCmdTools.GetPlatesOfBeam(mainBeam);
                        // The plate index must lie inside GetPlatesOfBeam's list; otherwise no
                        // main path or plane is set.
                        if (mainPlates.Count > mainBeamPlateOpId && mainBeamPlateOpId > -1)
                        {
                            var result = mainPlates[mainBeamPlateOpId];
                            mainPlane = result.CenterPlane;
                            mainPath = LibCmdTools.GetPlateOfBeamPath(mainBeamOpId, result.Id, context);
                            connectedPlates.Append(mainPath);
                        }
                    }
                }
            }

            //LCS
            var definedBy = libData.ReadEnum<DefinedBy>((int)myID.DefinedBy);
            cmdData.DefinedBy = definedBy;
            if (definedBy == DefinedBy.ByCoordinates)
            {
                // The text is parsed without checks, so it relies on MyValidate having accepted
                // exactly twelve invariant-culture numbers.
                var lcsStr = libData.ReadString((int)myID.CoordSystem).Split(LcsDataSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();
                var lcs = new List<double>(12);
                foreach (var str in lcsStr)
                    lcs.Add(Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture));
                cmdData.CoordSystem = lcs;
            }

            // These returns come after the LCS is set and before the connected-plates path, bolts
            // and block are written.
            if (string.IsNullOrEmpty(mainPath))
            {
                return;
            }

            if(mainPlane==null)
            {
                return;
            }

            // Items 2 to iCount, with the numbered slot starting at 801; in welding the last item
            // is read from LastEntity.
            int connectedEntityId = (int)myID.Item2Entity;
            int ic = 2;
            bool existsBlock = false;
            while (ic <= iCount)
            {
                int index = (ic == iCount && cmdData.FastenerType == Fastener.Welding) ? (int)myID.LastEntity : connectedEntityId;
                var connectedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(index);
                WriteConnectedPltToSM(libData, context, connectedPlates, mainPlane, connectedEntity, connectedEntityId);
                // A concrete block adds nothing to the path but marks that the welded connection
                // has a block.
                if(connectedEntity.PartType == RequiredPartType.ConcreteBlock)
                {
                    existsBlock = true;
                }

                ++ic;
                ++connectedEntityId;
            }

            cmdData.ConnectedPlatesPath = connectedPlates.ToString();
            boltsData.ToCM(cmdData.Anchoring, libData, context);
            // The second bolt data goes to cmdData only when IsFromOpenModel is true for this
            // data; otherwise Fastening is set to null.
            if (boltsData3.IsFromOpenModel(libData))
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            else
                cmdData.Fastening = null;
            
            //Foundation block

            if (cmdData.FastenerType == Fastener.Anchoring || (cmdData.FastenerType == Fastener.Welding && !existsBlock))
            {
                // Anchoring, or welding without a block item, writes ConcreteBlockNone and skips
                // the block. Contact, and welding with a block, write the full block data.
                cmdData.BlockType = ItemType.ConcreteBlockNone;
                return;
            }
            WriteConcreteBlockToSM(cmdData, libData, context);
        }

        /// <summary>
        /// Writes the block type and then either the new block's reference plate, geometry,
        /// material and shear transfer, or the existing block's path. The existing-block branch
        /// also clears all shear lug welds.
        /// </summary>
        private static void WriteConcreteBlockToSM(ConnectorGridData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.BlockType = libData.ReadEnum<ItemType>((int)myID.BlockType);
            if (cmdData.BlockType == ItemType.ConcreteBlockNew)
            {
                var relatedTo = libData.ReadEnum<RequiredPartType>((int)myID.NewBlockRelatedTo);

                if (relatedTo == RequiredPartType.Plate)
                {
                    var pltProp = libData.ReadObject<PlateWithSideCmdProp>((int)myID.NewBlockToPlate);
                    // Side and path both come from the stored plate selection.
                    cmdData.AnchorPlatePath = LibCmdTools.GetPlatePath(pltProp.ActualId, context);
                   cmdData.PlateSide = pltProp.PlateSide;
                }
                else if (relatedTo == RequiredPartType.PlateOfBeam)
                {
                    var memProp = libData.ReadObject<SelectOpCmdProp>((int)myID.NewBlockToMember);

                    // The member must be picked (ActualId > 0) and found. The stored plate index
                    // must then lie inside GetPlatesOfBeam's list, or AnchorBeamPlatePath is left
                    // unset.
                    if(memProp.ActualId > 0)
                    {
                        var beam = context.ConnectionModel.BeamByOperationId(memProp.ActualId);
                        if(beam!= null)
                        {
                            var plates = LibCmdTools.GetPlatesOfBeam(beam);
                            var pltBeamProp = libData.ReadObject<PlateWithSideCmdProp>((int)myID.NewBlockToMemberPlate);
                            cmdData.PlateSide = pltBeamProp.PlateSide;

                            int index = pltBeamProp.ActualId;
                            if (index >= 0 && index < plates.Count)
                            {
                                var plate = plates[index];
                                cmdData.AnchorBeamPlatePath = LibCmdTools.GetPlateOfBeamPath(memProp.ActualId, plate.Id, context);
                            }
                        }
                    }
                }
                var blk = cmdData.NewConcreteBlock;


                blk.FoundationBlockOffset = libData.ReadObject<OffsetCmdProp>((int)myID.FoundationBlockOffset).Value;
                blk.FoundationBlockHeight = libData.ReadDouble((int)myID.FoundationBlockHeight);
                blk.BasePlateContact = libData.ReadEnum<BasePlateContactType>((int)myID.BasePlateContactType);
                blk.BasePlateContactThickness = libData.ReadDouble((int)myID.BasePlateContactThickness);
                // A grade id of 0 falls back to the first concrete material in the workspace, or
                // to 0 when there is none.
                int matId = libData.ReadObject<MatOpCmdProp>((int)myID.Concrete).MatId;
                if (matId == 0)
                {
                    matId = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.Concrete)?.IdMprl.Id ?? 0;
                }
                // Material and cross-section are written as "#" followed by the id, for example
                // "#12".
                blk.MatConcreteName = "#" + matId.ToString();

                // Direct contact always reports shear transfer by anchors, whatever the stored
                // method is.
                if (blk.BasePlateContact == BasePlateContactType.Direct)
                {
                    blk.ShearForceTransfer = ShearForceTransferMethods.ByAnchors;
                }
                else
                {
                    blk.ShearForceTransfer = libData.ReadEnum<ShearForceTransferMethods>((int)myID.ShearTransferMethod);
                    if (blk.ShearForceTransfer == ShearForceTransferMethods.ByShearLug)
                    {
                        int css = libData.ReadObject<CssOpCmdProp>((int)myID.ShearIronCssName).CssId;
                        blk.ShearIronCssName = "#" + css.ToString();
                        blk.ShearIronLength = libData.ReadDouble((int)myID.ShearIronLength);
                        blk.ShearIronPosition = (System.Windows.Point)libData.ReadObject<PointClass>((int)myID.ShearIronPosition);
                        blk.ShearIronRotation = libData.ReadDouble((int)myID.ShearIronRotation);
                        // Welds are written only for a shear lug; other methods of a new block
                        // leave cmdData's welds untouched.
                        weldData.ToCM(cmdData.WebWeld, cmdData.FlangesWeld, libData, context);
                    }
                }
            }
            else
            {
                int blkId = libData.ReadObject<SelectOpCmdProp>((int)myID.ExistingBlock).ActualId;
                cmdData.ExistingBlockPath = LibCmdTools.GetConcreteBlockPath(blkId, context);
                cmdData.ShearLugWeld.WeldType = WeldTypeCode.None;
                cmdData.WebWeld = null;
                cmdData.FlangesWeld = null;
            }
        }

        /// <summary>
        /// Sets the selection filter for one connected item and returns false when a concrete block
        /// item fails its data check. A beam item is limited to plates of beams parallel to the
        /// main plane. A block item shows the foundation fields and is filtered with an empty plate
        /// list. Any other item is offered only plates perpendicular to the main plate's normal.
        /// </summary>
        private bool DoConnectedItemValidation(LibItemData data, IConnectionEditorContext context, ValidateResult ret, int currentOperationId, CI.Geometry3D.Plane3D mainPlane, IPlate mainPlate, SelectOpCmdWithFilterSwitchProp connectedEntity, int connectedEntityId, SelectOpCmdProp beamProp, SelectOpCmdProp beamPlateProp)
        {
            if (connectedEntity.PartType == RequiredPartType.Beam)
            {
                int beamOpId = connectedEntity.ActualId;
                // The filter is set before the id repair below, with the entity's id as it was
                // read.
                LibCmdTools.SetFilterForParallelPlateOfBeam(data, context, currentOperationId, ret, connectedEntity, connectedEntityId, mainPlane, ParallelCheckPrecision);

                //find composite id for parallel plate of current member
                if (beamOpId == -1)
                {
                    // An id of -1 is rebuilt from the older beam and beam-plate fields. The
                    // beam-plate value picks one of the parallel plates, and that plate's position
                    // among all of the beam's plates goes into the composite id.
                    IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamProp.ActualId);
                    if (ConnectedBeamTools.GetParallelPlates(beam, mainPlane.NormalVector, out List<IPlate> parallelPlates, ParallelCheckPrecision))
                    {
                        // An index past the end of the parallel plates gives no plate, so the id
                        // stays -1.
                        var pos = parallelPlates.Count > beamPlateProp.ActualId ? parallelPlates[beamPlateProp.ActualId] : null;
                        if (pos != null)
                        {
                            beamOpId = LibCmdTools.GetPlatesOfBeam(beam).IndexOf(pos);
                        }
                    }
                    if (beamOpId >= 0)
                    {
                        connectedEntity.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, beamOpId);
                    }
                }

            }
            else if (connectedEntity.PartType == RequiredPartType.ConcreteBlock)
            {
                // Passing false here reverses the true the fastener switch passed for these fields
                // earlier in MyValidate, so the block fields come back only when a block item
                // exists.
                LibCmdTools.SetVisibilityFor(foundationBlockEnums, false, ret.UnVisibility);
                string val = ValidateAnchorVisibility(data, context, ret);

                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, connectedEntity, connectedEntityId, new List<IPlate>());

                if (!string.IsNullOrEmpty(val))
                {
                    ret.Message = val;
                    return false;
                }
            }
            else
            {

                //evaluation of plates with current operation id is necessary for fixed plate updating
                if (currentOperationId < 1)
                    currentOperationId = int.MaxValue; //else no plates for command are listed

                // Only plates created before the current operation count as candidates, and the
                // main plate itself is excluded.
                var plates = context.ConnectionModel.Parts.Values.OfType<IPlate>().Where(p => p.OperationId < currentOperationId && p.UniqueId != mainPlate.UniqueId);

                // When no perpendicular plate is found, no filter is set for this item.
                if (ConnectionModelTools.GetPerpendicularPlatesToVector(plates, mainPlate.CenterPlane.NormalVector, out List<IPlate> perpendicularPlates, ParallelCheckPrecision))
                {
                    LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, connectedEntity, connectedEntityId, perpendicularPlates);
                }
            }
            return true;
        }

        /// <summary>
        /// Appends one connected item to the path, each with a leading comma. A beam item adds the
        /// path of one of its plates parallel to mainPlane, or the Error token when the beam, a
        /// parallel plate or the index cannot be resolved. A plate item adds its plate path. A
        /// concrete block adds nothing.
        /// </summary>
        private static void WriteConnectedPltToSM(LibItemData libData, IConnectionEditorContext context, StringBuilder connectedPlates,
           CI.Geometry3D.Plane3D mainPlane,    SelectOpCmdWithFilterSwitchProp connectedEntity, int conEntityPropId)
        {
            if (connectedEntity.PartType == RequiredPartType.Beam)
            {
                int conBeamOpId = -1, conBeamPlateOpId = -1;
                // The second part of the composite id is used as an index into the parallel plates
                // found below.
                LibCmdTools.ExtractBeamAndPlateOfBeamID(connectedEntity.ActualId, out conBeamOpId, out conBeamPlateOpId);
                IConnectedBeam conBeam = context.ConnectionModel.BeamByOperationId(conBeamOpId);
                if (conBeam != null)
                {
                    if( ConnectedBeamTools.GetParallelPlates(conBeam, mainPlane.NormalVector, out List<IPlate> parPlates, ParallelCheckPrecision) )
                    {
                        // An index equal to the count is moved to the last plate: with two
                        // parallel plates, index 2 becomes 1. Larger or negative indexes give the
                        // Error token.
                        if(parPlates.Count > 0 && parPlates.Count == conBeamPlateOpId)
                        {
                            conBeamPlateOpId = parPlates.Count - 1;
                        }
                        if(parPlates.ElementAtOrDefault(conBeamPlateOpId) != null)
                        {
                            var res = parPlates[conBeamPlateOpId];
                            connectedPlates.Append(charSeparators[0]);
                            connectedPlates.Append(LibCmdTools.GetPlateOfBeamPath(conBeam.OperationId, res.Id, context));
                        }
                        else
                        {
                            connectedPlates.Append(charSeparators[0]);
                            connectedPlates.Append(InvalidPart);
                        }
                        
                    }
                    else
                    {
                        // No plate parallel to the main plate: the error token keeps later items
                        // in their positions.
                        connectedPlates.Append(charSeparators[0]);
                        connectedPlates.Append(InvalidPart);
                    }
                    
                }
                else
                {
                    connectedPlates.Append(charSeparators[0]);
                    connectedPlates.Append(InvalidPart);
                }
            }
            else if (connectedEntity.PartType != RequiredPartType.ConcreteBlock)
            {
                // The plate path is appended even when it comes back empty, which leaves an empty
                // entry between commas.
                string conDataPath = LibCmdTools.GetPlatePath(connectedEntity.ActualId, context);
                connectedPlates.Append(charSeparators[0]);
                connectedPlates.Append(conDataPath);
            }
        }

        /// <summary>
        /// Upgrades stored data from older layouts. Before 14, the old bolt fields are converted to
        /// fasteners, and in welding the last item's type is copied into its block type id. Only
        /// versions 14 to 16 are passed through UpdateToV17 here.
        /// </summary>
        public override void VersionUpdate( LibItemData libData, int globalVersion)
        {
            if (globalVersion < 14)
            {
                // Nuts are aligned with the lower plate when the old bolt position was BOTTOM.
                bool shouldAlignNutWithLowerPlate = libData.ReadEnum<PositionCode>((int)ConnectorsSubLibCmd2.myID.BoltPositionInPlateNoAlign) == PositionCode.BOTTOM;
                ConnectorsSubLibCmd2.ConvertToFasteners(libData,libData, PlateSizeMethodTypes.FromConnectedMember, Fastener.Anchoring, shouldAlignNutWithLowerPlate);

                if (libData.ContainsId((int)ConnectorGridCmd.myID.FastenerType))
                {
                    if(libData.ReadEnum<Fastener>((int)myID.FastenerType) == Fastener.Welding)
                    {
                        int itemsCount = libData.ReadInt((int)myID.ConnectedItemCount);
                        // Older type id of the last item: with three items it is 2+4·2 = 10
                        // (Item3Type), copied to block type id 903.
                        int partId = 2 + 4 * (itemsCount-1); //for last connected element part selection
                        if (libData.ContainsId(partId))
                        {
                            var reqType = libData.ReadEnum<RequiredPartType>(partId);
                            libData.WriteEnum((int)myID.Item1TypeBlock + itemsCount - 1, reqType);
                        }
                    }
                }
            }
            //just add vision for concrete block is valid variant for there versions 17-RTM and still we are saving template in the lib
            if(globalVersion < 17 && globalVersion > 13)
            {
                UpdateToV17(libData);
            }
        }

        /// <summary>
        /// Builds the combined entity field for each item from the older per-item fields. The types
        /// come from 2+4i, or for welding's last item from the block type id, and the results go to
        /// 800+i or to LastEntity. FromCM also calls it after writing those older fields.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            var fastenerType = libData.ReadEnum<Fastener>((int)myID.FastenerType);
            var itemCount = libData.ReadInt((int)myID.ConnectedItemCount);
            
            for (int i = 0; i < itemCount; i++)
            {
                var prpType = libData.ReadEnum<RequiredPartType>(2 + i * 4);
                if (fastenerType == Fastener.Welding && i == itemCount - 1)
                {
                    prpType = libData.ReadEnum<RequiredPartType>((int)myID.Item1TypeBlock + i);
                }

                var mem = libData.ReadObject<SelectOpCmdProp>(3 + i * 4);
                var memPlt = libData.ReadObject<SelectOpCmdProp>(4 + i * 4);
                var plt = libData.ReadObject<SelectOpCmdProp>(5 + i * 4);
                // A beam item gets the composite id of its beam and beam plate, and a plate item
                // gets its plate id. Any other type, such as a concrete block, gets -1.
                int actualId = -1;
                if(prpType == RequiredPartType.Beam)
                {
                    actualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(mem.ActualId, memPlt.ActualId);
                }
                if(prpType == RequiredPartType.Plate)
                {
                    actualId = plt.ActualId;
                }

                var propToWrite = new SelectOpCmdWithFilterSwitchProp { PartType = prpType, ActualId = actualId };

                // With three welded items, the one at index 2 is written to LastEntity and slot
                // 802 is left unchanged.
                if (fastenerType == Fastener.Welding && i == itemCount - 1)
                {
                    libData.WriteObject((int)myID.LastEntity, propToWrite);
                }
                else
                {
                    libData.WriteObject((int)myID.Item1Entity + i, propToWrite);
                }
            }
        }


	}
}

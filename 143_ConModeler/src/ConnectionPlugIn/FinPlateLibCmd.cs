/*
 * Defines the editor command for a fin plate connection: it declares the command's editable items,
 * checks and fills them in while the user edits, upgrades older stored data, and converts between
 * the item store (LibItemData) and FinPlateData. Each item is addressed by a myID integer. Plate,
 * bolt and weld items are handed to four static sub-library objects that every instance shares.
 * ToCM and FromCM mirror each other, and both store the member plate as a 1-based position among
 * the beam's front plates, not as a plate id.
 */
namespace ConModeler.ConnectionPlugIn
{
    using GALVENO;
    using CI.Common;
    using CI.Geometry3D;
    using SyneLin.Common;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel.Parameters;
    using SyneLin.WsLib;
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using ConModeler.Properties;

    /// <summary>
    /// Fixed identifier for the type; changing it gives the class a different identity to anything
    /// that looks it up by this Guid.
    /// </summary>
    [Guid("83c24564-2dc5-44b6-91a3-e117a2382c87")]
    public class FinPlateLibCmd : LibCommandItem<FinPlateData>
    {
        /// <summary>
        /// Written to the Version item by VersionUpdate, but only when at least one upgrade step
        /// changed the data.
        /// </summary>
        private const int CurrentVersion = 2;
        #region enum
        /// <summary>
        /// Item keys: every define, read and write in this class addresses an item through these
        /// values, so each must stay unique and match the item defined under it in CreateMyDefine.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            Member1 = 1,
            Member2 = 2,
            RelatedMember = 3,
            ShapeGroup = 4,
            ConnectionType = 5,
            Gap = 6,
            Overlap = 7,
            TopSide = 8,
            BottomSide = 9,
            PositionCode = 10,
            CreateNotch = 11,
            NotchOffset = 12,
            CutThrough = 13, //not used anymore
            Version = 14,
            Member1Part = 15,
            RemainingPart = 16
        }
        #endregion

        #region Construtors

        /// <summary>
        /// These sub-library objects are static, so all instances of the command share them; they
        /// define, validate and convert their own items in the same LibItemData.
        /// </summary>
        static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.01);
        static ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
        static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3();
        static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

        /// <summary>
        /// No data type is passed to the base; the units provider is created here only if none is
        /// set yet, so later define calls always get one.
        /// </summary>
        public FinPlateLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            if (myUnitsProvider == null)
                myUnitsProvider = new UnitsProvider();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Declares every item with its caption, tooltip and default. The distance defaults are
        /// snapped to the context's preferred rounding through GetClosestDefaultSize, so the
        /// literal values such as 0.01 or -0.04 are only starting points.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            CI.ApplicationSettings.PreDesign.PreferredRounding roundSize = myContextProvider.ActualContext.Rounding;

            // hlavni menu
            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_FinPlate, string.Empty);

            def.AddObject<SelectOpCmdProp>(
              (int)myID.Member1,
              Resources.Member,
              Resources.Cmd_FinPlateMemberTT,
              new SelectOpCmdProp(),
              true);
            def.AddEnum(
              (int)myID.RemainingPart,
              Resources.Cmd_PltCut_RemainingPart,
              Resources.Cmd_PltCut_RemainingPartTT,
              AddedMemberPartCode.Plus,
              LibCmdDefines.AddedMemberPartPlusMininusDefine);
            def.AddObject<SelectOpCmdProp>(
              (int)myID.Member1Part,
              Resources.Guss_MemberPlates,
              Resources.MemberPartCaption,
              new SelectOpCmdProp(),
              true);

            def.AddObject<SelectOpCmdProp>(
              (int)myID.RelatedMember,
              Resources.ConnectedTo,
              Resources.Cmd_FinPlateRelatedToMemTT,
              new SelectOpCmdProp(),
              true);
            
            // Adds the shared plate items between the member selections and the extended settings.
            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

            // rozsireny menu
            def.AddEnum((int)myID.ConnectionType, Resources.ConnectionType, Resources.Cmd_FinPlateConnectionTypeTT, ConnectionType.BoltsAndWelds, LibCmdDefines.DefConnectionTypeBoltWeld);
            def.AddDouble((int)myID.Gap, Resources.Guss_Gap, Resources.FinPlate_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0.01, roundSize), TypeUnit.Dist);
            def.AddDouble((int)myID.Overlap, Resources.FinPlate_Overlap, Resources.FinPlate_OverlapTT, DefaultSizeHelper.GetClosestDefaultSize(0.09, roundSize), TypeUnit.Dist);
            def.AddDouble((int)myID.TopSide, Resources.Cmd_BasePlate_OffsetTop, Resources.Cmd_BasePlate_OffsetTopTT, DefaultSizeHelper.GetClosestDefaultSize(-0.03, roundSize), TypeUnit.Dist);
            def.AddDouble((int)myID.BottomSide, Resources.Cmd_BasePlate_OffsetBottom, Resources.Cmd_BasePlate_OffsetBottomTT, DefaultSizeHelper.GetClosestDefaultSize(-0.04, roundSize), TypeUnit.Dist);
            def.AddEnum((int)myID.PositionCode, Resources.LocationCaption, string.Empty, PositionCode.AtPanels, LibCmdDefines.FrontRearDefine);
            def.AddBool((int)myID.CreateNotch, Resources.Notch, Resources.NotchTT, false);
            def.AddDouble((int)myID.NotchOffset, Resources.NotchOffset, Resources.NotchOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(0.01, roundSize), TypeUnit.Dist);

            // Both bolt sub-libraries add their items for a bolt fastener; MyValidate later shows
            // or hides them according to the connection type.
            boltsData.AddMyDefine(def, Fastener.Bolt, roundSize);
            boltsData3.AddMyDefine(def, Fastener.Bolt, roundSize, ConnectorsSubLibCmd3.HeaderType.VerticalHorizontal);

            weldData.AddMyDefine(def, WeldTypeCode.WeldUnsharpened, Resources.PlateCaption, WeldTypeCode.WeldSharpened, Resources.MemberCaption, Resources.FinToConnectedWeldTT, Resources.FinToMemberWeldTT, false, myContextProvider.ActualContext);

            // Hidden item that holds the data version; MyValidate always makes it invisible.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);                        
        }

        /// <summary>
        /// Nothing to reset: every default comes from CreateMyDefine.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
        }


        /// <summary>
        /// No extra setup is needed when the operation starts.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
        }


        /// <summary>
        /// Returns false only when the plate sub-library reports an error message; otherwise true.
        /// ret.ResData is set only when some value was changed here, which tells the caller to take
        /// the corrected data.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            ret.UnVisibility[(int)myID.Version] = true;
            bool bRetVal = false;

            int operationId = GetOperationID(data);

            // член
            SelectOpCmdProp member2 = data.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            // The related member's filter is applied first, so Member1 below is compared against
            // its final id.
            int lastMember2Id = member2.ActualId;
            LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member2, (int)myID.RelatedMember, false);
            bRetVal = (lastMember2Id != member2.ActualId);

            SelectOpCmdProp member1 = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            int lastMember1Id = member1.ActualId;
            // A missing Member1 (id 0) or one equal to the related member is replaced by the first
            // beam in the workspace with a different key. Example: related member 3, Member1 0,
            // beam keys 3 and 5 gives Member1 = 5. If no other beam exists, Member1 keeps its id.
            if (member1.ActualId == 0 || member1.ActualId == member2.ActualId)
            {
                foreach (var beam in context.DataWs.Beams)
                {
                    if (beam.Key != member2.ActualId)
                    {
                        member1.ActualId = beam.Key;
                        bRetVal = true;
                        break;
                    }
                }
            }

            LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member1, (int)myID.Member1, false);
            bRetVal |= (lastMember1Id != member1.ActualId);

            // The remaining-part choice is shown only when the Member1 id has bit 2^30 set
            // (1073741824).
            if ((member1.ActualId & 1073741824) == 0)
                ret.UnVisibility[(int)myID.RemainingPart] = true;

            // Plate choices are offered only for a selected member; the list holds that beam's
            // front plates, and it is empty if the beam is not found.
            if (member1.ActualId > 0)
            {
                List<IPlate> plates = GetMember1Plates(context.ConnectionModel.BeamByOperationId(member1.ActualId));

                // Default plate index: 0 for a single plate, or else the position of the front
                // plate with the largest outline area.
                int def2 = 0;
                if (plates.Count > 1)
                    def2 = plates.IndexOf(plates.MaxBy(p => GeomOperation.GetArea(p.Geometry.Outline)));

                SetPlateOfBeamFiltering(data, ret, (int)myID.Member1Part, plates, 1, false, def2);
            }

            // basic data
            bool valueChanged = false;
            // A non-empty string from the plate sub-library is an error; validation stops there,
            // before any notch, bolt or weld checks.
            string val = basicPlateData.MyValidate(initialize, data, context, ret, ref valueChanged);
            if (!string.IsNullOrEmpty(val))
            {
                ret.Message = val;
                return false;
            }

            bRetVal |= valueChanged;

            // The notch offset only matters when a notch is created, so it is hidden otherwise.
            if (! data.ReadBool((int)myID.CreateNotch))
                ret.UnVisibility[(int)myID.NotchOffset] = true;

            // With bolts and welds, both bolt sub-libraries validate against the inserted-width
            // sizing. With welds only, all their items are hidden. Any other connection type
            // leaves bolt visibility unchanged.
            switch (data.ReadEnum<ConnectionType>((int)myID.ConnectionType))
            {
                case ConnectionType.BoltsAndWelds:
                    boltsData.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.InsertedWidth, ref valueChanged);
                    boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.InsertedWidth, ref valueChanged, false);
                    weldData.SetPlateUnvisibility(true, data, ret.UnVisibility);
                    break;
                case SyneLin.Connections.Data.ConnectionType.WeldsOnly:
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    weldData.SetPlateUnvisibility(false, data, ret.UnVisibility);
                    break;
            }

            // Welds are validated in every case, after the connection-type branch has set which
            // weld items are visible.
            weldData.MyValidate(initialize, data, context, ret, ref valueChanged);

            bRetVal |= valueChanged;

            // bRetVal collects every change: member defaults, filter changes and the
            // sub-libraries' valueChanged flags.
            if (bRetVal)
                ret.ResData = data;

            return true;
        }

        /// <summary>
        /// Upgrades stored data one step at a time, based on the global version it was saved with.
        /// Each step that changes the data sets fixOperators, and then the new version number is
        /// written.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            libData.ReadInt((int)myID.Version);

            weldData.VersionUpdate(libData, globalVersion);
            bool fixOperators = false;
            // Data older than global version 3 gets its bolt values converted from comma-separated
            // to space-separated.
            if (globalVersion < 3)
                fixOperators = boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);

            // Before version 6 the member plate position could be below 1; it is set to 1, the
            // first front plate, because positions are 1-based.
            if (globalVersion < 6)
            {
                var m1part = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part);
                if (m1part.ActualId < 1)
                {
                    m1part.ActualId = 1;
                    libData.WriteObject<SelectOpCmdProp>((int)myID.Member1Part, m1part);
                    fixOperators = true;
                }
            }
            // Before version 14 the bolt data is always converted to the fastener form, so this
            // step always marks the data as changed.
            if (globalVersion < 14)
            {
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, PlateSizeMethodTypes.InsertedWidth, Fastener.Bolt);
                fixOperators = true;
            }
            if (fixOperators)
                libData.WriteInt((int)myID.Version, CurrentVersion);
        }

        /// <summary>
        /// Fills the item store from FinPlateData; ToCM is its inverse.
        /// </summary>
        public override void FromCM(LibItemData libData, FinPlateData cmdData, IConnectionEditorContext context)
        {
            libData.WriteInt((int)myID.Version, 1);

            libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.RelatedMember, context) });
            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member1, context) });
            // Plate position defaults to 1. When the path parses, the parsed plate id is turned
            // into its 1-based position among the beam's front plates. Example: front plate ids 7
            // and 9 with parsed id 9 give position 2. An id not in the list gives 0, since
            // FindIndex returns -1. If the beam is not found, the raw parsed id is kept.
            int plateId = 1;
            int beamId;
            int parsedPlateId;
            if (cmdData.Member1Part != null && ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.Member1Part, out beamId, out parsedPlateId))
            {
                plateId = parsedPlateId;
                IConnectedBeam beam = context.ConnectionModel.Beams?.Values.FirstOrDefault(b => b.OperationId == beamId);
                if (beam != null)
                {
                    var plates = GetMember1Plates(beam);
                    plateId = plates.FindIndex(p => p.Id == plateId) + 1;
                }
            }
            libData.WriteObject((int)myID.Member1Part, new SelectOpCmdProp { ActualId = plateId });

            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);

            //base plate data
            basicPlateData.FromCM(libData, cmdData, context);

            libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);
            libData.WriteDouble((int)myID.Gap, cmdData.Gap);
            libData.WriteDouble((int)myID.Overlap, cmdData.Overlap);
            libData.WriteDouble((int)myID.TopSide, cmdData.OffsetTop);
            libData.WriteDouble((int)myID.BottomSide, cmdData.OffsetBottom);
            libData.WriteEnum((int)myID.PositionCode, cmdData.PositionCode);
            libData.WriteBool((int)myID.CreateNotch, cmdData.CreateNotch);
            libData.WriteDouble((int)myID.NotchOffset, cmdData.NotchOffset);

            boltsData.FromCM(libData, cmdData.Anchoring, context);
            boltsData3.FromCM(libData, cmdData.Fastening, context);

            // Weld items are written only for a welded connection that has a member weld;
            // otherwise the store keeps its existing weld values.
            if (cmdData.IsWeld && cmdData.MemberWeld != null)
                weldData.FromCM(libData, cmdData.PlateWeld, cmdData.MemberWeld, context);

        }

        /// <summary>
        /// Reads the item store back into FinPlateData, in the same order FromCM writes it.
        /// </summary>
        public override void ToCM(FinPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember).ActualId, context);
            SelectOpCmdProp member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(member1.ActualId, context);

            if (member1.ActualId > 0)
            {
                List<IPlate> plates = GetMember1Plates(context.ConnectionModel.BeamByOperationId(member1.ActualId));
                // The stored position is 1-based, so 1 is subtracted. A position outside the
                // current front plates, such as 0, leaves cmdData.Member1Part unchanged.
                int mem1PlateIndex = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part).ActualId - 1;
                if (mem1PlateIndex >= 0 && mem1PlateIndex < plates.Count)
                {
                    var platem1 = plates[mem1PlateIndex];
                    cmdData.Member1Part = LibCmdTools.GetPlateOfBeamPath(member1.ActualId, platem1.Id, context);
                }
            }

            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);

            // base plate data
            basicPlateData.ToCM(cmdData, libData, context);

            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            cmdData.Gap = libData.ReadDouble((int)myID.Gap);
            cmdData.Overlap = libData.ReadDouble((int)myID.Overlap);
            cmdData.OffsetTop = libData.ReadDouble((int)myID.TopSide);
            cmdData.OffsetBottom = libData.ReadDouble((int)myID.BottomSide);
            cmdData.PositionCode = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
            cmdData.CreateNotch = libData.ReadBool((int)myID.CreateNotch);
            cmdData.NotchOffset = libData.ReadDouble((int)myID.NotchOffset);

            boltsData.ToCM(cmdData.Anchoring, libData, context, PlateSizeMethodTypes.InsertedWidth);
            // Fastening is filled only when the bolt data came from the open-model form; otherwise
            // it is cleared to null.
            if (boltsData3.IsFromOpenModel(libData))
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            else
                cmdData.Fastening = null;
            // Weld data is copied only for a welded connection, matching the condition in FromCM.
            if (cmdData.IsWeld)
                weldData.ToCM(cmdData.PlateWeld, cmdData.MemberWeld, libData, context);
        }
        #endregion

        #region internal

        /// <summary>
        /// Returns the beam's front plates in the order its Plates dictionary lists them. For a
        /// null beam it returns an empty list, so callers can use Count and indexing without a null
        /// check.
        /// </summary>
        static List<IPlate> GetMember1Plates(IConnectedBeam beam)
        {
            return beam?.Plates.Values.Where(p => p.PartType == ConnectionPartType.Front).ToList()
                ?? new List<IPlate>(0);
        }
        #endregion
    }
}

/*
 * Defines the parameter set of a stiffener operation in the connection editor, fills it with
 * starting values from the connection model, validates it while it is edited, and copies it to and
 * from StiffenerData. CreateMyDefine registers every parameter under an integer key from myID.
 * InitializeOperation picks the member and reference member, then calls CleanUpDefaultValues
 * without cleanup to write weld, thickness and material defaults. MyValidate checks the values and
 * hides fields that do not apply to the chosen beam and options. FromCM and ToCM move values
 * between the library item and the command object. The static basicPlateData and myWeld helpers
 * are shared by every instance and add their own parameters, checks and conversions at fixed
 * points in these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Enums;
using SyneLin.Connections.Model;
using SyneLin.WsBasicTypes;
using CI.SceneDrw2D;
using SyneLin.WsCommon;
using CI.GraphicModel;
using CI.Geometry2D;
using CI.BasicTypes;
using CI.Common;
using CI.ApplicationSettings.PreDesign;
using static GALVENO.Extension;
using CI.Common.UnitConverters;
using GALVENO.StructModel.Sections;
using SyneLin.WsLib;
using GALVENO.StructModel.Plates;
using ConModeler.Properties;
using SDM = GALVENO.StructModel;
using SDL = GALVENO.StructModel.Libraries;
using StructModel.Sections;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Stiffener dialog command
    /// </summary>

    [System.Runtime.InteropServices.GuidAttribute("6dcb734a-a964-4a82-94b7-1e80b7431d46")]
    public class StiffenerLibCmd : LibCommandItem<StiffenerData>
    {
        #region Data
        /// <summary>
        /// Shared plate helper, created once in the static constructor; its parameters are inserted
        /// into the definition and handled in validation and in both conversions.
        /// </summary>
        private static PlateDataSubLib basicPlateData;
        /// <summary>
        /// Shared weld helper; its parameters are appended last in CreateMyDefine, and its result
        /// in MyValidate decides whether validation passes and whether ResData is set.
        /// </summary>
        private static WeldSubLibCmd myWeld;

        /// <summary>
        /// Each member's integer value is the key under which CreateMyDefine registers a parameter
        /// and under which every Read/Write call and every UnVisibility index in this class
        /// addresses it, so reordering or inserting members changes the keys all those calls use.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            Member,
            Position,
            Rotation,
            Number,
            Delta,
            Gap,
            WeldGroup,
            WeldType,
            WeldThickness,
            ReferenceMember,
            ReferenceBoundingBoxSide,
            LocationCode,
            StiffenerWidth,
            ChamferCorners,
            ChamferSize,
            OffsetTop,
            OffsetBottom,
            TubeStiffShape,
            TubeCircStiffDiam,
            TubeRectStiffHeight,
            TubeRectStiffWidth,
            TubeRectStiffRotation,
            IsCapPlate,
            CapOffset,
            RemainingPart
        }
        #endregion

        #region Class methods

        /// <summary>
        /// Inits various static data
        /// </summary>
        static StiffenerLibCmd()
        {
            // Runs once before the first use of the class, so all instances share the same two
            // helper objects.
            myWeld = new WeldSubLibCmd();
            basicPlateData = new PlateDataSubLib(0d);
        }

        public StiffenerLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            // A provider is created only when none is set yet, so an existing one is kept.
            if (myUnitsProvider == null)
                myUnitsProvider = new SyneLin.Common.UnitsProvider();  // Units now always SI
        }

        #endregion
        #region LibItem implementation

        /// <summary>
        /// Creates the definition of all parameters of the library dialog
        /// </summary>
        /// <param name="def"></param>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // Fallback rounding used for the default sizes below when there is no active context.
            PreferredRounding pr = PreferredRounding.mm3;
            if (myContextProvider != null && myContextProvider.ActualContext != null)
            {
                pr = myContextProvider.ActualContext.Rounding;
            }
            // Group header under which the following stiffener parameters are listed.
            def.AddGroupe((Int32)myID.MainGroup,
                SyneLin.Connections.Properties.Resources.CmdName_StiffenerHeader,
                SyneLin.Connections.Properties.Resources.CmdName_StiffenerTT);
            def.AddObject<SelectOpCmdProp>((Int32)myID.Member,
                Resources.Cmd_Member,
                Resources.Cmd_Stiff_MemTT,
                new SelectOpCmdProp());
            // Defaults to PartA; MyValidate hides this field unless the selected member id has bit
            // 0x40000000 set.
            def.AddEnum((Int32)myID.RemainingPart,
                Resources.Cmd_PltCut_RemainingPart,
                Resources.Cmd_PltCut_RemainingPartTT,
                AddedMemberPartCode.PartA,
                LibCmdDefines.AddedMemberPartPlusMininusDefine);
            // Optional related beam; MyValidate hides it and its side option for hollow sections,
            // and hides the side option when no reference is chosen.
            def.AddObject<SelectOpCmdProp>((Int32)myID.ReferenceMember,
                Resources.Cmd_RelatedItem,
                Resources.StiffenerCmd_ReferenceMemberTT,
                new SelectOpCmdProp());
            // Defaults to both sides.
            def.AddEnum((Int32)myID.ReferenceBoundingBoxSide,
                Resources.StiffenerCmd_PosAccordingRefMem,
                Resources.StiffenerCmd_PosAccordingRefMemTT,
                PlateSideCode.both,
                LibCmdDefines.PlateSideLowUpBothCentDefine);

            // The plate helper's own parameters are inserted at this point, between the reference
            // options and the location.
            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

            // Default location is CentreOfWidth; choosing Both in the dialog hides the position,
            // rotation, repeat, gap and chamfer fields in MyValidate.
            def.AddEnum((Int32)myID.LocationCode,
                Resources.LocationCaption,
                Resources.CmdStiff_LocationTT,
                PositionCode.CentreOfWidth,
                LibCmdDefines.FrontRearBothEndDefine);
            def.AddDouble((Int32)myID.Position,
                Resources.Cmd_PositionX,
                Resources.Cmd_StiffenerPosTT,
                0,
                TypeUnit.Length);
            def.AddDouble((Int32)myID.Rotation,
                Resources.Cmd_Inclination,
                Resources.CmdStiff_InclinationTT,
                0,
                TypeUnit.Angle);
            def.AddDouble((Int32)myID.StiffenerWidth,
                Resources.Cmd_Width,
                Resources.CmdStiff_WidthTT,
                0,
                TypeUnit.Length);
            def.AddDouble((Int32)myID.OffsetTop,
                Resources.Cmd_Stiff_OffsetTop,
                Resources.Cmd_Stiff_OffsetTopTT,
                0,
                TypeUnit.Length);
            def.AddDouble((Int32)myID.OffsetBottom,
                Resources.Cmd_Stiff_OffsetBottom,
                Resources.Cmd_Stiff_OffsetBottomTT,
                0,
                TypeUnit.Length);
            // Cap plate switch; only offered for hollow sections, where turning it on hides the
            // tube shape and size fields and shows CapOffset instead.
            def.AddBool((Int32)myID.IsCapPlate,
                Resources.Tongue_TypeLid,
                string.Empty,
                false);

            // Tube stiffener shape, default Circle; the chosen shape decides in MyValidate which
            // of the diameter and rectangle fields stay visible.
            def.AddEnum((Int32)myID.TubeStiffShape,
                Resources.ShapeCaption,
                Resources.ShapeCaption,
                PlateShapeCode.Circle,
                LibCmdDefines.ShapeCodeRectCircleProfileDefine);
            // The default diameter, like the rectangle width and height below, is
            // GetClosestDefaultSize applied to 0.2 with the rounding chosen above.
            def.AddDouble((Int32)myID.TubeCircStiffDiam,
                Resources.Diameter,
                Resources.Diameter,
                CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, pr),
                TypeUnit.Length);
            def.AddDouble((Int32)myID.TubeRectStiffWidth,
                Resources.Width,
                Resources.Width,
                CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, pr),
                TypeUnit.Length);
            def.AddDouble((Int32)myID.TubeRectStiffHeight,
                Resources.Height,
                Resources.Height,
                CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, pr),
                TypeUnit.Length);
            def.AddDouble((Int32)myID.TubeRectStiffRotation,
                Resources.Rotation,
                Resources.Rotation,
                0,
                TypeUnit.Angle);

            // Cap offset object; MyValidate accepts only a single value in its first list when the
            // cap plate option is on.
            def.AddObject<OffsetCmdProp>((Int32)myID.CapOffset, Resources.CapOffset, null, new OffsetCmdProp(0), false, TypeUnit.Length);

            // Number of stiffeners, default 1; MyValidate rejects values below 1 and hides Delta
            // below 2.
            def.AddInt((Int32)myID.Number,
                Resources.Cmd_Repeated,
                Resources.CmdStiff_RepeatedTT,
                1);
            // Spacing between repeated stiffeners, defaulting to GetClosestDefaultSize of 0.1 with
            // the chosen rounding.
            def.AddDouble((Int32)myID.Delta,
                Resources.Cmd_DeltaX,
                Resources.CmdStiff_DeltaXTT,
                CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.1, pr),
                TypeUnit.Length);
            def.AddDouble((Int32)myID.Gap,
                Resources.GapCaption,
                Resources.CmdStiff_GapCaptionTT,
                0d,
                TypeUnit.Length);
            // Chamfered corners are on by default.
            def.AddBool((Int32)myID.ChamferCorners,
                Resources.Cmd_Stiff_Tapered,
                Resources.Cmd_Stiff_TaperedTT,
                true);
            def.AddDouble((Int32)myID.ChamferSize,
                Resources.Cmd_Stiff_TaperSize,
                Resources.Cmd_Stiff_TaperSizeTT,
                0,
                TypeUnit.Length);

            // Weld parameters come last, with DoubleFillet as the default weld type.
            myWeld.AddMyDefine(def, SyneLin.Connections.Data.WeldTypeCode.DoubleFillet, Resources.AllWelds, Resources.AllWeldsTT, false, myContextProvider.ActualContext);
        }

        /// <summary>
        /// Writes weld type and size, plate thickness and material into libData under the keys 105,
        /// 151 and 150. With cleanup false it writes fixed imperial or metric defaults and takes
        /// the material from the member's first plate; with cleanup true it derives the values from
        /// the operation's existing stiffener plate and welds, and also changes that plate's
        /// thickness and those welds' size in the model.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract dataWs = context?.DataWs;
            // Without a context or its DataWs nothing is written.
            if (dataWs == null) return;
            // Imperial defaults are used only when the preferred rounding is Imperial; any other
            // setting gets the metric values.
            bool isImperial = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Imperial;
            int currentOperationId = GetOperationID(libData);
            // Only beams that pass the operation-id check for this operation are considered.
            List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values
                .Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, ((IConnectionPart)b).OperationId)).ToList();
            SelectOpCmdProp member = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
            // If no considered beam matches the selected member, or it has no plates,
            // firstBeamPlate stays null and nothing is written.
            IConnectedBeam actualBeam = beams.Find(b => ((IConnectionPart)b).OperationId == member.ActualId);
            IPlate firstBeamPlate = actualBeam?.Plates.Values.FirstOrDefault();
            if (firstBeamPlate != null)
            {
                // Default weld size and plate thickness, one pair for imperial and one for metric
                // settings.
                double stifWeldSize = isImperial ? 0.00635 : 0.004;

                double stifthickness = isImperial ? 0.0127 : 0.012;
                var stifTypeWeld = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
                IPlate stifPlate = null;

                if (cleanup)
                {

                    // First plate of this operation that IsPlateOfStifenner accepts; it may be
                    // null, in which case the member's first plate stands in for weld and material
                    // below.
                    stifPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => ((IConnectionPart)p).OperationId == currentOperationId && StiffenerLibCmd.IsPlateOfStifenner(p));

                    // Item1 of the returned tuple holds the welds of this operation and plate.
                    var currentPltWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, stifPlate, true).Item1;
                    (double old, double @new) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, currentPltWelds);
                    stifWeldSize = old;
                    // The derived size is written back to every weld found, changing the model
                    // welds in place.
                    currentPltWelds?.ForEach(w =>
                    {
                        w.Size = stifWeldSize;
                    });

                    IWeld firstWeld = currentPltWelds?.FirstOrDefault();
                    if (firstWeld != null)
                    {
                        // For hollow sections the weld type is read from a clone positioned on the
                        // beam by SetWeldPosition, so the position is set on the clone rather than
                        // on the model weld.
                        if (actualBeam.IsHollowSection())
                        {
                            var weld = firstWeld.Clone();
                            SyneLin.Connections.Commands.WeldTools.SetWeldPosition(weld, actualBeam);
                            stifTypeWeld = weld.WeldType;
                        }
                        else
                        {
                            stifTypeWeld = firstWeld.WeldType;
                        }
                    }
                    else
                    {
                        // With no welds found the size becomes 0 and the type NotSpecified.
                        stifWeldSize = 0;
                        stifTypeWeld = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // A missing plate or a zero thickness gives the default thickness; otherwise
                    // the plate thickness is passed through Mround2 with the plate-thickness
                    // precision and the mode "up".
                    stifthickness = stifPlate?.Thickness == null || stifPlate?.Thickness == 0 ? (isImperial ? 0.0127 : 0.012) : CI.Mathematics.Rounding.Mround2(stifPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
                    
                    // The resulting thickness is written back to the stiffener plate in the model.
                    if(stifPlate != null)
                        stifPlate.Thickness = stifthickness;
                }


                // When stifPlate is null, the member's first plate is the reference for the weld
                // and, below, for the material.
                libData.WriteWeld(stifTypeWeld, stifWeldSize, (stifPlate ?? firstBeamPlate), dataWs, 105);
                libData.WritePlateThickness(stifthickness, 151);
                libData.WriteMaterial(stifPlate?.Material ?? firstBeamPlate.Material, 150);
            }
            
        }

        /// <summary>
        /// Chooses the member and reference member for a new operation, then writes defaults. The
        /// member is the first continuous beam, or else the first ended beam. The reference is 0
        /// for a single beam or when all beams are continuous; when all are ended, it is the first
        /// beam other than the first ended one; otherwise it is the first ended beam. Example:
        /// ended beams A and B give member A and reference B; continuous C with ended E gives
        /// member C and reference E.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            UnitsEnum unit = UnitsEnum.Length;
            var param = UnitDataControler.Instance.UnitDataObject(unit).Format;
            int currentOperationId = GetOperationID(libData);
            List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values
                .Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, ((IConnectionPart)b).OperationId)).ToList();
            var member = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
            var referenceMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ReferenceMember);
            IConnectedBeam continuous = beams.Find(beam => ConnectedBeamTools.IsContinuous(beam));
            var firstEndedBeam = beams.Find(beam => !ConnectedBeamTools.IsContinuous(beam));
            // First beam in the list that is not firstEndedBeam; used as the reference when all
            // beams are ended.
            IConnectedBeam actualBeam = beams.Find(b => b != firstEndedBeam);
            var continuousMembers = beams.Where(beam => ConnectedBeamTools.IsContinuous(beam));
            var endedMembers = beams.Where(beam => !ConnectedBeamTools.IsContinuous(beam));
            // If no beam qualifies, the id read from libData is kept.
            if (continuous != null)
                member.ActualId = ((IConnectionPart)continuous).OperationId;
            else if (firstEndedBeam != null)
                member.ActualId = ((IConnectionPart)firstEndedBeam).OperationId;
            // A new SelectOpCmdProp holding only the chosen id is stored.
            libData.WriteObject<SelectOpCmdProp>((int)myID.Member, new SelectOpCmdProp() { ActualId = member.ActualId });
            if (beams.Count == 1 || continuousMembers?.Count() == beams.Count)
            {
                referenceMember.ActualId = 0;
            }
            else if (endedMembers?.Count() == beams.Count)
                referenceMember.ActualId = ((IConnectionPart)actualBeam).OperationId;
            else
                referenceMember.ActualId = ((IConnectionPart)firstEndedBeam).OperationId;

            libData.WriteObject<SelectOpCmdProp>((int)myID.ReferenceMember, new SelectOpCmdProp() { ActualId = referenceMember.ActualId });
            // Cleanup is off, so the preset defaults are written and the model's plates and welds
            // are left unchanged.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Performs the specific validation
        /// </summary>
        /// <param name="data"></param>
        /// <param name="context"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            int currentOperationId = GetOperationID(data);
            int numberOfStiffeners = data.ReadInt((int)myID.Number);
            if (numberOfStiffeners < 1)
            {
                ret.Message = ConModeler.Properties.Resources.Cmd_Stiff_InvalidNumberErr;
                return false;
            }

            SelectOpCmdProp referenceMember = data.ReadObject<SelectOpCmdProp>((int)myID.ReferenceMember);
            SelectOpCmdProp member = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
            
            // An unset member falls back to the Id of the first beam in DataWs.
            if (member.ActualId == 0)
            {
                member.ActualId = context.DataWs.Beams.First().Value.Id;
            }
            LibCmdTools.SetFilterForBeam<SelectOpCmdProp>(data, context, currentOperationId, ret, member, (int)myID.Member);

            // RemainingPart is offered only when the member id has bit 0x40000000 set.
            if ((member.ActualId & 0x40000000) == 0)
                ret.UnVisibility[(int)myID.RemainingPart] = true;

            bool beamIsHollowSection = false;
            // The hollow-section test is made only for a positive member id that resolves to a
            // beam; otherwise the member is treated as not hollow.
            if(member.ActualId > 0)
            {
                var memberBeam = context.ConnectionModel.BeamByOperationId(member.ActualId);
                if (memberBeam != null)
                {
                    beamIsHollowSection = memberBeam.IsHollowSection();
                }
            }
            string infoMsg;
            bool basicPltValidated = true;
            basicPlateData.MyValidate(initialize, data, context, ret, ref basicPltValidated);
            bool stifenerWeldValid = true;

            // A non-null message from the weld helper ends validation with that message.
            infoMsg = myWeld.MyValidate(initialize, data, context, ret, ref stifenerWeldValid);
            if (infoMsg != null)
            {
                ret.Message = infoMsg;
                return false;
            }

            // ResData is set only when the weld data is valid; the cap offset check below writes
            // into ret.ResData.
            if (stifenerWeldValid)
            {
                ret.ResData = data;
            }

            if (numberOfStiffeners < 2)
                ret.SetUnVisibility((int)myID.Delta, true);

            // For hollow sections the reference options are hidden and the tube and cap fields
            // take over.
            if (beamIsHollowSection)
            {
                ret.SetUnVisibility((int)myID.ReferenceMember, true);
                ret.SetUnVisibility((int)myID.ReferenceBoundingBoxSide, true);

                // Holds the cap plate option: when it is on, the tube shape, size, gap, repeat and
                // position fields are hidden; when it is off, the cap offset is hidden.
                var isTube = data.ReadBool((int)myID.IsCapPlate);
                if (isTube)
                {
                    ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
                    ret.UnVisibility[(int)myID.Gap] = true;
                    ret.UnVisibility[(int)myID.Number] = true;
                    ret.UnVisibility[(int)myID.Position] = true;
                    ret.UnVisibility[(int)myID.TubeStiffShape] = true;
                }
                else
                    ret.UnVisibility[(int)myID.CapOffset] = true;

                // Further hiding by shape: Circle keeps only the diameter, Profile hides all size
                // fields and the gap, and any other shape hides the diameter and rectangle
                // rotation.
                PlateShapeCode shapeCode = data.ReadEnum<PlateShapeCode>((int)myID.TubeStiffShape);
             
                if (shapeCode == PlateShapeCode.Circle)
                {
                    ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
                }
                else if(shapeCode == PlateShapeCode.Profile)
                {
                    ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
                    ret.UnVisibility[(int)myID.Gap] = true;
                }
                else
                {
                    ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
                    ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
                }

                // The location, inclination, width, offset and chamfer fields of flat-plate
                // stiffeners are always hidden for hollow sections.
                ret.UnVisibility[(int)myID.LocationCode] = true;
                ret.UnVisibility[(int)myID.Rotation] = true;
                ret.UnVisibility[(int)myID.StiffenerWidth] = true;
                ret.UnVisibility[(int)myID.OffsetTop] = true;
                ret.UnVisibility[(int)myID.OffsetBottom] = true;
                ret.UnVisibility[(int)myID.ChamferSize] = true;
                ret.UnVisibility[(int)myID.ChamferCorners] = true;

                if (isTube)
                {
                    OffsetCmdProp propValue = data.ReadObject<OffsetCmdProp>((int)myID.CapOffset);

                    // With more than one cap offset in the first list, only the first is kept and
                    // written into ResData, and validation fails with a format message; for
                    // example two entries become one.
                    if (propValue?.Value?[0]?.Count > 1)
                    {
                        propValue.Value[0] = propValue.Value[0].Take(1).ToList();

                        ret.ResData.WriteObject<OffsetCmdProp>((int)myID.CapOffset, propValue);

                        ret.Message = Resources.InvalidStringFormat;
                        return false;
                    }
                }
            }
            else
            {
                // For other beams all tube-shape and cap-plate fields are hidden.
                ret.SetUnVisibility((int)myID.TubeStiffShape, true);
                ret.SetUnVisibility((int)myID.TubeRectStiffWidth, true);
                ret.SetUnVisibility((int)myID.TubeRectStiffHeight, true);
                ret.SetUnVisibility((int)myID.TubeCircStiffDiam, true);
                ret.SetUnVisibility((int)myID.TubeRectStiffRotation, true);
                ret.UnVisibility[(int)myID.IsCapPlate] = true;
                ret.UnVisibility[(int)myID.CapOffset] = true;

                // The reference member filter is set with the extra true argument, unlike the
                // member filter above.
                LibCmdTools.SetFilterForBeam<SelectOpCmdProp>(data, context, currentOperationId, ret, referenceMember, (int)myID.ReferenceMember, true);

                // The reference id is read again from data rather than from the local
                // referenceMember; below 1, the reference side option is hidden.
                if (data.ReadObject<SelectOpCmdProp>((int)myID.ReferenceMember).ActualId < 1)
                {
                    ret.SetUnVisibility((int)myID.ReferenceBoundingBoxSide, true);
                }

                // With location Both, position, inclination, repeat, gap and chamfer fields are
                // hidden.
                if (data.ReadEnum<PositionCode>((int)myID.LocationCode) == PositionCode.Both)
                {
                    ret.UnVisibility[(int)myID.Position] = true;
                    ret.UnVisibility[(int)myID.Rotation] = true;
                    ret.UnVisibility[(int)myID.Number] = true;
                    ret.UnVisibility[(int)myID.Gap] = true;
                    ret.UnVisibility[(int)myID.ChamferSize] = true;
                    ret.UnVisibility[(int)myID.ChamferCorners] = true;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Version updates are passed only to the weld helper; other parameters are left unchanged.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            myWeld.VersionUpdate(libData, globalVersion);
        }

        #endregion

        #region XML methods

        /// <summary>
        /// Writes the data from a command object into a library item definition according to the definition
        /// <see cref="CreateMyDefine"/>
        /// </summary>
        /// <param name="libData">library item definition</param>
        /// <param name="cmdData">command object with the connection data</param>
        /// <param name="context">Editor runtime context.</param>
        public override void FromCM(LibItemData libData, StiffenerData cmdData, IConnectionEditorContext context)
        {
            //gets or Sets the values within the dialog
            basicPlateData.FromCM(libData, cmdData, context);
            // Beam paths in the command object are turned into ids by ParseBeamPath; the reference
            // member below is handled the same way.
            libData.WriteObject<SelectOpCmdProp>((int)myID.Member, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.MemberPath, context) });
            libData.WriteEnum<AddedMemberPartCode>((int)myID.RemainingPart, cmdData.RemainingPart);
            libData.WriteObject<SelectOpCmdProp>((int)myID.ReferenceMember, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ReferenceMemberPath, context) });
            libData.WriteEnum<PlateSideCode>((int)myID.ReferenceBoundingBoxSide, cmdData.ReferenceBoundingBoxSide);
            libData.WriteDouble((int)myID.Position, cmdData.PosOnMember);
            libData.WriteDouble((int)myID.Rotation, cmdData.Rotation);
            libData.WriteInt((int)myID.Number, cmdData.NumberOfStiffeners);
            libData.WriteDouble((int)myID.Delta, cmdData.Delta);
            libData.WriteDouble((int)myID.Gap, cmdData.Gap);
            libData.WriteEnum<PositionCode>((int)myID.LocationCode, cmdData.Location);
            libData.WriteDouble((int)myID.StiffenerWidth, cmdData.StiffenerWidth);
            libData.WriteDouble((int)myID.OffsetTop, cmdData.OffsetTop);
            libData.WriteDouble((int)myID.OffsetBottom, cmdData.OffsetBottom);
            libData.WriteDouble((int)myID.ChamferSize, cmdData.ChamferSize);
            libData.WriteBool((int)myID.ChamferCorners, cmdData.ChamferCorners);
            libData.WriteBool((int)myID.IsCapPlate, cmdData.IsCapPlate);

            libData.WriteEnum<PlateShapeCode>((int)myID.TubeStiffShape, cmdData.TubeStiffShape);
            libData.WriteDouble((int)myID.TubeCircStiffDiam, cmdData.TubeCircStiffDiam);
            libData.WriteDouble((int)myID.TubeRectStiffWidth, cmdData.TubeRectStiffWidth);
            libData.WriteDouble((int)myID.TubeRectStiffHeight, cmdData.TubeRectStiffHeight);
            libData.WriteDouble((int)myID.TubeRectStiffRotation, cmdData.TubeRectStiffRotation);

            // The stored offset object is read, its Value replaced and written back, so its other
            // settings stay as stored.
            OffsetCmdProp offsetProp = libData.ReadObject<OffsetCmdProp>((int)myID.CapOffset);
            offsetProp.Value = cmdData.CapPlateOffset;
            libData.WriteObject<OffsetCmdProp>((int)myID.CapOffset, offsetProp);
            // Weld data is copied last, through the weld helper.
            myWeld.FromCM(libData, cmdData.Weld, context);
        }

        /// <summary>
        /// Reads the data from a library item and writes into a command object according to the definition
        /// <see cref="CreateMyDefine"/>
        /// </summary>
        /// <param name="cmdData">command object with the connection data</param>
        /// <param name="libData">library item definition</param>
        /// <param name="context">Editor runtime context.</param>
        public override void ToCM(StiffenerData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // The member id is turned into a beam path and used again below to look up the beam.
            int mem = libData.ReadObject<SelectOpCmdProp>((int)myID.Member).ActualId;
            cmdData.MemberPath = LibCmdTools.GetBeamPath(mem, context);
            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);

            // May be null when no beam has this id; the uncoiled check below then does not apply.
            var beam = context.ConnectionModel.BeamByOperationId(mem);

            basicPlateData.ToCM(cmdData, libData, context);
            // An unset or unknown reference id is passed to GetBeamPathOrNull.
            cmdData.ReferenceMemberPath = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.ReferenceMember).ActualId, context);
            cmdData.ReferenceBoundingBoxSide = libData.ReadEnum<PlateSideCode>((int)myID.ReferenceBoundingBoxSide);
            cmdData.PosOnMember = libData.ReadDouble((int)myID.Position);
            cmdData.Rotation = libData.ReadDouble((int)myID.Rotation);
            cmdData.NumberOfStiffeners = libData.ReadInt((int)myID.Number);
            cmdData.Delta = libData.ReadDouble((int)myID.Delta);
            cmdData.Gap = libData.ReadDouble((int)myID.Gap);
            cmdData.Location = libData.ReadEnum<PositionCode>((int)myID.LocationCode);
            cmdData.StiffenerWidth = libData.ReadDouble((int)myID.StiffenerWidth);
            cmdData.OffsetTop = libData.ReadDouble((int)myID.OffsetTop);
            cmdData.OffsetBottom = libData.ReadDouble((int)myID.OffsetBottom);
            cmdData.ChamferSize = libData.ReadDouble((int)myID.ChamferSize);
            cmdData.ChamferCorners = libData.ReadBool((int)myID.ChamferCorners);
            cmdData.IsCapPlate = libData.ReadBool((int)myID.IsCapPlate);

            cmdData.TubeStiffShape = libData.ReadEnum<PlateShapeCode>((int)myID.TubeStiffShape);
            cmdData.TubeCircStiffDiam = libData.ReadDouble((int)myID.TubeCircStiffDiam);
            cmdData.TubeRectStiffWidth = libData.ReadDouble((int)myID.TubeRectStiffWidth);
            cmdData.TubeRectStiffHeight = libData.ReadDouble((int)myID.TubeRectStiffHeight);
            cmdData.TubeRectStiffRotation = libData.ReadDouble((int)myID.TubeRectStiffRotation);
            cmdData.CapPlateOffset = libData.ReadObject<OffsetCmdProp>((int)myID.CapOffset).Value;
            // A cap plate always gets gap 0 and the Profile shape, whatever values are stored.
            if (cmdData.IsCapPlate)
            {
                cmdData.Gap = 0;
                cmdData.TubeStiffShape = PlateShapeCode.Profile;
            }
            // For an uncoiled beam the reference member and rotation are cleared.
            if (beam?.IsUncoiled == true)
            {
                cmdData.ReferenceMemberPath = null;
                cmdData.Rotation = 0;
            }

            myWeld.ToCM(cmdData.Weld, libData, context);
        }

        #endregion
        /// <summary>
        /// A plate counts as a stiffener when its part type is Stiffener or its integer value is
        /// 32768; CleanUpDefaultValues uses this to find the operation's stiffener plate.
        /// </summary>
        internal static bool IsPlateOfStifenner(IPlate p) =>
             p.PartType == ConnectionPartType.Stiffener || (int)p.PartType == 32768;

    }
}

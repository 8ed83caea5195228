/*
 * Maps a fin plate connection operation between the editor's property sheet, a LibItemData whose
 * values are keyed by integer ids, and the FinPlateData command model. CreateMyDefine declares the
 * properties and their defaults, InitializeOperation picks default members and a bolt layout,
 * CleanUpDefaultValues fills in weld, thickness and material values, and MyValidate hides or shows
 * fields and corrects member selections. FromCM and ToCM copy values in each direction, and
 * VersionUpdate migrates stored data from older global versions. All instances share the static
 * sub-library helpers. Two bolt layouts coexist in the property ids, and PostionRelatedTo selects
 * which one is visible and converted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using GALVENO.StructModel.Libraries.Material;
using ConModeler.Properties;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.StructGeom2DA.Copy2D;
using CI.Common;
using CI.Mathematics;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using CI.CirculationSpace;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using CI.Geometry2D;
using CI.MathGeom3D;
using CI.CirculationSpace.Beams;
using SyneLin.Connections.Builders;
using GALVENO;
using CI.Geometry3D;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("1f8d42a4-4b1f-443f-877f-05c106305bd6")]
    public class FinPlateLibCmd2 : LibCommandItem<FinPlateData>
    {
        /// <summary>
        /// Each member's numeric value is used as a property id through (int) casts. Inserting or
        /// reordering members changes the ids of stored data, so new members belong at the end.
        /// </summary>
        public enum myID
        {
            MainGroup,
            Member1, Member2, RelatedMember, ShapeGroup, ConnectionType, Gap, Overlap, TopSide, BottomSide, PositionCode, CreateNotch, NotchOffset, CutThrough,
            Version,
            Member1Part,
            RemainingPart,
            PostionRelatedTo,
            Height
        }

        /// <summary>
        /// Offset that keeps the ids of the second bolt layout, boltsData3US, apart from those of
        /// boltsData3. For example, the cut-through property is 408 in the centerline layout and
        /// 1408 in the outer layout.
        /// </summary>
        const int ShiftId = 1000;
        /// <summary>
        /// Written to the Version property by VersionUpdate when any migration changed the data.
        /// FromCM writes 1 instead.
        /// </summary>
        const int CurrentVersion = 2;
        /// <summary>
        /// Id of the bolt cut-through property in the unshifted layout. MyValidate hides it
        /// directly, or at ShiftId + BoltsCutThroughId for the outer layout.
        /// </summary>
        const int BoltsCutThroughId = 408;

        /// <summary>
        /// Static helper shared by every instance. It adds, validates and converts the plate
        /// properties.
        /// </summary>
        private static PlateDataSubLib      basicPlateData = new PlateDataSubLib(0.01);
        private static ConnectorsSubLibCmd  boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
        /// <summary>
        /// Bolt layout used when PostionRelatedTo is CenterLine. It is built with id offset 0.
        /// </summary>
        private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.EdgesDist, 0);
        /// <summary>
        /// Bolt layout used when PostionRelatedTo is Outer. It is built with ShiftId, so its
        /// property ids start 1000 higher.
        /// </summary>
        private static ConnectorsSubLibCmd3 boltsData3US = new ConnectorsSubLibCmd3(PolarInputType.EdgesDist, ShiftId);

        private static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

        public FinPlateLibCmd2(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
            // myUnitsProvider is needed by CreateMyDefine through basicPlateData.AddMyDefine. It
            // is created here only if it has not already been set.
            if (myUnitsProvider == null) myUnitsProvider = new UnitsProvider();
        }

        /// <summary>
        /// Declares every property of the operation. Some defaults switch to inch-based values
        /// under steel rounding: bolt spacing is 50.8 mm (2 in) instead of 50 mm, and plate height
        /// is 152.4 mm (6 in) instead of 150 mm.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            var roundingPref = myContextProvider.ActualContext.Rounding;
            bool steelRounding = roundingPref == PreferredRounding.Steel;
            double defaultBoltSpacingUS = steelRounding ? 50.8E-3 : 50E-3;
            double defaultFinPlateHeight = steelRounding ? 6 * 25.4E-3 : 150E-3;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_FinPlate, string.Empty);
            def.AddObject((int)myID.Member1, ConModeler.Properties.Resources.Member, ConModeler.Properties.Resources.Cmd_FinPlateMemberTT, new SelectOpCmdProp());
            def.AddEnum((int)myID.RemainingPart, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPart, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.LeftBase, LibCmdDefines.AddedMemberPartPlusMininusDefine);

            def.AddObject((int)myID.Member1Part, ConModeler.Properties.Resources.Guss_MemberPlates, ConModeler.Properties.Resources.MemberPartCaption, new SelectOpCmdProp());
            def.AddObject((int)myID.RelatedMember, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.Cmd_FinPlateRelatedToMemTT, new SelectOpCmdProp());
            basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);
            def.AddEnum((int)myID.PositionCode, ConModeler.Properties.Resources.LocationCaption, string.Empty, PositionCode.Rear, LibCmdDefines.FrontRearDefine);

            def.AddEnum((int)myID.ConnectionType, ConModeler.Properties.Resources.ConnectionType, ConModeler.Properties.Resources.Cmd_FinPlateConnectionTypeTT, ConnectionType.Bolt, LibCmdDefines.DefConnectionTypeBoltWeld);

            // Most length defaults go through DefaultSizeHelper.GetClosestDefaultSize with the
            // rounding preference. Height instead takes defaultFinPlateHeight as it is.
            def.AddDouble((int)myID.Gap, ConModeler.Properties.Resources.Guss_Gap, ConModeler.Properties.Resources.FinPlate_GapTT, DefaultSizeHelper.GetClosestDefaultSize(10E-3, roundingPref), TypeUnit.Length);
            def.AddEnum((int)myID.PostionRelatedTo, ConModeler.Properties.Resources.PlateSizeInputMethod, ConModeler.Properties.Resources.PlateSizeInputMethodTT2, PositionRelatedTo.CenterLine, LibCmdDefines.PositionCenterLineTopOfSteelDefine);
            def.AddDouble((int)myID.Overlap, ConModeler.Properties.Resources.FinPlate_Overlap, ConModeler.Properties.Resources.FinPlate_OverlapTT, DefaultSizeHelper.GetClosestDefaultSize(90E-3, roundingPref), TypeUnit.Length);

            def.AddDouble((int)myID.TopSide, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetTop, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetTopTT, DefaultSizeHelper.GetClosestDefaultSize(-30E-3, roundingPref), TypeUnit.Length);
            def.AddDouble((int)myID.BottomSide, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetBottom, ConModeler.Properties.Resources.Cmd_BasePlate_OffsetBottomTT, DefaultSizeHelper.GetClosestDefaultSize(-40E-3, roundingPref), TypeUnit.Length);
            def.AddDouble((int)myID.Height, ConModeler.Properties.Resources.Height, ConModeler.Properties.Resources.HeightTT, defaultFinPlateHeight, TypeUnit.Length);

            def.AddBool((int)myID.CreateNotch, ConModeler.Properties.Resources.Notch, ConModeler.Properties.Resources.NotchTT, false);
            def.AddDouble((int)myID.NotchOffset, ConModeler.Properties.Resources.NotchOffset, ConModeler.Properties.Resources.NotchOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(10E-3, roundingPref), TypeUnit.Length);

            // Both bolt layouts are always defined. MyValidate hides the one that does not match
            // PostionRelatedTo, so switching the mode keeps both sets of values.
            boltsData.AddMyDefine(def, Fastener.Anchor, roundingPref);
            boltsData3.AddMyDefine(def, Fastener.Anchor, 40E-3, 0, roundingPref, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal);
            // The outer layout gets the rounding-dependent spacing and the
            // TransverseLongitudinal_US header. The centerline layout uses a fixed 40 mm.
            boltsData3US.AddMyDefine(def, Fastener.Anchor, defaultBoltSpacingUS, 0, roundingPref, ConnectorsSubLibCmd3.HeaderType.TransverseLongitudinal_US, true, UniqueType.TransverseLongitudinal);

            weldData.AddMyDefine(def, WeldTypeCode.Fillet,
                Resources.PlateCaption, WeldTypeCode.DoubleFillet, Resources.MemberCaption,
                Resources.FinToConnectedWeldTT, Resources.FinToMemberWeldTT, false, myContextProvider.ActualContext);

            // Starts at 0 and is never shown, because MyValidate always hides it.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <summary>
        /// Writes the weld types and sizes, plate thickness and material into libData. With cleanup
        /// false the values are fixed defaults: a fillet member weld and a double fillet plate weld
        /// of 4 mm (0.25 in = 6.35 mm under steel rounding), and a 10 mm plate (0.5 in = 12.7 mm).
        /// With cleanup true they come from the operation's cutting plate and welds in the
        /// connection model.
        /// </summary>
        public override void CleanUpDefaultValues(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
            var df = context == null ? null : context.DataWs;
            // Without a data workspace nothing is written, not even the defaults.
            if (df == null) return;
            int    currentOperationId = GetOperationID(libData);
            var    member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            var    relatedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            // Only beams that pass CheckBeamOperationId for this operation are considered when
            // resolving the selected members.
            var    beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            var    realMember1 = beams?.Find(b => b.OperationId == member1.ActualId);
            var    realRelatedMember = beams.FirstOrDefault(b => b.OperationId == relatedMember.ActualId);
            // A member's first plate stands in for the weld reference and material when no cutting
            // plate is found.
            var    member1WebPlate = realMember1?.Plates.Values.FirstOrDefault();
            var    relatedMemberWebPlate = realRelatedMember?.Plates.Values.FirstOrDefault();
            bool steelRounding = pDSettings.PreferredRounding == PreferredRounding.Steel;
            WeldDataCmdProp.WeldTypeCode weldTypeMember = WeldDataCmdProp.WeldTypeCode.Fillet;
            WeldDataCmdProp.WeldTypeCode weldTypePlate = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            double weldSize = steelRounding ? 0.25 * 25.4E-3 : 4E-3;
            double newMemberWeldSize = weldSize;
            double newPlateWeldSize = weldSize;
            double plateThickness = steelRounding ? (0.5 * 25.4E-3) : 10E-3;
            IPlate beamRawPlate = null;
            if (cleanup)
            {
                // The operation's cutting plate. It can be null, and every later use falls back to
                // the member plate or to a default.
                beamRawPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.CuttingPlate);
                var weldsMember = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, beamRawPlate, true).Item1;
                // Plate welds are the operation's welds that touch a plate of the related member.
                // If the related member is not resolved, the set is empty.
                var weldsPlate = weldsMember?.Where(w => realRelatedMember != null && w.ConnectedParts.Intersect(realRelatedMember.Plates.Values).Any());
                var newWeldPlate = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsPlate);
                newPlateWeldSize = newWeldPlate.Item1;
                // The computed size is also written back onto the model welds, not only into the
                // property data.
                weldsPlate?.ForEach(w => w.Size = newPlateWeldSize);
                var weldPlateTmp = weldsPlate?.FirstOrDefault();
                // A weld type is accepted only if its numeric value is defined in
                // WeldDataCmdProp.WeldTypeCode. When no weld matches or the type has no
                // counterpart, the property gets NotSpecified with size 0.
                if (weldPlateTmp != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)weldPlateTmp.WeldType))
                    weldTypePlate = (WeldDataCmdProp.WeldTypeCode)weldPlateTmp.WeldType;
                else
                {
                    newPlateWeldSize = 0;
                    weldTypePlate = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // Member welds are the operation's welds that touch a plate of Member1. The same
                // size and type rules as for the plate weld follow.
                var weldsMemberForRelatedMem = weldsMember?.Where(w => realMember1 != null && w.ConnectedParts.Intersect(realMember1.Plates.Values).Any());
                var newWeldMem = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsMemberForRelatedMem);
                newMemberWeldSize = newWeldMem.Item1;
                weldsMemberForRelatedMem?.ForEach(w => w.Size = newMemberWeldSize);
                var weldMemberTmp = weldsMemberForRelatedMem?.FirstOrDefault();
                if (weldMemberTmp != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)weldMemberTmp.WeldType))
                    weldTypeMember = (WeldDataCmdProp.WeldTypeCode)weldMemberTmp.WeldType;
                else
                {
                    newMemberWeldSize = 0;
                    weldTypeMember = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // A nonzero cutting plate thickness is rounded up to
                // PrecisionRoundingPltThickness, so 11 mm with a 5 mm precision gives 15 mm.
                // Otherwise the default is 15 mm, or 0.75 in = 19.05 mm under steel rounding.
                plateThickness = beamRawPlate != null && beamRawPlate.Thickness != 0 ? CI.Mathematics.Rounding.Mround2(beamRawPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : (steelRounding ? 0.75 * 25.4E-3 : 15E-3);
                // The rounded thickness is stored back on the model plate so that model and
                // properties agree.
                if (beamRawPlate != null) beamRawPlate.Thickness = plateThickness;
            }

            // Both welds use the cutting plate when there is one, else Member1's first plate,
            // together with the related member's first plate.
            libData.WriteWeld(weldTypeMember, newMemberWeldSize, beamRawPlate ?? member1WebPlate, relatedMemberWebPlate, df, EntityId2D.WeldMemberGroup);
            libData.WriteWeld(weldTypePlate, newPlateWeldSize, beamRawPlate ?? member1WebPlate, relatedMemberWebPlate, df, EntityId2D.WeldPlateGroup);
            libData.WritePlateThickness(plateThickness, EntityId2D.PltThickness);
            libData.WriteMaterial(beamRawPlate?.Material ?? member1WebPlate?.Material, relatedMemberWebPlate?.Material, EntityId2D.PltMaterialGroup);
        }

        /// <summary>
        /// Chooses Member1, its plate and the related member from the operation's beams. It then
        /// writes a single-bolt centerline layout and the default height, and finishes with
        /// CleanUpDefaultValues(cleanup: false), so welds, thickness and material get fixed
        /// defaults rather than values read from the model.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            var cmd3 = cmdData as FinPlateData;
            bool steelRounding = pDSettings.PreferredRounding == PreferredRounding.Steel;

            int currentOperationId = GetOperationID(libData);
            List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // Ended (non-continuous) beams are ordered by OperationId. The first non-tube among
            // them is the preferred Member1.
            var orderedbeams = beams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId);
            IConnectedBeam firstended = orderedbeams?.Where(b => !b.IsTube()).FirstOrDefault();
            var orderedContinuous = beams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId);
            IConnectedBeam firstContinuous = orderedContinuous?.FirstOrDefault();

            var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            // Member1 falls back to the first continuous beam. If neither beam exists, the
            // previously stored id stays.
            if (firstended != null)
                member1.ActualId = firstended.OperationId;
            else if (firstContinuous != null)
                member1.ActualId = firstContinuous.OperationId;

            libData.WriteObject<SelectOpCmdProp>((int)myID.Member1, new SelectOpCmdProp { ActualId = member1.ActualId });

            var realMember1 = beams?.Find(b => b.OperationId == member1.ActualId);
            if (realMember1 != null)
            {
                List<IPlate> plates = GetMember1Plates(realMember1);
                // Preference order is the Web plate, then CutWeb, then whatever plate comes first.
                var plate = plates?.FirstOrDefault(p => p.PartType == ConnectionPartType.Web) ?? plates?.FirstOrDefault(p => p.PartType == ConnectionPartType.CutWeb) ?? plates?.FirstOrDefault();
                if (plate != null)
                {
                    // Member1Part stores a 1-based position in the GetMember1Plates list, not the
                    // plate Id. A web plate third in that list gives 3.
                    int actualId = plates.FindIndex(p => p.Id == plate.Id) + 1;
                    libData.WriteObject<SelectOpCmdProp>((int)myID.Member1Part, new SelectOpCmdProp { ActualId = actualId });
                }
            }

            var roftr = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            // The related member is Member1 itself for a single beam, the second continuous beam
            // when all are continuous, and the second ended beam when all are ended. For a mix it
            // is the first continuous beam. For example, with ended beam 1 and continuous beam 2,
            // Member1 is 1 and the related member is 2.
            if (beams.Count == 1)
                roftr.ActualId = member1.ActualId;
            else if (orderedContinuous.Count() == beams.Count)
            {
                var second = orderedContinuous.FirstOrDefault(b => b.OperationId != firstContinuous.OperationId);
                roftr.ActualId = second.OperationId;
            }
            else if (orderedbeams.Count() == beams.Count)
            {
                var second = orderedbeams.FirstOrDefault(b => b.OperationId != firstended.OperationId);
                roftr.ActualId = second.OperationId;
            }
            else
            {
                roftr.ActualId = firstContinuous.OperationId;
            }

            libData.WriteObject<SelectOpCmdProp>((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = roftr.ActualId });

            // One bolt row at 40 mm, or 1.5 in = 38.1 mm under steel rounding, and one column at
            // offset 0, each with count 1.
            List<ValueCount> boltRows = new List<ValueCount>();
            List<ValueCount> boltCols = new List<ValueCount>();
            if (pDSettings.PreferredRounding == PreferredRounding.Steel)
                boltRows.Add(ValueCount.Create(1.5 * 25.4E-3, 1));
            else
                boltRows.Add(ValueCount.Create(40E-3, 1));
            boltCols.Add(ValueCount.Create(0, 1));
            cmd3.Fastening.Rows = NumberGroups.Create(boltRows);
            cmd3.Fastening.Cols = NumberGroups.Create(boltCols);
            // The layout is written through the centerline helper, matching the CenterLine default
            // of PostionRelatedTo.
            boltsData3.FromCM(libData, cmd3.Fastening, context);

            double defaultFinPlateHeight = steelRounding ? (6 * 25.4E-3) : (150E-3);
            libData.WriteDouble((int)myID.Height, defaultFinPlateHeight);

            CleanUpDefaultValues(libData, context, pDSettings, cleanup: false);
        }

        /// <summary>
        /// Sets ret.UnVisibility for fields that do not apply and corrects the member selections.
        /// It returns false only when plate validation reports a message. Any change to a selection
        /// or sub-library value puts data into ret.ResData.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            var postionRelatedTo = data.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo);
            // Hides the inactive bolt layout: Outer hides the centerline ids, any other value
            // hides the shifted ids.
            if (postionRelatedTo == PositionRelatedTo.Outer) boltsData3.HideAll(ret.UnVisibility); else boltsData3US.HideAll(ret.UnVisibility);
            ret.UnVisibility[(int)myID.Version] = true;
            bool change = false;

            int beamId = GetOperationID(data);
            var relatedMember = data.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            var oldRelatedMember = relatedMember.ActualId;
            LibCmdTools.SetFilterForBeam(data, context, beamId, ret, relatedMember, (int)myID.RelatedMember);
            // SetFilterForBeam may replace the related member's id. Comparing with the old id
            // detects that.
            change = oldRelatedMember != relatedMember.ActualId;
            var member = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            var oldActualId = member.ActualId;
            // An unset Member1 (0) or one equal to the related member is replaced by the first
            // beam key in DataWs.Beams that differs from the related member.
            if (member.ActualId == 0 || member.ActualId == relatedMember.ActualId)
            {
                foreach (var beamData in context.DataWs.Beams)
                {
                    if (beamData.Key != relatedMember.ActualId)
                    {
                        member.ActualId = beamData.Key;
                        change = true;
                        break;
                    }
                }
            }

            LibCmdTools.SetFilterForBeam(data, context, beamId, ret, member, (int)myID.Member1);
            change |= oldActualId != member.ActualId;
            // RemainingPart is shown only when bit 30 of the Member1 id is set.
            if ((member.ActualId & (1 << 30)) == 0)
            {
                ret.UnVisibility[(int)myID.RemainingPart] = true;
            }

            if (member.ActualId > 0)
            {
                var memberBeam = context.ConnectionModel.BeamByOperationId(member.ActualId);
                List<IPlate> plates = GetMember1Plates(memberBeam);
                // The default plate index is 0. With more than one plate it is the plate whose
                // outline has the largest discretized area.
                int index = 0;
                if (plates.Count > 1)
                {
                    var maxArea = plates.MaxBy(p => p.Geometry.Outline.GetAreaDiscretized());
                    index = plates.IndexOf(maxArea);
                }

                SetPlateOfBeamFiltering(data, ret, (int)myID.Member1Part, plates, (int)myID.Member1, false, index);
            }

            bool basicChange = false;
            string basicValidateResult = basicPlateData.MyValidate(initialize, data, context, ret, ref basicChange);
            // A plate validation message aborts here, before the remaining visibility rules and
            // before ret.ResData is set.
            if (!string.IsNullOrEmpty(basicValidateResult))
            {
                ret.Message = basicValidateResult;
                return false;
            }

            change |= basicChange;
            if (!data.ReadBool((int)myID.CreateNotch))
            {
                ret.UnVisibility[(int)myID.NotchOffset] = true;
            }

            // Height is hidden by default. Only the welded Outer case below shows it again.
            ret.UnVisibility[(int)myID.Height] = true;
            switch (data.ReadEnum<ConnectionType>((int)myID.ConnectionType))
            {
                case ConnectionType.Bolt:
                    // basicChange keeps collecting changes from the bolt and weld helpers and is
                    // merged into change again after weld validation.
                    boltsData.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.MethodTypeDefault, ref basicChange);
                    // Receives both id offsets, 0 and ShiftId, together with the position mode.
                    data.SwitchBoltProperties(postionRelatedTo, 0, ShiftId);
                    // In Outer mode Overlap and BottomSide are hidden along with the shifted
                    // cut-through id. Centerline mode hides only the unshifted cut-through id.
                    if (postionRelatedTo == PositionRelatedTo.Outer)
                    {
                        ret.UnVisibility[(int)myID.Overlap] = true;
                        ret.UnVisibility[(int)myID.BottomSide] = true;
                        boltsData3US.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.MethodTypeDefault, ref basicChange, false);
                        ret.UnVisibility[ShiftId + BoltsCutThroughId] = true;
                    }
                    else
                    {
                        boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.MethodTypeDefault, ref basicChange, false);
                        ret.UnVisibility[BoltsCutThroughId] = true;
                    }
                    weldData.SetPlateUnvisibility(true, data, ret.UnVisibility);
                    break;
                // A welded fin plate hides all three bolt sub-libraries. In Outer mode it shows
                // Height and hides BottomSide.
                case ConnectionType.Weld:
                    if (postionRelatedTo == PositionRelatedTo.Outer)
                    {
                        ret.UnVisibility[(int)myID.Height] = false;
                        ret.UnVisibility[(int)myID.BottomSide] = true;
                    }

                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    boltsData3US.HideAll(ret.UnVisibility);
                    weldData.SetPlateUnvisibility(false, data, ret.UnVisibility);
                    break;
            }

            weldData.MyValidate(initialize, data, context, ret, ref basicChange);
            change |= basicChange;
            if (change)
            {
                ret.ResData = data;
            }

            return true;
        }

        /// <summary>
        /// Each migration runs when globalVersion is below its threshold (3, 6, 14), so very old
        /// data passes through all of them in order. The Version property is raised to
        /// CurrentVersion only when some step reported a change. The step below 14 always counts as
        /// a change.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldData.VersionUpdate(libData, globalVersion);
            bool someChangedByOperation = false;
            if (globalVersion < 3)
            {
                someChangedByOperation |= boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
            }

            if (globalVersion < 6)
            {
                var member1Part = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part);
                // Member1Part is a 1-based position, so values below 1 are raised to the first
                // plate.
                if (member1Part.ActualId < 1)
                {
                    member1Part.ActualId = 1;
                    libData.WriteObject((int)myID.Member1Part, member1Part);
                    someChangedByOperation = true;
                }
            }

            if (globalVersion < 14)
            {
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, PlateSizeMethodTypes.MethodTypeDefault, Fastener.Anchor);
                someChangedByOperation = true;
            }

            if (someChangedByOperation) libData.WriteInt((int)myID.Version, CurrentVersion);
        }

        /// <summary>
        /// Copies a FinPlateData template into the property data, resolving beam and plate
        /// references against the current connection model. It marks the data as Version 1.
        /// </summary>
        public override void FromCM(LibItemData libData, FinPlateData cmdData, IConnectionEditorContext context)
        {
            libData.WriteInt((int)myID.Version, 1);

            libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.RelatedMember, context) });
            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member1, context) });

            // Stays 1 when the template has no Member1Part or it cannot be parsed.
            int plateId = 1;

            // A parsed plate Id is turned into a 1-based position in the beam's non-notch plates.
            // With plate Id 7 and plates [5, 7, 9] the result is 2. If the beam resolves but the
            // Id is not in its list, FindIndex gives -1 and the value becomes 0. If the beam does
            // not resolve, the raw plate Id is kept.
            if (cmdData.Member1Part != null && ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.Member1Part, out int beamId, out int parsedPlateId))
            {
                plateId = parsedPlateId;
                var beam = context.ConnectionModel.Beams?.Values.FirstOrDefault(b => b.OperationId == beamId);
                if (beam != null)
                {
                    var memberPlates = GetMember1Plates(beam);
                    plateId = memberPlates.FindIndex(p => p.Id == plateId) + 1;
                }
            }

            libData.WriteObject((int)myID.Member1Part, new SelectOpCmdProp { ActualId = plateId });
            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);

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

            // The centerline layout always receives the fastening, and the mode-specific call
            // below writes it once more to the active layout.
            boltsData3.FromCM(libData, cmdData.Fastening, context);
            if (cmdData.PositionRelatedTo == PositionRelatedTo.Outer)
                boltsData3US.FromCM(libData, cmdData.Fastening, context);
            else
                boltsData3.FromCM(libData, cmdData.Fastening, context);

            // Weld properties are filled only for welded plates that carry a member weld.
            // Otherwise the weld properties keep their current values.
            if (cmdData.IsWeld && cmdData.MemberWeld != null) weldData.FromCM(libData, cmdData.PlateWeld, cmdData.MemberWeld, context);
            libData.WriteEnum((int)myID.PostionRelatedTo, cmdData.PositionRelatedTo);
            libData.WriteDouble((int)myID.Height, cmdData.Height);
        }

        /// <summary>
        /// Reverses FromCM, turning property data into FinPlateData. Beam ids become beam paths,
        /// and the 1-based Member1Part becomes a plate path.
        /// </summary>
        public override void ToCM(FinPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember).ActualId, context);

            var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(member1.ActualId, context);
            if (member1.ActualId > 0)
            {
                var memberBeam = context.ConnectionModel.BeamByOperationId(member1.ActualId);
                List<IPlate> plates = GetMember1Plates(memberBeam);
                // Member1Part is converted back from 1-based to 0-based. An out-of-range value
                // leaves cmdData.Member1Part as it was.
                var index = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part).ActualId - 1;
                if (index >= 0 && index < plates.Count)
                {
                    var plate = plates[index];
                    cmdData.Member1Part = LibCmdTools.GetPlateOfBeamPath(member1.ActualId, plate.Id, context);
                }
            }

            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);

            basicPlateData.ToCM(cmdData, libData, context);
            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            cmdData.Gap = libData.ReadDouble((int)myID.Gap);
            cmdData.Overlap = libData.ReadDouble((int)myID.Overlap);
            cmdData.OffsetTop = libData.ReadDouble((int)myID.TopSide);
            cmdData.OffsetBottom = libData.ReadDouble((int)myID.BottomSide);
            cmdData.PositionCode = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
            cmdData.CreateNotch = libData.ReadBool((int)myID.CreateNotch);
            cmdData.NotchOffset = libData.ReadDouble((int)myID.NotchOffset);

            boltsData.ToCM(cmdData.Anchoring, libData, context, PlateSizeMethodTypes.MethodTypeDefault);

            var pos = libData.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo);
            cmdData.PositionRelatedTo = pos;
            // Only CenterLine and Outer have a bolt layout. Any other value throws
            // NotSupportedException.
            switch (pos)
            {
                case PositionRelatedTo.CenterLine:
                    boltsData3.ToCM(cmdData.Fastening, libData, context);
                    break;
                case PositionRelatedTo.Outer:
                    boltsData3US.ToCM(cmdData.Fastening, libData, context);
                    break;
                default:
                    throw new NotSupportedException();
            }

            cmdData.Height = libData.ReadDouble((int)myID.Height);

            // Weld data goes back to the command model only when the plate is welded.
            if (cmdData.IsWeld)
                weldData.ToCM(cmdData.PlateWeld, cmdData.MemberWeld, libData, context);
        }

        /// <summary>
        /// Returns the beam's plates in the order of beam.Plates, without Notch parts, or an empty
        /// list for a null beam. Member1Part positions in InitializeOperation, MyValidate, FromCM
        /// and ToCM all index into this list, so its order and filter must stay the same for each
        /// of them.
        /// </summary>
        static List<IPlate> GetMember1Plates(IConnectedBeam beam)
        {
            if (beam == null)
                return new List<IPlate>(0);

            return beam.Plates.Values.Where(p => p.PartType != SyneLin.Connections.Model.ConnectionPartType.Notch).ToList();
        }

        /// <summary>
        /// Returns a single entry, taken from the bolt layout that matches PostionRelatedTo: Outer
        /// uses the shifted layout, any other value the centerline one.
        /// </summary>
        public override List<DataRec> AnchoringEditorData(LibItemData libData)
        {
            List<DataRec> ret = new List<DataRec>();
            if (libData.ReadEnum<PositionRelatedTo>((int)myID.PostionRelatedTo) == PositionRelatedTo.Outer)
                ret.Add(boltsData3US.AnchoringEditorData(libData));
            else
                ret.Add(boltsData3.AnchoringEditorData(libData));
            return ret;
        }
    }
}

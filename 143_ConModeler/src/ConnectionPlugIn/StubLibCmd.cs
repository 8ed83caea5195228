/*
 * Defines, fills, checks and converts the settings of a member stub library item. Each setting is
 * stored in a LibItemData under an integer id, and the plate-to-plate part is handed to an inner
 * Plate2PlateLibCmd that writes into the same LibItemData. InitializeOperation picks the member,
 * writes defaults and then calls CleanUpDefaultValues without cleanup, which derives welds,
 * thickness and material from the chosen beam. MyValidate hides fields by profile type and the
 * explode flag. FromCM and ToCM copy values between the stored data and BeamSegmentStubData, and
 * VersionUpdate upgrades older stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using CI.SteelSetup.BasicUI.Model;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibService;
using ConModeler.ConnectionPlugIn.ViewModels.LibraryViewModels.BeamCmds;
using ConModeler.ConnectionPlugIn.ViewModels.LibraryViewModels.BeamCmds.Stub;
using CI.Math;
using System.Runtime.InteropServices;
using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e")]
    public class StubLibCmd : LibCommandItem<BeamSegmentStubData>
    {
        /// <summary>
        /// Inner command for the plate-to-plate settings. Definition, validation, version update
        /// and conversion are forwarded to it on the same LibItemData, so the ids in myID must stay
        /// distinct from the ids it uses.
        /// </summary>
        private Plate2PlateLibCmd plt2PlateLibCmd;

        public StubLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
            this.plt2PlateLibCmd = new Plate2PlateLibCmd(contextProvider);
        }

        /// <summary>
        /// Member1Name is set before delegating, so the inner definitions pick up the member
        /// caption. The stub group and its fields are then added after the plate-to-plate fields.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            plt2PlateLibCmd.Member1Name = Resources.Member;
            plt2PlateLibCmd.CreateMyDefine(def);
            def.AddGroupe((int)myID.StubMainGroup, SyneLin.Connections.Properties.Resources.CmdName_Stub);
            def.AddEnum((int)myID.StubProfileType, Resources.TypeCaption, Resources.TypeCaption, StubProfileType.Plate, LibCmdDefines.StubProfileTypeDefine);
            // 310 is the same id as myID.Css, which MyValidate and FromCM/ToCM use for this field.
            def.AddObject(310, Resources.Cmd_Beam_Css, Resources.Cmd_Beam_CssTT, new CssOpCmdProp(), true, TypeUnit.Number);
            def.AddDouble((int)myID.EccY, Resources.Cmd_Beam_Offset_ey, Resources.Cmd_Beam_Offset_ey_TT, 0, TypeUnit.Number);
            def.AddDouble((int)myID.EccZ, Resources.Cmd_Beam_Offset_ez, Resources.Cmd_Beam_Offset_ez_TT, 0, TypeUnit.Number);
            def.AddBool((int)myID.ExplodeToPlates, Resources.Cmd_Stub_Explode, Resources.Cmd_Stub_ExplodeTT, false);
            // The default thickness object is built from "0", so the plate thickness has to be set
            // by initialization, by FromCM or by the user.
            def.AddObject((int)myID.StubPltThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Thickness);
            def.AddBool((int)myID.StubSymmetry, Resources.IsSymmetricalCaption, Resources.IsSymmetricalCaptionTT, true);
            def.AddDouble((int)myID.InclinationBottom, Resources.Cmd_Stub_IncliBot, Resources.Cmd_Stub_IncliBotTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationRight, Resources.Cmd_Stub_IncliRight, Resources.Cmd_Stub_IncliRightTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationTop, Resources.Cmd_Stub_IncliTop, Resources.Cmd_Stub_IncliTopTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationLeft, Resources.Cmd_Stub_IncliLeft, Resources.Cmd_Stub_IncliLeftTT, 0, TypeUnit.Angle);
            def.AddInt((int)myID.Version, "Version");
        }

        /// <summary>
        /// Returns without writing anything when the context or its DataWs is missing. It also
        /// writes nothing when the selected member has no plates.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract data = context?.DataWs;
            if (data == null) return;

            bool isEuropeUnits = pDSettings.PreferredRounding == PreferredRounding.Europe;

            var currentOperationId = GetOperationID(libData);
            // Only beams that belong to this operation are searched for the member stored under id
            // 1.
            var connectedBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            SelectOpCmdProp member1 = libData.ReadObject<SelectOpCmdProp>(1);
            // The member id read from id 1 is the one InitializeOperation writes. If no beam
            // matches, supBeam is null and the plate check below skips all writes.
            IConnectedBeam supBeam = connectedBeams.Find(b => b.OperationId == member1.ActualId);
            IPlate plate = supBeam?.Plates.Values.FirstOrDefault();
            if (plate != null)
            {
                double sizeDef = isEuropeUnits ? 0.00635 : 0.004;
                // Web and flange sizes start equal and only diverge when the cleanup branch
                // computes new sizes.
                double sizeDefWeb = sizeDef;
                double sizeDefFlange = sizeDef;
                double defaultThickness = isEuropeUnits ? 0.01905 : 0.015;
                // Hollow sections default to a continuous web weld and an unspecified flange weld.
                // Other sections default to a fillet web weld and a continuous flange weld.
                WeldDataCmdProp.WeldTypeCode weldTypeCodeWeb = supBeam.IsHollowSection() ? WeldDataCmdProp.WeldTypeCode.Continuous : WeldDataCmdProp.WeldTypeCode.Fillet;
                WeldDataCmdProp.WeldTypeCode weldTypeCodeFlange = supBeam.IsHollowSection() ? WeldDataCmdProp.WeldTypeCode.NotSpecified : WeldDataCmdProp.WeldTypeCode.Continuous;

                IPlate supPlate = null;
                // When cleanup is false, as when called from InitializeOperation, the defaults
                // stay. supPlate also stays null, so the supporting beam's first plate is used for
                // the writes below.
                if (cleanup)
                {
                    // The stub plate is this operation's plate whose part type is MemberStub. It
                    // may be null.
                    supPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.MemberStub);
                    var weldsWeb = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, supPlate, true).Item1;
                    // Welds touching a flange plate form the flange group, and every other weld of
                    // the operation counts as a fillet (web) weld.
                    var weldsFlange = weldsWeb?.Where(w => w.ConnectedParts.Any(p => p is IPlate pl && pl.IsFlange()));
                    var weldsFillet = weldsWeb.Except(weldsFlange);
                    // Both new sizes are computed from the two groups together before either group
                    // is resized.
                    var newSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsFillet, weldsFlange);
                    sizeDefWeb = newSize.webWeldSize;
                    sizeDefFlange = newSize.flangeWeldSize;

                    if (weldsFillet.Any())
                    {
                        // The new size is assigned to the model welds themselves.
                        weldsFillet.ForEach(w => w.Size = sizeDefWeb);
                        if (supBeam.IsHollowSection())
                        {
                            // For hollow sections the type comes from a clone positioned against
                            // the supporting beam. Only the size of the model weld is changed.
                            var weld = weldsFillet.First().Clone();
                            weld.SetWeldPosition(supBeam);
                            weldTypeCodeWeb = (WeldDataCmdProp.WeldTypeCode)weld.WeldType;
                        }
                        else
                        {
                            weldTypeCodeWeb = (WeldDataCmdProp.WeldTypeCode)weldsFillet.First().WeldType;
                        }
                    }
                    else
                    {
                        // With no web welds, a zero size and an unspecified type are written, so
                        // the item stores no web weld.
                        sizeDefWeb = 0;
                        weldTypeCodeWeb = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                    if (weldsFlange.Any())
                    {
                        weldsFlange.ForEach(w => w.Size = sizeDefFlange);
                        if (supBeam.IsHollowSection())
                        {
                            var weld = weldsFlange.First().Clone();
                            weld.SetWeldPosition(supBeam);
                            weldTypeCodeFlange = (WeldDataCmdProp.WeldTypeCode)weld.WeldType;
                        }
                        else
                        {
                            weldTypeCodeFlange = (WeldDataCmdProp.WeldTypeCode)weldsFlange.First().WeldType;
                        }
                    }
                    else
                    {
                        sizeDefFlange = 0;
                        weldTypeCodeFlange = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // A nonzero stub plate thickness is rounded up to the plate thickness
                    // precision in the settings. Without a stub plate, or with zero thickness, the
                    // fallback is 0.0127 for Europe rounding and 0.012 otherwise. The result is
                    // also written back to the stub plate.
                    defaultThickness = supPlate?.Thickness != null && supPlate?.Thickness != 0
                        ? Rounding.Mround2(supPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                        : (isEuropeUnits ? 0.0127 : 0.012);
                    if (supPlate != null) supPlate.Thickness = defaultThickness;
                }

                // Web weld goes to id 105 and flange weld to id 6, thickness to 151 and material
                // to 150. The stub plate is preferred and the beam's first plate is the fallback.
                libData.WriteWeld(weldTypeCodeWeb, sizeDefWeb, supPlate ?? plate, data, 105);
                libData.WriteWeld(weldTypeCodeFlange, sizeDefFlange, supPlate ?? plate, data, 6);
                libData.WritePlateThickness(defaultThickness, 151);
                libData.WriteMaterial(supPlate?.Material ?? plate.Material, 150);
            }
        }

        /// <summary>
        /// Prefers the first ended beam of the operation and falls back to the first continuous
        /// beam. A tube member switches the plate size method stored under id 255.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            bool isEuropeUnits = pDSettings.PreferredRounding == PreferredRounding.Europe;

            var currentOperationId = GetOperationID(libData);
            IConnectedBeam beam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
            IConnectedBeam beamBestSelection = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, true) ?? beam;
            bool HSS = false;
            if (beamBestSelection != null)
            {
                // This id 1 value is what CleanUpDefaultValues reads back to find the supporting
                // beam, so it has to be written before that call.
                libData.WriteObject(1, new SelectOpCmdProp() { ActualId = beamBestSelection.OperationId });
                HSS = beamBestSelection.IsTube();
            }
            libData.WriteDouble(4, isEuropeUnits ? 0.254 : 0.25);
            libData.WriteDouble(258, 0);
            libData.WriteDouble(251, 0);
            libData.WriteDouble(252, 0);
            libData.WriteDouble(253, 0);
            libData.WriteDouble(254, 0);
            libData.WriteDouble(257, isEuropeUnits ? 0.254 : 0.25);
            // A shop manufacturing preference stores a bolted connection type, and any other
            // preference stores welded.
            libData.WriteEnum(256, pDSettings.ManufacturingPreference == ManufacturingPreference.Shop
                ? ConnectionType.Bolted : ConnectionType.Welded);
            libData.WriteEnum(255, HSS ? PlateSizeMethodTypes.ConnectedPlateMethod3 : PlateSizeMethodTypes.Top);
            // One offset object is stored under each of the offset ids listed below.
            var offset = NumberGroups.Create(isEuropeUnits ? -0.0381 : -0.04);
            libData.WriteObject(404, offset);
            libData.WriteObject(425, offset);
            libData.WriteObject(409, offset);
            libData.WriteObject(426, offset);
            libData.WriteObject(426, offset);
            // Runs last, without cleanup, so the weld, thickness and material ids are filled from
            // the member chosen above.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// The version field and id 2 are always hidden. Css and both eccentricities are shown only
        /// for PlateCSS. For example, Plate with explode off hides Css, EccY, EccZ, symmetry, the
        /// four inclinations and the thickness, and leaves only the explode flag visible.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            ret.UnVisibility.Add((int)myID.Version, true);
            ret.UnVisibility.Add(2, true);
            StubProfileType profilType = data.ReadEnum<StubProfileType>((int)myID.StubProfileType);
            if (profilType != StubProfileType.PlateCSS)
            {
                ret.UnVisibility.Add((int)myID.Css, true);
                ret.UnVisibility.Add((int)myID.EccY, true);
                ret.UnVisibility.Add((int)myID.EccZ, true);
            }
            // A plain CSS stub has no plates, so every plate field and the explode flag are
            // hidden.
            if (profilType == StubProfileType.CSS)
            {
                ret.UnVisibility.Add((int)myID.StubSymmetry, true);
                ret.UnVisibility.Add((int)myID.InclinationTop, true);
                ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                ret.UnVisibility.Add((int)myID.InclinationBottom, true);
                ret.UnVisibility.Add((int)myID.InclinationRight, true);
                ret.UnVisibility.Add((int)myID.StubPltThickness, true);
                ret.UnVisibility.Add((int)myID.ExplodeToPlates, true);
            }
            else if (!data.ReadBool((int)myID.ExplodeToPlates))
            {
                ret.UnVisibility.Add((int)myID.StubSymmetry, true);
                ret.UnVisibility.Add((int)myID.InclinationTop, true);
                ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                ret.UnVisibility.Add((int)myID.InclinationBottom, true);
                ret.UnVisibility.Add((int)myID.InclinationRight, true);
                ret.UnVisibility.Add((int)myID.StubPltThickness, true);
            }
            else
            {
                // With symmetry on, top and left are hidden because ToCM copies them from bottom
                // and right.
                if (data.ReadBool((int)myID.StubSymmetry))
                {
                    ret.UnVisibility.Add((int)myID.InclinationTop, true);
                    ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                }
                // The thickness is checked only when the stub is exploded to plates. A non-empty
                // message fails validation and skips the inner plate-to-plate validation.
                var pltThicknessMsg = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness, myUnitsProvider);
                if (!string.IsNullOrEmpty(pltThicknessMsg))
                {
                    ret.Message = pltThicknessMsg;
                    return false;
                }
            }
            return plt2PlateLibCmd.MyValidate(initialize, data, context, ret);
        }

        /// <summary>
        /// The inner command is upgraded first. Each branch runs when globalVersion is below its
        /// limit, so version 5 runs only the fastener conversion and version 2 runs both branches.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            bool somethingChanged = false;
            plt2PlateLibCmd.VersionUpdate(libData, globalVersion);
            if (globalVersion < 3)
            {
                // Data saved before version 3 gets its plate editor data under id 152 retagged as
                // a member stub part.
                PlateEditorData data = libData.ReadObject<PlateEditorData>(152);

                if (data != null)
                {
                    data.PartType = PartType.MemberStub;
                    libData.WriteObject(152, data);
                    libData.WriteInt((int)myID.Version, 1);
                }
                somethingChanged = true;
            }
            if (globalVersion < 14)
            {
                // Connectors are converted to bolt fasteners using the plate size method stored
                // under id 255.
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(255), Fastener.Bolt);
                somethingChanged = true;
            }
            if (somethingChanged)
            {
                // The version field is set to 1 whenever either branch ran.
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        /// <summary>
        /// Copies a stub definition into stored settings.
        /// </summary>
        public override void FromCM(LibItemData libData, BeamSegmentStubData cmdData, IConnectionEditorContext context)
        {
            libData.WriteBool((int)myID.ExplodeToPlates, cmdData.ExplodeToPlates);
            libData.WriteEnum((int)myID.StubProfileType, cmdData.ProfileType);
            libData.WriteObject((int)myID.Css, LibCmdTools.ParseCssId(cmdData.CrossSectionType, context?.DataWs));
            libData.WriteDouble((int)myID.EccY, cmdData.EccentricityBeginY);
            libData.WriteDouble((int)myID.EccZ, cmdData.EccentricityBeginZ);

            // The thickness is multiplied by 1000 and formatted with two decimals, so 0.012
            // becomes "12.00". ToCM reads the value back through PlateMprlData.Thickness.
            libData.WriteObject((int)myID.StubPltThickness, SimpleCssFactory.Plate_T((cmdData.StubPltThickness * 1000).ToString("F2")));
            // Symmetry is stored as off, so ToCM keeps all four imported inclinations as given
            // instead of mirroring bottom and right.
            libData.WriteBool((int)myID.StubSymmetry, false);

            libData.WriteDouble((int)myID.InclinationTop, cmdData.InclinationTop);
            libData.WriteDouble((int)myID.InclinationLeft, cmdData.InclinationLeft);
            libData.WriteDouble((int)myID.InclinationBottom, cmdData.InclinationBottom);
            libData.WriteDouble((int)myID.InclinationRight, cmdData.InclinationRight);
            plt2PlateLibCmd.FromCM(libData, cmdData.Plate2Plate, context);
        }

        public override void ToCM(BeamSegmentStubData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.ProfileType = libData.ReadEnum<StubProfileType>((int)myID.StubProfileType);
            cmdData.ExplodeToPlates = libData.ReadBool((int)myID.ExplodeToPlates);

            // A stored id of 0 means no section was chosen. The first cross section of the
            // connection is then used, which fails if the connection has none.
            int cssNumber = libData.ReadObject<CssOpCmdProp>((int)myID.Css).CssId;
            if (cssNumber == 0)
            {
                cssNumber = context.DataWs.CrossSections.First().Key;
            }
            // The section is referenced as "#" followed by its id, so id 3 becomes "#3".
            cmdData.CrossSectionType = $"#{cssNumber}";
            cmdData.EccentricityBeginY = libData.ReadDouble((int)myID.EccY);
            cmdData.EccentricityBeginZ = libData.ReadDouble((int)myID.EccZ);

            cmdData.StubPltThickness = libData.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness;
            cmdData.InclinationBottom = libData.ReadDouble((int)myID.InclinationBottom);
            cmdData.InclinationRight = libData.ReadDouble((int)myID.InclinationRight);
            if (!libData.ReadBool((int)myID.StubSymmetry))
            {
                cmdData.InclinationTop = libData.ReadDouble((int)myID.InclinationTop);
                cmdData.InclinationLeft = libData.ReadDouble((int)myID.InclinationLeft);
            }
            else
            {
                // Symmetric stubs mirror the values: top takes bottom and left takes right. An
                // inclination of 5 at the bottom therefore also gives 5 at the top.
                cmdData.InclinationTop = cmdData.InclinationBottom;
                cmdData.InclinationLeft = cmdData.InclinationRight;
            }

            plt2PlateLibCmd.ToCM(cmdData.Plate2Plate, libData, context);
            // After the inner conversion, both members of the plate-to-plate data point to the
            // same selected member.
            cmdData.Plate2Plate.Member2 = cmdData.Plate2Plate.Member1;
        }

        /// <summary>
        /// Returns one anchoring record, built from the bolt data that the inner plate-to-plate
        /// command resolves from the same LibItemData.
        /// </summary>
        public override List<DataRec> AnchoringEditorData(LibItemData libData)
        {
            List<DataRec> dataRec = new List<DataRec>();
            ConnectorsSubLibCmd3 boltData = plt2PlateLibCmd.GetActualBoltsData3(libData);
            dataRec.Add(boltData.AnchoringEditorData(libData));
            return dataRec;
        }

        /// <summary>
        /// Ids of the stub settings in LibItemData, from 300 to 312. Changing a value would detach
        /// settings that are already stored under the old id.
        /// </summary>
        public enum myID
        {
            StubMainGroup = 300,
            ExplodeToPlates = 301,
            InclinationTop = 302,
            InclinationBottom = 303,
            InclinationLeft = 304,
            InclinationRight = 305,
            StubSymmetry = 306,
            Version = 307,
            StubPltThickness = 308,
            StubProfileType = 309,
            Css = 310,
            EccY = 311,
            EccZ = 312,
        }
    }
}

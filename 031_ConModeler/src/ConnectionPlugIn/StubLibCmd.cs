/*
 * Connects a beam-segment stub command to task-panel data. CreateMyDefine declares the controls,
 * MyValidate hides them according to the stub profile type and the explode flag, and FromCM and
 * ToCM copy values between BeamSegmentStubData and LibItemData. InitializeOperation seeds defaults
 * and then calls CleanUpDefaultValues with cleanup off; that method writes weld types and sizes,
 * flange thickness and material. A wrapped Plate2PlateLibCmd shares the same LibItemData, and
 * every define, validate, version-update and sync step hands the plate-to-plate part to it, so
 * both sets of items live side by side under their numeric ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using GALVENO.StructModel.Libraries.Material;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.Geom;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.Util;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    [System.Runtime.InteropServices.Guid("eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e")]
    public class StubLibCmd : LibCommandItem<BeamSegmentStubData>
    {
        /// <summary>
        /// Handles the plate-to-plate part of the stub, created once per instance with the same
        /// context provider. Each override passes the shared LibItemData, or cmdData.Plate2Plate,
        /// to it.
        /// </summary>
        Plate2PlateLibCmd plt2PlateLibCmd;

        /// <summary>
        /// Initializes a new instance of the <see cref="StubLibCmd"/> class.
        /// </summary>
        /// <param name="contextProvider">The context provider.</param>
        public StubLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
            // Created in the constructor so it is never null by the time CreateMyDefine,
            // MyValidate, VersionUpdate, FromCM or ToCM call into it.
            plt2PlateLibCmd = new Plate2PlateLibCmd(contextProvider);
        }

        /// <summary>
        /// Ids of the stub's own task-panel items, all in the 300 range. Other items in the same
        /// LibItemData are written by bare numbers (1, 2, 4, 152, 251–258, 404, 409, 425, 426), so
        /// new values here must not reuse any of them.
        /// </summary>
        internal enum myID
        {
            StubMainGroup = 300,
            ExplodeToPlates = 301,
            InclinationTop = 302,
            InclinationBottom = 303,
            InclinationLeft = 304,
            InclinationRight = 305,
            StubSymmetry = 306,
            Version = 307,
            StubPltThickness=308,
            StubProfileType=309,
            Css = 310,
            EccY = 311,
            EccZ = 312
        }


        /// <summary>
        ///  definice ovladacich prvku v task panelu
        ///  <para>User interaction elements definition for Task Panel</para>
        /// </summary>
        /// <param name="def">collection of user interaction elements</param>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // Set before the wrapped define runs so that its member item is created with this
            // caption.
            plt2PlateLibCmd.Member1Name = Resources.Member;

            // The plate-to-plate items are defined first; the stub group and its items are added
            // after them.
            plt2PlateLibCmd.CreateMyDefine(def);

            def.AddGroupe((int)myID.StubMainGroup, SyneLin.Connections.Properties.Resources.CmdName_Stub, string.Empty);
            def.AddEnum<StubProfileType>((int)myID.StubProfileType, Resources.TypeCaption, Resources.TypeCaption,
                defaultValue: StubProfileType.Generic, values: LibCmdDefines.StubProfileTypeDefine);
            def.AddObject((int)myID.Css, Resources.Cmd_Beam_Css, Resources.Cmd_Beam_CssTT,
                           new CssOpCmdProp(), isOp: true);
            def.AddDouble((int)myID.EccY, Resources.Cmd_Beam_Offset_ey,
                           Resources.Cmd_Beam_Offset_ey_TT, 0.0, unit: TypeUnit.Length);
            def.AddDouble((int)myID.EccZ, Resources.Cmd_Beam_Offset_ez,
                        Resources.Cmd_Beam_Offset_ez_TT, 0.0, unit: TypeUnit.Length);
            def.AddBool((int)myID.ExplodeToPlates, Properties.Resources.Cmd_Stub_Explode, Properties.Resources.Cmd_Stub_ExplodeTT, false);

            // Thickness is kept as a plate cross-section object whose initial thickness text is
            // "0". MyValidate checks it only when the stub is exploded into plates.
            def.AddObject((int)myID.StubPltThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true);

            def.AddBool((int)myID.StubSymmetry, Resources.IsSymmetricalCaption, Resources.IsSymmetricalCaptionTT, true);
            def.AddDouble((int)myID.InclinationBottom, Properties.Resources.Cmd_Stub_IncliBot, Properties.Resources.Cmd_Stub_IncliBotTT, 0.0, unit: TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationRight, Properties.Resources.Cmd_Stub_IncliRight, Properties.Resources.Cmd_Stub_IncliRightTT, 0.0, unit: TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationTop, Properties.Resources.Cmd_Stub_IncliTop, Properties.Resources.Cmd_Stub_IncliTopTT, 0.0, unit: TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationLeft, Properties.Resources.Cmd_Stub_IncliLeft, Properties.Resources.Cmd_Stub_IncliLeftTT, 0.0, unit: TypeUnit.Angle);
            // Stored but never shown, because MyValidate always hides it; VersionUpdate sets it to
            // 1 after a migration.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <summary>
        /// Cleanup of the current entities of the operation (layout and sizes) when AlwaysCleanup is enabled 
        /// </summary>
        /// <param name="libData">Data of the command.</param>
        /// <param name="context">Current context.</param>
        /// <param name="pDSettings">PreDesign  settings (<see cref="IPDSettings"/>).</param>        
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // Without the web-service connection data the weld writes below have nothing to
            // resolve against, so the method returns without changing libData.
            ConnectionDataContract wsCntData = context?.DataWs;
            if (wsCntData == null)
                return;

            bool imperial = pDSettings.PreferredRounding == PreferredRounding.Imperial;

            int currentOperationId = GetOperationID(libData);
            // Only beams that CheckBeamOperationId matches to the current operation are searched
            // when resolving member 1.
            List<IConnectedBeam> operationBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            SelectOpCmdProp member1 = libData.ReadObject<SelectOpCmdProp>(ReadSegment_member1);
            IConnectedBeam mbr1 = operationBeams.Find(b => b.OperationId == member1.ActualId);
            // The member's first plate is the fallback target for the weld, thickness and material
            // writes. If the member or its plates are missing, nothing at all is written.
            IPlate flange = mbr1?.Plates.Values.FirstOrDefault();
            if (flange != null)
            {
                // Default values
                double flangeWeldSize;
                // Defaults used when cleanup is false, as in the call from InitializeOperation.
                // The weld sizes, the weld types and a flange thickness each differ for imperial
                // and metric rounding.
                double webWeldSize = flangeWeldSize = imperial ? 6.35e-3 : 4.0e-3;
                double flangeThickness = imperial ? 19.05e-3 : 15.0e-3;
                // Hollow sections get all-around fillets on the web side and equal-leg welds on
                // the flange side; other sections get end-plate fillets on the web and all-around
                // fillets on the flange.
                WeldDataCmdProp.WeldTypeCode webWeldType = mbr1.IsHollowSection() ? WeldDataCmdProp.WeldTypeCode.FilletAllAround : WeldDataCmdProp.WeldTypeCode.EndPlateFillet;
                WeldDataCmdProp.WeldTypeCode flangeWeldType = mbr1.IsHollowSection() ? WeldDataCmdProp.WeldTypeCode.EqualLegs : WeldDataCmdProp.WeldTypeCode.FilletAllAround;

                IPlate pltF = null;
                if (cleanup)
                {
                    // get welds between operation beam's plates (flange, web)
                    pltF = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Flange);
                    var opWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, pltF, true).welds;
                    // A weld counts as a flange weld when any part it connects is a plate for
                    // which IsFlange is true. Every other weld of the operation is treated as a
                    // web weld.
                    var flangeWelds = opWelds?.Where(w => w.ConnectedParts.Any(p => p is IPlate plt && plt.IsFlange()));
                    var webWelds = opWelds.Except(flangeWelds);

                    (double webSize, double flangeSize) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webWelds, flangeWelds);
                    webWeldSize = webSize;
                    flangeWeldSize = flangeSize;

                    if (webWelds.Any())
                    {
                        webWelds.ForEach(w => w.Size = webWeldSize);
                        if (mbr1.IsHollowSection())
                        {
                            // For hollow sections the type comes from a clone placed by
                            // SetWeldPosition, so the first real weld's position is not changed by
                            // this check. Only the first weld of the group decides the type.
                            var check = webWelds.First().Clone();
                            WeldTools.SetWeldPosition(check, mbr1);
                            webWeldType = check.WeldType;
                        }
                        else
                            webWeldType = webWelds.First().WeldType;
                    }
                    else
                    {
                        // With no web welds, size 0 and NotSpecified are written, so the panel
                        // shows no weld rather than the defaults.
                        webWeldSize = 0.0;
                        webWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    if (flangeWelds.Any())
                    {
                        flangeWelds.ForEach(w => w.Size = flangeWeldSize);
                        if (mbr1.IsHollowSection())
                        {
                            var check = flangeWelds.First().Clone();
                            WeldTools.SetWeldPosition(check, mbr1);
                            flangeWeldType = check.WeldType;
                        }
                        else
                            flangeWeldType = flangeWelds.First().WeldType;
                    }
                    else
                    {
                        flangeWeldSize = 0.0;
                        flangeWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // rounding Flange thickness
                    flangeThickness = pltF?.Thickness != 0.0 
                        && pltF != null 
                        ? Rounding.Mround2(pltF.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") 
                        : imperial ? 12.7e-3 : 12e-3;
                    
                    // The rounded thickness is also written back to the model plate, so the plate
                    // and the task panel hold the same value.
                    if (pltF != null)
                        pltF.Thickness = flangeThickness;
                }
                // cleanup defaults
                LibItemDataExtensions.WriteWeld(libData, webWeldType, webWeldSize, pltF ?? flange, wsCntData, ReadSegment_WebWeld);
                LibItemDataExtensions.WriteWeld(libData, flangeWeldType, flangeWeldSize, pltF ?? flange, wsCntData, ReadSegment_FlangeWeld);
                LibItemDataExtensions.WritePlateThickness(libData, flangeThickness, ReadPlate_Thickness);
                // The material comes from the flange plate when it was found, otherwise from the
                // member's first plate.
                LibItemDataExtensions.WriteMaterial(libData, pltF?.Material ?? flange.Material, StubMaterial);
            }
        }

        /// <summary>
        /// Initialize the operation with define required by application.
        /// </summary>
        /// <param name="libData">Data of the command.</param>
        /// <param name="cmdData">Data of the command.</param>
        /// <param name="context">Current context.</param>
        /// <param name="pDSettings">PreDesign  settings (<see cref="IPDSettings"/>).</param>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            bool imperial = pDSettings.PreferredRounding == PreferredRounding.Imperial;

            int opId = GetOperationID(libData);
            // read from Scene when beams are selected
            IConnectedBeam acceptedBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, opId);
            IConnectedBeam checkSelectedBeams = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, opId, true);
            IConnectedBeam continuousBeam = checkSelectedBeams ?? acceptedBeam;
            bool isTube = false;
            if (continuousBeam != null)
            {
                // The chosen beam becomes the member selection at id 1. ToCM later copies that
                // member into Member2 of the plate-to-plate data.
                libData.WriteObject(1, new SelectOpCmdProp { ActualId = continuousBeam.OperationId });
                // Remembered for the plate size method below: a tube selects ContinuousBeamTube
                // and anything else ContinuousBeam. With no beam it stays false.
                isTube = continuousBeam.IsTube();
            }
            // other setting by the command
            libData.WriteDouble(4, imperial ? 0.254 : 0.25);
            
            // These items are reset to zero; each takes a literal id that the wrapped
            // plate-to-plate command reads, not a myID value.
            libData.WriteDouble(258, 0.0);
            libData.WriteDouble(251, 0.0);
            libData.WriteDouble(252, 0.0);
            libData.WriteDouble(253, 0.0);
            libData.WriteDouble(254, 0.0);
            
            libData.WriteDouble(257, imperial ? 0.254 : 0.25);
            // Any manufacturing preference other than Independent maps to a dependent connection.
            libData.WriteEnum(256, pDSettings.ManufacturingPreference == ManufacturingPreference.Independent 
                ? ConnectionType.Independent 
                : ConnectionType.Dependent);
            libData.WriteEnum(255, isTube ? PlateSizeMethodTypes.ContinuousBeamTube : PlateSizeMethodTypes.ContinuousBeam);
            
            // One NumberGroups value, built from a negative imperial or metric number, is shared
            // by each of the listed item ids.
            NumberGroups number = NumberGroups.Create(imperial ? -0.0381 : -0.04);
            libData.WriteObject(404, number);
            libData.WriteObject(425, number);
            libData.WriteObject(409, number);
            libData.WriteObject(426, number);
            libData.WriteObject<NumberGroups>(426, number);

            //cleanup defaults
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // Hidden on every call, whatever the profile type or the explode flag.
            ret.UnVisibility.Add((int)myID.Version, true); //hide version from user - always keep hidden

            // Item 2 is hidden unconditionally, before any stub-specific rule.
            ret.UnVisibility.Add(2, true);

            StubProfileType stubType = data.ReadEnum<StubProfileType>((int)myID.StubProfileType);
            // The cross-section and both eccentricities matter only for the CrossSection profile
            // type, so every other type hides them.
            if (stubType != StubProfileType.CrossSection)
            {
                ret.UnVisibility.Add((int)myID.Css, true);
                ret.UnVisibility.Add((int)myID.EccY, true);
                ret.UnVisibility.Add((int)myID.EccZ, true);
            }

            // A split-plate stub hides all plate-shape controls and the explode option itself. A
            // non-exploded stub hides the same controls but keeps the explode option visible.
            if (stubType == StubProfileType.SplittedPlate)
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
                // Only an exploded, non-split stub checks its plate thickness. A non-empty message
                // fails validation at once, and the plate-to-plate checks are skipped.
                string result1 = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness, myUnitsProvider);
                if (!string.IsNullOrEmpty(result1))
                {
                    ret.Message = result1;
                    return false;
                }
            }

            // When the stub checks pass, the overall result is whatever the wrapped plate-to-plate
            // validation returns.
            return plt2PlateLibCmd.MyValidate(initialize, data, context, ret);
        }

        /// <summary>
        /// Updates data in data from version read from the file to the current version (defined in   Config.Version).
        /// </summary>
        /// <param name="libData"> LibItemData </param>
        /// <param name="globalVersion">file version</param>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            bool updated = false;

            // The plate-to-plate items are migrated first, before the stub-specific steps.
            plt2PlateLibCmd.VersionUpdate(libData, globalVersion);

            // Files older than version 3 get the stored plate editor data at 152 marked as a stub
            // part, when it exists.
            if (globalVersion< 3)
            {
                var plateTestData = libData.ReadObject<PlateEditorData>(152);
                if (plateTestData != null)
                {
                    plateTestData.PartType = PartType.Stub;
                    libData.WriteObject(152, plateTestData);
                    libData.WriteInt((int)myID.Version, 1);
                }
                updated = true;
            }
            
            // Files older than version 14 have their connectors converted to fasteners of grade
            // C10_9, using the plate size method stored at 255.
            if(globalVersion<14)
            {
                Fastener fastener = Fastener.C10_9;
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(255), fastener);
                updated = true;
            }

            // The hidden version item is set to 1 whenever either migration ran.
            if (updated)
            {
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        /// <summary>
        /// Synchronize the task panel with the data from the command.
        /// </summary>
        /// <param name="libData">Data for the task panel.</param>
        /// <param name="cmdData">Data from the command.</param>
        /// <param name="context">Information about the connection.</param>
        public override void FromCM(LibItemData libData, BeamSegmentStubData cmdData, IConnectionEditorContext context)
        {
            libData.WriteBool((int)myID.ExplodeToPlates, cmdData.ExplodeToPlates);
            libData.WriteEnum((int)myID.StubProfileType, cmdData.ProfileType);
            // The cross-section string is turned into a panel object with ParseCssId against the
            // web-service data; ToCM writes it back in the "#id" form.
            libData.WriteObject((int)myID.Css, LibCmdTools.ParseCssId(cmdData.CrossSectionType, context?.DataWs));
            libData.WriteDouble((int)myID.EccY, cmdData.EccentricityBeginY);
            libData.WriteDouble((int)myID.EccZ, cmdData.EccentricityBeginZ);
            // The stub thickness is multiplied by 1000 and formatted with two decimals, so 0.015
            // becomes the text "15.00" for the plate object.
            libData.WriteObject((int)myID.StubPltThickness, SimpleCssFactory.Plate_T((cmdData.StubPltThickness * 1000).ToString("F2"))); 
            // Symmetry always starts off, so the separate top and left inclinations read from the
            // command stay in effect when ToCM runs.
            libData.WriteBool((int)myID.StubSymmetry, false);
            
            libData.WriteDouble((int)myID.InclinationTop, cmdData.InclinationTop);
            libData.WriteDouble((int)myID.InclinationLeft, cmdData.InclinationLeft);
            libData.WriteDouble((int)myID.InclinationBottom, cmdData.InclinationBottom);
            libData.WriteDouble((int)myID.InclinationRight, cmdData.InclinationRight);
            plt2PlateLibCmd.FromCM(libData, cmdData.Plate2Plate, context); 
        }

        /// <summary>
        /// Synchronize command with data from TaskPanel 
        /// </summary>
        /// <param name="cmdData">Data of the command.</param>
        /// <param name="libData">Data for the task panel.</param>
        /// <param name="context">Information about the connection.</param>
        public override void ToCM(BeamSegmentStubData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.ProfileType = libData.ReadEnum<StubProfileType>((int)myID.StubProfileType);
            cmdData.ExplodeToPlates = libData.ReadBool((int)myID.ExplodeToPlates);
            int cssId = libData.ReadObject<CssOpCmdProp>((int)myID.Css).CssId;
            // A zero id falls back to the first cross-section key in the web-service data. With
            // key 7, for example, the command gets "#7".
            if (cssId == 0) // default CrossSection
            {
                cssId = context.DataWs.CrossSections.First().Key;
            }
            cmdData.CrossSectionType = string.Format("#{0}", cssId);
            cmdData.EccentricityBeginY = libData.ReadDouble((int)myID.EccY);
            cmdData.EccentricityBeginZ = libData.ReadDouble((int)myID.EccZ);
            cmdData.StubPltThickness = libData.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness;
            cmdData.InclinationBottom= libData.ReadDouble((int)myID.InclinationBottom);
            cmdData.InclinationRight= libData.ReadDouble((int)myID.InclinationRight);
            // With symmetry off the stored top and left values are used. With it on, top copies
            // bottom and left copies right, so bottom 5 and right 3 give top 5 and left 3.
            if(!libData.ReadBool((int)myID.StubSymmetry))
            {
                cmdData.InclinationTop = libData.ReadDouble((int)myID.InclinationTop);
                cmdData.InclinationLeft = libData.ReadDouble((int)myID.InclinationLeft);
            }
            else
            {
                cmdData.InclinationTop = cmdData.InclinationBottom;
                cmdData.InclinationLeft = cmdData.InclinationRight;
            }

            // The plate-to-plate data is written by the wrapped command first; only then is
            // Member2 overwritten with Member1.
            plt2PlateLibCmd.ToCM(cmdData.Plate2Plate, libData, context);
            // due to beam stub commands error in IC - member2Number == 0 - so set 
            cmdData.Plate2Plate.Member2 = cmdData.Plate2Plate.Member1;
        }
    }
}

/*
 * Defines the library command for a plate-to-plate connection between two members. It declares the
 * editor properties (members, plate, bolts, welds, version), writes defaults for a new operation,
 * validates input and hides unused entries, upgrades older stored data, and converts between the
 * stored properties and the Plate2PlateData contract. Values live in a LibItemData keyed by
 * integer IDs: the myID values are this command's own entries, and the static sub-library helpers
 * add and read further IDs. Two bolt layouts exist side by side, and the PlateSizeMethodTypes
 * value stored under 255 picks the active one. InitializeOperation writes fixed defaults and then
 * calls CleanUpDefaultValues without cleanup; a call with cleanup also changes welds and the plate
 * in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using NumberGroups = SyneLin.OpenModel.Parameters.NumberGroups;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("b74c799e-51b0-4f57-8017-1721e6110221")]
    public class Plate2PlateLibCmd : LibCommandItem<Plate2PlateData>
    {
        /// <summary>
        /// Offset between the two bolt layouts' property IDs. MyValidate hides ShiftId + 408 when
        /// the US layout is active and 408 otherwise, and passes this shift to
        /// SwitchBoltProperties. boltsData3US is built with the same value, 1000.
        /// </summary>
        private const int ShiftId = 1000;

        /// <summary>
        /// These sub-library helpers are static, so every instance of this command shares them, and
        /// any state they keep is shared too.
        /// </summary>
        private readonly static EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01, UniqueType.Plate2Plate);

        private readonly static ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new SyneLin.Common.UnitsProvider());

        /// <summary>
        /// IDs owned directly by this command. The other IDs used below (105, 150, 151, 251 to 257
        /// and the 4xx bolt entries) appear only as plain numbers.
        /// </summary>
        public enum myID 
        {
            MainGroup = 0,
            Member1 = 1,
            Member2 = 2,
            ShapeGroup = 3,
            PltPosMember1 = 4,
            WeldGroup = 5,
            WeldDataMemberFlanges = 6,
            Version = 7
        };

        /// <summary>
        /// The base class gets null as its second argument. A units provider is created when none
        /// is set, because CreateMyDefine passes myUnitsProvider on to the plate helper.
        /// </summary>
        public Plate2PlateLibCmd(IConnectionEditorContextProvider contextProvider) :
            base(contextProvider, null)
        {
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new SyneLin.Common.UnitsProvider();
            }
        }

        string member1Name;
        /// <summary>
        /// Lazily builds the default label from the Member resource plus " 1". Setting null or an
        /// empty string brings the default back on the next read.
        /// </summary>
        public string Member1Name
        {
            get
            {
                if (string.IsNullOrEmpty(member1Name))
                {
                    member1Name = Resources.Member + " 1";
                }
                return member1Name;
            }
            set
            {
                member1Name = value;
            }
        }

        /// <summary>
        /// The second argument is 0 here and 1000 for the US layout, the same value as ShiftId,
        /// which matches the shifted IDs MyValidate hides for that layout.
        /// </summary>
        private readonly static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(SyneLin.OpenModel.Parameters.PolarInputType.Position_0, 0);
        private static ConnectorsSubLibCmd3 boltsData3US = new ConnectorsSubLibCmd3(SyneLin.OpenModel.Parameters.PolarInputType.Position_0, 1000);

        private readonly static WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// Declares every editor property in display order: main group with both members and the
        /// position, plate data, the three bolt helpers, the weld group, then a version integer.
        /// Stored wizard settings are replaced by the code's defaults when missing or when their
        /// design code differs from the workspace's.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            WizardSettings wizSettings = SettingsStorage.ReadData<WizardSettings>();
            CI.ApplicationSettings.PreDesign.PreferredRounding rounding = CI.ApplicationSettings.PreDesign.PreferredRounding.Mm_01;
            // Without a context or workspace the wizard settings are dropped, so the flange weld
            // material below stays null and rounding stays Mm_01.
            if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
            {
                CodeType codeType = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizSettings == null || codeType != wizSettings.DesignCode)
                {
                    wizSettings = WizardSettings.Default(codeType);
                }
                rounding = myContextProvider.ActualContext.Rounding;
            }
            else
            {
                wizSettings = null;
            }
            // Mm_01 rounding gives 50 mm spacing and 70 mm distance. Any other rounding gives 2 in
            // (0.0508 m) and 3 in (0.0762 m). Only the US layout receives these values; the other
            // layout gets -0.03 m in the same two positions.
            double boltSpacingDefault = (rounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Mm_01 ? 0.05 : 2d * 0.0254d);
            double boltDistDefault = (rounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Mm_01 ? 0.07 : 3d * 0.0254d);

            //main group
            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_Plate2Plate, string.Empty);

            // Member 1 uses the overridable Member1Name label, while the Member 2 label is always
            // built here.
            def.AddObject((int)myID.Member1, Member1Name, Resources.Cmd_Plate2PlateMem1TT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            def.AddObject((int)myID.Member2, Resources.Member + " 2", Resources.Cmd_Plate2PlateMem2TT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            def.AddDouble((int)myID.PltPosMember1, Resources.Cmd_PositionX, Resources.Cmd_Pl2PlPosXTT, 0d, TypeUnit.Length);

            basicPlateData.AddMyDefine(def, Resources.Cmd_Plate2PlateConnectionTypeTT, myContextProvider.ActualContext, myUnitsProvider);

            boltsData.AddMyDefine(def, Fastener.NotSpecified, rounding);
            // Both bolt layouts are always declared; MyValidate hides whichever one the stored
            // plate sizing method does not use.
            boltsData3.AddMyDefine(def, Fastener.NotSpecified, -0.03d, -0.03d, rounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight, 
                                    true, SyneLin.Connections.Data.UniqueType.EndPlate);
            boltsData3US.AddMyDefine(def, Fastener.NotSpecified, boltDistDefault, boltSpacingDefault, rounding, ConnectorsSubLibCmd3.HeaderType.HorizontalVertical_US
                , true, SyneLin.Connections.Data.UniqueType.Plate2Plate);

            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, string.Empty);
            // The flange weld starts as a fillet of size 0, with the default welding material only
            // when wizard settings exist.
            def.AddObject((int)myID.WeldDataMemberFlanges, Resources.FlangesCaption, Resources.FlangesWeldTT,
                new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0.0, Material = wizSettings == null ? null : wizSettings.DefaultWeldingMaterial.IdMprl}, true, TypeUnit.None, null);
            weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Fillet, Resources.WebsCaption, Resources.WebsWeldTT, true, myContextProvider.ActualContext);

            //Version
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }


        /// <summary>
        /// Derives plate material, plate thickness and the two weld definitions and writes them
        /// into libData. Members are resolved by matching the stored ActualId against this
        /// operation's beams. With cleanup it also takes the operation's main IPlate, splits that
        /// plate's welds into web and flange sets, resizes those welds and the plate in the model,
        /// and reads the weld types back from them.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract connectionData = null;
            if (context != null)
            {
                connectionData = context.DataWs;
            }

            // Only Inch rounding counts as imperial; every other rounding uses the metric
            // defaults.
            bool isImperial = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Inch;

            int currentOperationId = GetOperationID(libData);
            // Only beams whose operation ID passes CheckBeamOperationId for this operation are
            // candidates for the two members.
            var allBeams = context.ConnectionModel.Beams.Values.ToList().Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            SelectOpCmdProp member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            var cBeam1 = allBeams.Find((beam) => beam.OperationId == member1.ActualId);
            // A member 1 that resolves to no beam of this operation is taken as not hollow.
            bool isHS = cBeam1?.IsHollowSection() ?? false;
            SelectOpCmdProp member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member2);
            var cBeam2 = allBeams.Find((beam) => beam.OperationId == member2.ActualId);

            // A member whose property has no value, or whose beam has no plates, gives no web
            // plate; otherwise the beam's first plate is used.
            IPlate webPlate = (StrategyHelper.HasValue(member1) ? cBeam1?.Plates?.Values.FirstOrDefault() : null);
            IPlate webPlate2 = (StrategyHelper.HasValue(member2) ? cBeam2?.Plates?.Values.FirstOrDefault() : null);

            // 12.7 mm (half an inch) in imperial, 12 mm otherwise. This value is kept unchanged
            // when cleanup is false.
            double iplateHeightDefault = isImperial ? 0.0127d : 12d * 0.001;

            double defaultWeldThickness = isImperial ? 6.35d * 0.001 : 4d * 0.001;   // 6.35mm and 4mm
            double flangeWeldThickness = defaultWeldThickness;
            double webWeldThickness = defaultWeldThickness;

            // A hollow member 1 starts with a butt web weld and no flange weld; otherwise both
            // welds start as fillets. These stay in force when cleanup is false.
            WeldDataCmdProp.WeldTypeCode webWeld = isHS ? WeldDataCmdProp.WeldTypeCode.Butt : WeldDataCmdProp.WeldTypeCode.Fillet;
            WeldDataCmdProp.WeldTypeCode flangesWeld = isHS ? WeldDataCmdProp.WeldTypeCode.NoWeld : WeldDataCmdProp.WeldTypeCode.Fillet;
            IPlate mainPlate = null;

            if (cleanup)
            {
                // The first IPlate part of this operation, or null when none exists.
                mainPlate = (context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.IPlate));
                var weldsOfMainPlates = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, mainPlate, true).Item1;

                // welds of the main plate to parts which are not flanges
                var webWelds = weldsOfMainPlates.Select(p => new { p, parts = p.ConnectedParts }).Select((a) => new { x = a, notEp = a.parts?.FirstOrDefault(d => !(d is IPlate f && f.PartType == ConnectionPartType.IPlate)) as IPlate }).Where(a => a.notEp != null && !a.notEp.IsFlange()).Select(a => a.x.p);

                // A weld is a web weld when the first connected part that is not an IPlate plate
                // is a plate that is not a flange. webWelds is a deferred LINQ query, so the size
                // calculation, ForEach, FirstOrDefault and Except below each re-evaluate it.
                webWeldThickness = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webWelds, null).Item1;

                if (webWelds != null)
                {
                    // Writes the computed size back onto each web weld in the model.
                    webWelds.ForEach(w => w.Size = webWeldThickness);
                }

                IWeld firstWebWeld = webWelds?.FirstOrDefault();
                // The model's weld type is copied only when its integer value is a defined
                // WeldTypeCode. With no web weld or an undefined type, size becomes 0 and type
                // NotSpecified.
                if (firstWebWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)firstWebWeld.WeldType))
                {
                    if (isHS)
                    {
                        // For a hollow member 1, the type is read from a clone after
                        // SetWeldPosition has positioned it against member 1.
                        IWeld clonedWeld = firstWebWeld.Clone();
                        WeldTools.SetWeldPosition(clonedWeld, cBeam1);
                        webWeld = (WeldDataCmdProp.WeldTypeCode)clonedWeld.WeldType;
                    }
                    else
                    {
                        webWeld = (WeldDataCmdProp.WeldTypeCode)firstWebWeld.WeldType;
                    }
                }
                else
                {
                    webWeldThickness = 0;
                    webWeld = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // The flange set is every main-plate weld not picked as a web weld, including
                // welds with no qualifying connected plate.
                var flangeWelds = weldsOfMainPlates.Except(webWelds);

                // Sized by the same calculation as the web welds, but only over the flange set.
                flangeWeldThickness = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, flangeWelds, null).Item1;

                if (flangeWelds != null)
                {
                    flangeWelds.ForEach(w => w.Size = flangeWeldThickness);
                }

                IWeld firstFlangeWeld = flangeWelds?.FirstOrDefault();
                // Same rule as for the web weld: an undefined type or an empty set gives size 0
                // and NotSpecified.
                if (firstFlangeWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)firstFlangeWeld.WeldType))
                {
                    if (isHS)
                    {
                        IWeld clonedWeld = firstFlangeWeld.Clone();
                        WeldTools.SetWeldPosition(clonedWeld, cBeam1);
                        flangesWeld = (WeldDataCmdProp.WeldTypeCode)clonedWeld.WeldType;
                    }
                    else
                    {
                        flangesWeld = (WeldDataCmdProp.WeldTypeCode)firstFlangeWeld.WeldType;
                    }
                }
                else
                {
                    flangeWeldThickness = 0;
                    flangesWeld = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // A measured plate thickness is rounded with mode "up" to
                // PrecisionRoundingPltThickness. A missing plate or zero thickness falls back to
                // 12.7 mm or 12 mm.
                if (mainPlate != null && mainPlate.Thickness != 0d)
                {
                    iplateHeightDefault = CI.Mathematics.Rounding.Mround2(mainPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
                }
                else
                {
                    iplateHeightDefault = isImperial ? 0.0127d : 12d * 0.001;
                }

                if (mainPlate != null)
                {
                    // The rounded thickness is also written back onto the model plate.
                    mainPlate.Thickness = iplateHeightDefault;
                }
            }

            // Material comes from the main plate, else from member 1's first plate. The second
            // material comes from member 2's plate, or null.
            IMaterial plateMaterial = (mainPlate as IWeldable)?.Material ?? (webPlate as IWeldable)?.Material;
            libData.WriteMaterial(plateMaterial, (webPlate2 != null) ? webPlate2.Material : null,
                150);

            libData.WritePlateThickness(iplateHeightDefault,
                151);

            // The flange weld goes to its myID entry and the web weld to 105. Both use the main
            // plate when present, else member 1's plate.
            libData.WriteWeld(flangesWeld, flangeWeldThickness, mainPlate ?? webPlate, webPlate2, connectionData, (int)myID.WeldDataMemberFlanges);
            libData.WriteWeld(webWeld, webWeldThickness, mainPlate ?? webPlate, webPlate2, connectionData, 105);

        }


        /// <summary>
        /// Writes defaults for a new operation: members, manufacturing preference, plate sizing
        /// method, thickness, four equal distances, bolt offsets and polar bolt input. Only when a
        /// workspace exists does it finish with CleanUpDefaultValues without cleanup, which adds
        /// material, thickness and welds without touching the model.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
            bool isImperial = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Inch;

            // init 2d part
            int currentOperationId = GetOperationID(libData);
            var continuousBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
            var endedBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, true);
            // Member 1 prefers the first ended beam and falls back to the continuous beam. A tube
            // as member 1 later selects the HSS sizing method.
            var member1 = endedBeam ?? continuousBeam;
            bool isHSSBeam = false;

            if (member1 != null)
            {
                libData.WriteObject((int)myID.Member1, new SelectOpCmdProp()
                {
                    ActualId = member1.OperationId
                });
                isHSSBeam = member1.IsTube();
            }

            var allBars = InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId);
            var allWebEndBeams = allBars.Where(a => a != member1).ToArray();

            // Fallback order for member 2: a beam collinear with member 1, the first other ended
            // beam, the continuous beam, then member 1 itself. With a single beam, both members
            // end up the same.
            var member2 = InitializeOperationTools.GetCollinearBeam(member1, allWebEndBeams) ?? allWebEndBeams.FirstOrDefault() ?? continuousBeam ?? member1;

            if (member2 != null)
            {
                libData.WriteObject((int)myID.Member2, new SelectOpCmdProp()
                {
                    ActualId = member2.OperationId
                });
            }

            // bolts or not
            libData.WriteEnum(256, pDSettings.ManufacturingPreference);
            // A tube member 1 gets HSS_TG_BS_Pl1; anything else, including no member, gets
            // ProfileFlangeSides.
            libData.WriteEnum(255, isHSSBeam ? PlateSizeMethodTypes.HSS_TG_BS_Pl1 : PlateSizeMethodTypes.ProfileFlangeSides);

            // 0.75 in (19.05 mm) in imperial, 15 mm otherwise.
            libData.WritePlateThickness(isImperial ? 0.75d * 0.0254d : 0.015, -1);

            // 1 in (25.4 mm) or 20 mm, written to 251 to 254. Entry 257 gets 10 in (254 mm) or 250
            // mm.
            double m = isImperial ? 1d * 0.0254d : 0.02;
            libData.WriteDouble(251, m);
            libData.WriteDouble(252, m);
            libData.WriteDouble(253, m);
            libData.WriteDouble(254, m);
            libData.WriteDouble(257, isImperial ? 10d * 0.0254d : 0.25);

            // bolt offsets
            NumberGroups offsets = NumberGroups.Create(isImperial ? -1.5d * 0.0254d : -0.04);
            // One NumberGroups object holding -1.5 in (-38.1 mm) or -40 mm is passed for all four
            // offset IDs.
            libData.WriteObject(404, offsets);
            libData.WriteObject(425, offsets);
            libData.WriteObject(409, offsets);
            libData.WriteObject(426, offsets);

            // polar input type
            libData.WriteEnum(414, PolarInputType.Position_0);
            // A single value of 8 in (203.2 mm) or 200 mm, with an integer list holding just 8
            // under 416.
            libData.WriteObject(415, NumberGroups.Create(isImperial ? 8d * 0.0254d : 0.2d));
            libData.WriteObject(416, new CI.Common.Integers { 8 });

            if (context?.DataWs == null)
            {
                return;
            }

            // With cleanup false nothing in the model changes. Weld types come from whether member
            // 1 is hollow, and sizes are 6.35 mm or 4 mm.
            CleanUpDefaultValues(libData, context, pDSettings, cleanup: false);
        }

        /// <summary>
        /// Corrects both members, runs each sub-library validation and records hidden IDs in
        /// ret.UnVisibility. Returns false only when plate validation reports a message. Stores
        /// data in ret.ResData when any value changed.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool isModified = false;
            int operationId = GetOperationID(data);
            SelectOpCmdProp member1 = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            int originalMember1Id = member1.ActualId;
            LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member1, (int)myID.Member1, false, LibCmdTools.GetAddedMembers(context));
            // SetFilterForBeam may replace member 1's ID; a different ID afterwards counts as a
            // modification.
            isModified = originalMember1Id != member1.ActualId;

            bool? member2Hidden;
            bool hasMember2Visibility = ret.UnVisibility.TryGetValue((int)myID.Member2, out member2Hidden);
            SelectOpCmdProp member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);
            // Member 2 is checked when it has no visibility entry or is not hidden.
            if (!hasMember2Visibility || !member2Hidden.Value)
            {
                // An unset (0) or duplicate member 2 takes the first workspace beam key that
                // differs from member 1, in the dictionary's enumeration order. With no other beam
                // it stays as it was.
                if (member2.ActualId == 0 || member2.ActualId == member1.ActualId)
                {
                    foreach (var beam in context.DataWs.Beams)
                    {
                        if (beam.Key != member1.ActualId)
                        {
                            member2.ActualId = beam.Key;
                            isModified = true;
                            break;
                        }
                    }
                }
                LibCmdTools.SetFilterForBeam(data, context, operationId, ret, member2, (int)myID.Member2, false, LibCmdTools.GetAddedMembers(context));
            }

            bool subModified = false;
            // Plate validation runs first; a non-empty message ends validation before bolts and
            // welds are checked.
            string message = basicPlateData.MyValidate(initialize, data, context, ret, ref subModified);
            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;
                return false;
            }
            isModified |= subModified;

            // 256 is read as a ConnectionType; any value other than Bolted or Welded leaves all
            // bolt helpers' visibility as it is.
            ConnectionType connectionType = data.ReadEnum<ConnectionType>(256);
            switch (connectionType)
            {
                case ConnectionType.Bolted:
                    PlateSizeMethodTypes plateSizeMethod = data.ReadEnum<PlateSizeMethodTypes>(255);
                    boltsData.MyValidate(initialize, data, context, ret, plateSizeMethod, ref subModified);
                    // CSS_Unbraced_Flange relates bolt positions to the End, every other method to
                    // the Begin.
                    PositionRelatedTo relatedTo = plateSizeMethod == PlateSizeMethodTypes.CSS_Unbraced_Flange ? PositionRelatedTo.End : PositionRelatedTo.Begin;
                    data.SwitchBoltProperties(relatedTo, 0, ShiftId);
                    if (plateSizeMethod == PlateSizeMethodTypes.CSS_Unbraced_Flange)
                    {
                        boltsData3.HideAll(ret.UnVisibility);
                        // The US layout is validated with CSS_Braced_Flange passed in place of the
                        // stored method.
                        boltsData3US.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.CSS_Braced_Flange, ref subModified, false);
                        // Each branch hides entry 408 inside the active layout's ID range: 1408
                        // here, 408 in the other branch.
                        ret.UnVisibility[ShiftId + 408] = true;
                    }
                    else
                    {
                        boltsData3US.HideAll(ret.UnVisibility);
                        boltsData3.MyValidate(initialize, data, context, ret, plateSizeMethod, ref subModified, false);
                        ret.UnVisibility[408] = true;
                    }
                    break;
                case ConnectionType.Welded:
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    boltsData3US.HideAll(ret.UnVisibility);
                    break;
            }

            // subModified is never reset after plate validation, so changes reported by the bolt
            // helpers also reach isModified here.
            weldData.MyValidate(initialize, data, context, ret, ref subModified);
            isModified |= subModified;

            if (isModified)
            {
                ret.ResData = data;
            }

            // The version entry is always hidden from the editor.
            ret.UnVisibility[(int)myID.Version] = true;
            return true;
        }

        /// <summary>
        /// Upgrades stored data from older global versions in steps, starting with the weld helper.
        /// Below 3, the flange weld copies type and size from the 105 weld, and bolt lists change
        /// from comma- to space-separated. Below 14, bolts are converted to fasteners using the
        /// stored sizing method. The version entry is set to 1 only when a step ran.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            weldData.VersionUpdate(libData, globalVersion);

            bool isModified = false;

            if (globalVersion < 3)
            {
                //version 3 - 19.03.2015
                WeldDataCmdProp weldMemberFlanges = libData.ReadObject<WeldDataCmdProp>(105);
                WeldDataCmdProp weldFlanges = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);

                // A missing flange weld entry gets a new object; an existing one keeps its
                // material, since only type and size are copied.
                if (weldFlanges == null)
                {
                    weldFlanges = new WeldDataCmdProp();
                }

                weldFlanges.WeldType = weldMemberFlanges.WeldType;
                weldFlanges.Size = weldMemberFlanges.Size;

                libData.WriteObject((int)myID.WeldDataMemberFlanges, weldFlanges);

                boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
                isModified = true;
            }

            //v14
            if (globalVersion < 14)
            {
                // libData is both source and target of the conversion.
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(255), Fastener.NotSpecified);
                isModified = true;
            }

            if (isModified)
            {
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        /// <summary>
        /// Fills libData from the contract: version 1, position, members resolved from beam paths,
        /// plate data, anchoring bolts, then fastening into the layout chosen by the contract's
        /// PlateSizeMethod.
        /// </summary>
        public override void FromCM(LibItemData libData, Plate2PlateData cmdData, IConnectionEditorContext context)
        {
            libData.WriteInt((int)myID.Version, 1);
            libData.WriteDouble((int)myID.PltPosMember1, cmdData.PositionOnMember1);
            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.Member1, context) });
            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.Member2, context) });
            basicPlateData.FromCM(libData, cmdData, context);

            boltsData.FromCM(libData, cmdData.Anchoring, context);
            if (cmdData.PlateSizeMethod == PlateSizeMethodTypes.CSS_Unbraced_Flange)
            {
                boltsData3US.FromCM(libData, cmdData.Fastening, context);
            }
            else
            {
                boltsData3.FromCM(libData, cmdData.Fastening, context);
            }

            // The web weld is read only when IsWeld is set and Weld is present; otherwise its
            // stored entry is left as it was.
            if (cmdData.IsWeld && cmdData.Weld != null)
            {
                weldData.FromCM(libData, cmdData.Weld, context);
            }
            if (cmdData.FlangesWeld != null)
            {
                // The flange weld material is looked up by name in the workspace, and the weld
                // type is cast by its numeric value.
                MaterialMprlData material = ParseMaterial(cmdData.FlangesWeld.WeldMaterialName, context.DataWs);
                var weldCmdProp = new WeldDataCmdProp()
                {
                    WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.FlangesWeld.WeldType,
                    Size = cmdData.FlangesWeld.Size,
                    Material = material
                };
                libData.WriteObject((int)myID.WeldDataMemberFlanges, weldCmdProp);
            }
        }

        /// <summary>
        /// Writes libData into the contract. Unlike FromCM, the bolt layout is chosen by the stored
        /// method under 255, not by the contract.
        /// </summary>
        public override void ToCM(Plate2PlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.PositionOnMember1 = libData.ReadDouble((int)myID.PltPosMember1);
            cmdData.Member1 = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Member1).ActualId, context);
            cmdData.Member2 = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);
            basicPlateData.ToCM(cmdData, libData, context);

            PlateSizeMethodTypes plateSizeMethod = libData.ReadEnum<PlateSizeMethodTypes>(255);
            boltsData.ToCM(cmdData.Anchoring, libData, context, plateSizeMethod);
            if (plateSizeMethod == PlateSizeMethodTypes.CSS_Unbraced_Flange)
            {
                boltsData3US.ToCM(cmdData.Fastening, libData, context);
            }
            else
            {
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            }

            if (cmdData.IsWeld)
            {
                weldData.ToCM(cmdData.Weld, libData, context);
            }
            // The flange weld is always written into the contract's existing FlangesWeld object,
            // using the workspace design code.
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges), cmdData.FlangesWeld, context.DataWs.HeaderData.DesignCode);
        }

        /// <summary>
        /// Adds the two weld entries to the base map: 105 as a Weld part and the flange weld as a
        /// Plate part.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            List<PropertyMapItem> map = base.GetPropertyMap();

            map.Add(new PropertyMapItem
                {
                    PropertyID = 105,
                    PartType = ConnectionPartType.Weld,
                    PropertyType = typeof(WeldDataCmdProp)
                }
            );
            map.Add(new PropertyMapItem
                {
                    PropertyID = (int)myID.WeldDataMemberFlanges,
                    PartType = ConnectionPartType.Plate,
                    PropertyType = typeof(WeldDataCmdProp)
                }
            );

            return map;
        }

        /// <summary>
        /// Applies the same layout rule as MyValidate and ToCM: CSS_Unbraced_Flange gives the US
        /// layout, any other method the default one.
        /// </summary>
        public ConnectorsSubLibCmd3 GetActualBoltsData3(LibItemData libData)
        {
            if (libData.ReadEnum<PlateSizeMethodTypes>(255) == PlateSizeMethodTypes.CSS_Unbraced_Flange)
            {
                return boltsData3US;
            }
            return boltsData3;
        }

        /// <summary>
        /// Returns a one-element list holding only the active layout's anchoring editor data.
        /// </summary>
        public override List<DataRec> AnchoringEditorData(LibItemData libData)
        {
            var recs = new List<DataRec>();
            var bd3 = GetActualBoltsData3(libData);
            recs.Add(bd3.AnchoringEditorData(libData));
            return recs;
        }

    }
}

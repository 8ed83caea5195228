/*
 * Library command for a plate-to-plate connection between two members: it declares the editable
 * properties, picks default members and values for a new operation, validates edits, upgrades old
 * data and converts between the stored property bag and Plate2PlateData. Four static
 * sub-libraries, shared by every instance, cover the end plate, two bolt layouts and the web
 * welds, and most methods hand the matching part of the work to them after dealing with the member
 * and flange-weld properties themselves. InitializeOperation writes fixed defaults first and then
 * calls CleanUpDefaultValues without cleanup, so material, thickness and weld defaults come from
 * the current model.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO;
    using CI.ApplicationSettings.PreDesign;
    using CI.Common;
    using CI.Mathematics;
    using GALVENO.StructModel;
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;
    using ConModeler.Properties;
    using SyneLin.Common;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.PDesign;
    using SyneLin.OpenModel.Parameters;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;

    [System.Runtime.InteropServices.Guid("b74c799e-51b0-4f57-8017-1721e6110221")]
    public class Plate2PlateLibCmd : LibCommandItem<Plate2PlateData>
    {
        /// <summary>
        /// Ensures a units provider exists, creating one only when the base constructor left the
        /// field null.
        /// </summary>
        public Plate2PlateLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider, null)
        {
            if (this.myUnitsProvider == null)
            {
                this.myUnitsProvider = new UnitsProvider();
            }
        }

        /// <summary>
        /// Property ids stored in the library data; ids outside this enum, such as 105, 150 or 255,
        /// are written as plain numbers and are shared with the sub-libraries.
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
            Version = 7,
        }

        /// <summary>
        /// These sub-libraries are static, so every instance of this command shares the same
        /// objects and any state they hold.
        /// </summary>
        private static readonly EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01);
        private static readonly ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
        private static readonly ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.PolarTurning, 0);
        private static readonly WeldSubLibCmd weldData = new WeldSubLibCmd(); 

        private string member1Name;

        /// <summary>
        /// Falls back to the localized member caption plus " 1" whenever the stored name is null or
        /// empty, so the getter never returns an empty name.
        /// </summary>
        internal string Member1Name
        {
            get
            {
                if (string.IsNullOrEmpty(this.member1Name))
                {
                    this.member1Name = Resources.Member + " 1";
                }

                return this.member1Name;
            }

            set
            {
                this.member1Name = value;
            }
        }

        /// <summary>
        /// Declares the property layout in display order: main group, the two members, position X,
        /// the end plate block, both bolt layouts, then the weld group with the flange weld and the
        /// web welds, and last the Version int.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // Stored wizard settings are replaced by defaults for the current design code when
            // missing or saved for another code; with no context or data they are dropped, which
            // leaves the flange weld material null.
            var wizSettings = SettingsStorage.ReadData<WizardSettings>();
            // Four digits is the rounding used when no context is available; otherwise the
            // context's rounding replaces it.
            PreferredRounding rounding = PreferredRounding.FourDigits;
            if (this.myContextProvider != null && this.myContextProvider.ActualContext.DataWs != null)
            {
                var currentCodeType = this.myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizSettings == null || currentCodeType != wizSettings.DesignCode)
                {
                    wizSettings = WizardSettings.Default(currentCodeType);
                }

                rounding = this.myContextProvider.ActualContext.Rounding;
            }
            else
            {
                wizSettings = null;
            }

            def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_Plate2Plate, string.Empty);

            // Beam 1
            def.AddObject(
                (int)myID.Member1,
                this.Member1Name,
                Properties.Resources.Cmd_Plate2PlateMem1TT,
                new SelectOpCmdProp(),
                true);

            // Beam 2
            def.AddObject(
                (int)myID.Member2,
                Resources.Member + " 2",
                Resources.Cmd_Plate2PlateMem2TT,
                new SelectOpCmdProp(),
                true);

            // Position X
            def.AddDouble(
                (int)myID.PltPosMember1,
                Resources.Cmd_PositionX,
                Resources.Cmd_Pl2PlPosXTT,
                0,
                TypeUnit.Cm);
            basicPlateData.AddMyDefine(def, Resources.Cmd_Plate2PlateConnectionTypeTT, this.myContextProvider.ActualContext, this.myUnitsProvider);

            boltsData.AddMyDefine(def, Fastener.Bolt, rounding);
            boltsData3.AddMyDefine(def, Fastener.Bolt, -0.03, -0.03, rounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight);

            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup);
            def.AddObject(
                (int)myID.WeldDataMemberFlanges,
                Resources.FlangesCaption,
                Resources.FlangesWeldTT,
                new WeldDataCmdProp { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = wizSettings?.DefaultWeldingMaterial.IdMprl },
                true);

            weldData.AddMyDefine(def, WeldTypeCode.Filet, Resources.WebsCaption, Resources.WebsWeldTT, true, this.myContextProvider.ActualContext);

            // Version is declared like any other property but MyValidate always hides it.
            def.AddInt((int)myID.Version, "Version");
        }

        /// <summary>
        /// Derives default material, plate thickness and weld types and sizes from the model parts
        /// of the current operation. With cleanup false only fixed defaults and member-derived
        /// values are written; with cleanup true the end plate and the operation's welds are read,
        /// resized and written back into the model objects as well.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            int currentOperationId = GetOperationID(libData);

            ConnectionDataContract headerData = null;

            if (context != null)
            {
                headerData = context.DataWs;
            }

            // Three-digit rounding is taken as the imperial case; it switches every default below
            // to inch-based values.
            bool isImperialUnits = pDSettings.PreferredRounding == PreferredRounding.ThreeDigits;
            // Get all available parts within selected operation
            List<IConnectedBeam> parts = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            // Member 1
            SelectOpCmdProp member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            // Find returns null when no part in the operation matches member 1. Member 1 is then
            // treated as not hollow.
            var member1Beam = parts.Find(beam => beam.OperationId == member1.ActualId);
            // A hollow member 1 changes the default weld types: peripheral for the web and
            // unspecified for the flanges instead of fillet for both.
            var isMember1Tube = member1Beam?.IsHollowSection() ?? false;

            // Member 2
            SelectOpCmdProp member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member2);
            var member2Beam = parts.Find(beam => beam.OperationId == member2.ActualId);

            // Read first plate from Member1
            var plt = StrategyHelper.HasValue(member1) ? member1Beam?.Plates?.Values.FirstOrDefault() : null;

            // Read first plate from Member2
            var secPlt = StrategyHelper.HasValue(member2) ? member2Beam?.Plates?.Values.FirstOrDefault() : null;

            // Metric default thickness is 12 * 0.001 = 0.012 m; the imperial default is half an
            // inch expressed in metres.
            double newThickness = isImperialUnits ? 1f / 2f * UnitUtils.MetersPerInch : 12 * 0.001;
            double webWeldSize = 0, flangeWeldSize = 0;

            // Both weld sizes start equal, 4 * 0.001 = 0.004 m in metric, and only differ once
            // cleanup computes them separately.
            webWeldSize = flangeWeldSize = isImperialUnits ? 1f / 4f * UnitUtils.MetersPerInch : 4f * 0.001;

            WeldDataCmdProp.WeldTypeCode weldWebCode = isMember1Tube ? WeldDataCmdProp.WeldTypeCode.Peripheral : WeldDataCmdProp.WeldTypeCode.Fillet;
            WeldDataCmdProp.WeldTypeCode weldFlangeCode = isMember1Tube ? WeldDataCmdProp.WeldTypeCode.NotSpecified : WeldDataCmdProp.WeldTypeCode.Fillet;

            IPlate endPlate = null;

            if (cleanup)
            {
                // Only the first end plate belonging to this operation is used; if none exists,
                // endPlate stays null and the later steps fall back to member plates.
                endPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.EndPlate);

                // Get welds of the operation
                var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, endPlate, true).Item1;

                // Get web welds
                var webs = welds
                    .Select(p => (p, parts: p.ConnectedParts))
                    .Select(a => (a, notEp: a.parts?.FirstOrDefault(d => !(d is IPlate ep) || ep.PartType != ConnectionPartType.EndPlate) as IPlate))
                    .Where(a => a.notEp != null && !a.notEp.IsFlange())
                    .Select(a => a.a.p).ToList();

                // Get web weld
                var ws = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webs);
                // The computed size is applied to every web weld in the model, not only to the one
                // whose type is read below.
                webWeldSize = ws.Item1;
                webs?.ForEach(w => w.Size = webWeldSize);
                var webWeld = webs?.FirstOrDefault();

                // The type of the first web weld is used only when its numeric value is defined in
                // WeldDataCmdProp.WeldTypeCode; otherwise size 0 and NotSpecified are written.
                if (webWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)webWeld.WeldType))
                {
                    if (isMember1Tube)
                    {
                        // For a hollow member the position is set on the result of Clone, and the
                        // type read from it, so the weld object held by the model is not the one
                        // repositioned here.
                        var weld = webWeld.Clone();
                        weld.SetWeldPosition(member1Beam);
                        weldWebCode = weld.WeldType;
                    }
                    else
                    {
                        weldWebCode = webWeld.WeldType;
                    }
                }
                else
                {
                    webWeldSize = 0;
                    weldWebCode = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // Every operation weld that was not classed as a web weld is treated as a flange
                // weld.
                var flanges = welds.Except(webs);
                ws = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, flanges);
                flangeWeldSize = ws.Item1;
                flanges?.ForEach(w => w.Size = flangeWeldSize);
                var flangeWeld = flanges?.FirstOrDefault();

                if (flangeWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)flangeWeld.WeldType))
                {
                    if (isMember1Tube)
                    {
                        var weld = flangeWeld.Clone();
                        weld.SetWeldPosition(member1Beam);
                        weldFlangeCode = weld.WeldType;
                    }
                    else
                    {
                        weldFlangeCode = flangeWeld.WeldType;
                    }
                }
                else
                {
                    flangeWeldSize = 0;
                    weldFlangeCode = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // Round the end plate thickness
                newThickness = endPlate != null && endPlate.Thickness != 0 ? Rounding.Mround2(endPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : (isImperialUnits ? 1f / 2f * UnitUtils.MetersPerInch : 12 * 0.001);

                if (endPlate != null)
                {
                    endPlate.Thickness = newThickness;
                }
            }

            // Material comes from the end plate when present, else from member 1's first plate;
            // member 2's plate is passed as the second argument.
            libData.WriteMaterial(endPlate?.Material ?? plt?.Material, secPlt?.Material, 150);

            libData.WritePlateThickness(newThickness, 151);

            //// Flange welds
            libData.WriteWeld(weldFlangeCode, flangeWeldSize, endPlate ?? plt, secPlt, headerData, 6);

            //// Web welds
            libData.WriteWeld(weldWebCode, webWeldSize, endPlate ?? plt, secPlt, headerData, 105);
        }

        /// <summary>
        /// Fills a fresh operation with default members, sizing method, offsets and bolt layout,
        /// then runs CleanUpDefaultValues without cleanup if the context has data.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            bool isImperialUnits = pDSettings.PreferredRounding == PreferredRounding.ThreeDigits;
            InitializeOperationTools.GetRoundings(pDSettings);

            int currentOperationId = GetOperationID(libData);

            // Collinear member
            var continuousBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
            var endedBeam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, true);
            // An ended beam is preferred as member 1; a continuous beam is used only when the
            // operation has no ended beam.
            IConnectedBeam member1 = endedBeam ?? continuousBeam;

            bool isTube = false;
            if (member1 != null)
            {
                libData.WriteObject((int)myID.Member1, new SelectOpCmdProp
                {
                    ActualId = member1.OperationId
                });

                isTube = member1.IsTube();
                member1.IsHollowSection();
            }

            // Perpendicular / End 1 / Other / None
            var otherEndedBeams = InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId).Where(b => b != member1).ToArray();

            // Member 2
            var member2 = InitializeOperationTools.GetCollinearBeam(member1, otherEndedBeams) ??
                          otherEndedBeams.FirstOrDefault() ??
                          continuousBeam ??
                          member1;

            if (member2 != null)
            {
                libData.WriteObject((int)myID.Member2, new SelectOpCmdProp
                {
                    ActualId = member2.OperationId
                });
            }

            libData.WriteEnum(256, pDSettings.ManufacturingPreference);
            // Tube members get plates sized from the weld chart; other sections use the maximum
            // element dimensions.
            libData.WriteEnum(255, isTube ? PlateSizeMethodTypes.SizeByWeldChart : PlateSizeMethodTypes.MaxElementDimensions);

            libData.WritePlateThickness(isImperialUnits ? .75 * UnitUtils.MetersPerInch : 15 * 0.001, -1);

            // One offset, 20 * 0.001 = 0.02 m in metric or one inch in imperial, is written to
            // four properties, 251 to 254.
            double plateOffset = isImperialUnits ? 1 * UnitUtils.MetersPerInch : 20 * 0.001;
            libData.WriteDouble(251, plateOffset);
            libData.WriteDouble(252, plateOffset);
            libData.WriteDouble(253, plateOffset);
            libData.WriteDouble(254, plateOffset);
            libData.WriteDouble(257, isImperialUnits ? 10f * UnitUtils.MetersPerInch : 25 * 0.01);

            // The same negative offset object, -0.04 m in metric, is written to several
            // bolt-related properties.
            NumberGroups yOffset = NumberGroups.Create(isImperialUnits ? -1.5 * UnitUtils.MetersPerInch : -0.04);
            libData.WriteObject(404, yOffset);
            libData.WriteObject(425, yOffset);
            libData.WriteObject(409, yOffset);
            libData.WriteObject(426, yOffset);
            libData.WriteObject(426, yOffset);
            libData.WriteEnum(414, PolarInputType.PolarTurning);
            libData.WriteObject(415, NumberGroups.Create(isImperialUnits ? 8 * UnitUtils.MetersPerInch : 0.2));
            libData.WriteObject<Integers>(416, new Integers { 8 });

            // Without connection data there are no parts to read, so the member-derived defaults
            // are skipped.
            if (context?.DataWs == null)
            {
                return;
            }

            this.CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Checks and adjusts the stored values, sets property visibility, and returns false only
        /// when the end plate sub-library reports a message. When any selection or sub-library
        /// value changed, the updated data is returned through ret.ResData.
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool recalculateData = false;

            var currentOperationId = GetOperationID(data);

            SelectOpCmdProp member1 = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            var member1ID = member1.ActualId;
            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member1, (int)myID.Member1, false, LibCmdTools.GetAddedMembers(context));
            // Filtering can replace member 1's id; comparing against the id read before flags that
            // the data must be recalculated.
            recalculateData = recalculateData || member1ID != member1.ActualId;

            // If Visibility of group myID.Member2 isn't Hidden
            if (!ret.UnVisibility.TryGetValue((int)myID.Member2, out var isHidden) || !isHidden.Value)
            {
                SelectOpCmdProp member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);

                // An empty member 2 or one equal to member 1 is replaced by the first beam key in
                // the data that differs from member 1; with keys 1, 2, 3 and member 1 = 1, member
                // 2 becomes 2.
                if (member2.ActualId == 0 || member2.ActualId == member1.ActualId)
                {
                    foreach (KeyValuePair<int, BeamData> b in context.DataWs.Beams)
                    {
                        if (b.Key != member1.ActualId)
                        {
                            member2.ActualId = b.Key;
                            recalculateData = true;
                            break;
                        }
                    }
                }

                LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member2, (int)myID.Member2, false, LibCmdTools.GetAddedMembers(context));
            }

            bool cmdChanged = false;
            // A non-empty plate message stops validation here, so bolt and weld validation and the
            // Version hiding below do not run.
            var plateMessage = basicPlateData.MyValidate(initialize, data, context, ret, ref cmdChanged);
            if (!string.IsNullOrEmpty(plateMessage))
            {
                ret.Message = plateMessage;
                return false;
            }

            recalculateData |= cmdChanged;

            ConnectionType manufacturingPreference = data.ReadEnum<ConnectionType>(256);
            // Bolted validates both bolt layouts with the plate sizing method from 255 and hides
            // property 408; welded hides every bolt property; any other value leaves bolt
            // properties as they are.
            switch (manufacturingPreference)
            {
                case ConnectionType.Bolted:
                    var method = data.ReadEnum<PlateSizeMethodTypes>(255);
                    boltsData.MyValidate(initialize, data, context, ret, method, ref cmdChanged);
                    boltsData3.MyValidate(initialize, data, context, ret, method, ref cmdChanged);
                    ret.UnVisibility[408] = true;
                    break;
                case ConnectionType.Welded:
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    break;
            }

            weldData.MyValidate(initialize, data, context, ret, ref cmdChanged);

            recalculateData |= cmdChanged;

            if (recalculateData)
            {
                ret.ResData = data;
            }

            if (ret.UnVisibility.ContainsKey((int)myID.Version))
            {
                ret.UnVisibility[(int)myID.Version] = true;
            }
            else
            {
                ret.UnVisibility.Add((int)myID.Version, true);
            }

            return true;
        }

        /// <summary>
        /// Upgrades data saved under an older global version: the weld sub-library upgrades first,
        /// then the steps below run for versions before 3 and before 14, and the local Version
        /// becomes 1 if either step ran.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            // new weld sublib version update
            weldData.VersionUpdate(libData, globalVersion);

            bool updated = false;
            // Version 3
            if (globalVersion < 3)
            {
                // Type and size from property 105 are copied into the member-flange weld property,
                // creating that property when it is missing.
                var weldFlange = libData.ReadObject<WeldDataCmdProp>(105);
                var weldProp = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);

                if (weldProp == null)
                {
                    weldProp = new WeldDataCmdProp();
                }

                weldProp.WeldType = weldFlange.WeldType;
                weldProp.Size = weldFlange.Size;
                libData.WriteObject((int)myID.WeldDataMemberFlanges, weldProp);

                boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
                updated = true;
            }

            if (globalVersion < 14)
            {
                // Versions before 14 convert the bolt data to fasteners, using the plate sizing
                // method stored in 255.
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(255), Fastener.Bolt);
                updated = true;
            }

            if (updated)
            {
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        /// <summary>
        /// Fills the property bag from a Plate2PlateData object, resolving member paths to ids and
        /// delegating plate and bolt data to the sub-libraries.
        /// </summary>
        public override void FromCM(LibItemData libData, Plate2PlateData cmdData, IConnectionEditorContext context)
        {
            // Version is always set to 1 for data coming from this path.
            libData.WriteInt((int)myID.Version, 1);

            libData.WriteDouble((int)myID.PltPosMember1, cmdData.PositionOnMember1);

            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp
            {
                ActualId = ParseBeamPath(cmdData.Member1, context)
            });

            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp
            {
                ActualId = ParseBeamPath(cmdData.Member2, context)
            });

            // End Plate Data
            basicPlateData.FromCM(libData, cmdData, context);

            // Connectors Data
            boltsData.FromCM(libData, cmdData.Anchoring, context);
            boltsData3.FromCM(libData, cmdData.Fastening, context);

            // weld data
            if (cmdData.IsWeld && cmdData.Weld != null)
            {
                weldData.FromCM(libData, cmdData.Weld, context);
            }

            // Weld data to member flanges
            if (cmdData.FlangesWeld != null)
            {
                // The flange weld material is looked up by its name in the connection data before
                // it is stored with type and size.
                var weldMaterial = ParseMaterial(cmdData.FlangesWeld.WeldMaterialName, context.DataWs);
                WeldDataCmdProp weldDataProp = new WeldDataCmdProp
                {
                    WeldType = cmdData.FlangesWeld.WeldType,
                    Size = cmdData.FlangesWeld.Size,
                    Material = weldMaterial,
                };

                libData.WriteObject((int)myID.WeldDataMemberFlanges, weldDataProp);
            }
        }

        /// <summary>
        /// Reverse of FromCM: reads the property bag into a Plate2PlateData object, turning member
        /// ids back into beam paths.
        /// </summary>
        public override void ToCM(Plate2PlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.PositionOnMember1 = libData.ReadDouble((int)myID.PltPosMember1);
            cmdData.Member1 = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Member1).ActualId, context);
            cmdData.Member2 = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);
            //// End plate data
            basicPlateData.ToCM(cmdData, libData, context);

            //// Connectors data
            PlateSizeMethodTypes method = libData.ReadEnum<PlateSizeMethodTypes>(255);

            boltsData.ToCM(cmdData.Anchoring, libData, context, method);

            // Fastening data is filled only when the second bolt layout reports open-model data;
            // otherwise cmdData.Fastening is cleared to null.
            if (boltsData3.IsFromOpenModel(libData))
            {
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            }
            else
            {
                cmdData.Fastening = null;
            }

            // weld data
            if (cmdData.IsWeld)
            {
                weldData.ToCM(cmdData.Weld, libData, context);
            }

            // The flange weld is written into the existing cmdData.FlangesWeld object using the
            // current design code, so context and its data must be non-null here.
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges), cmdData.FlangesWeld, context.DataWs.HeaderData.DesignCode);
        }

        /// <summary>
        /// Extends the base property map with two weld entries: 105 for weld parts and the
        /// member-flange weld for plate parts.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            List<PropertyMapItem> retval = base.GetPropertyMap();

            retval.Add(new PropertyMapItem { PropertyID = 105, PartType = ConnectionPartType.Weld, PropertyType = typeof(WeldDataCmdProp) });
            // The flange weld property is mapped to the plate part type that the weld menu
            // matches against the welded plate.
            retval.Add(new PropertyMapItem { PropertyID = (int)myID.WeldDataMemberFlanges, PartType = ConnectionPartType.Plate, PropertyType = typeof(WeldDataCmdProp) });

            return retval;
        }
    }
}

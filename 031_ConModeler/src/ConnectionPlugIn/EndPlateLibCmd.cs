/*
 * Describes an end plate connection as a library command: it registers its editable properties,
 * fills defaults from the current connection model, decides which properties are shown, upgrades
 * stored data from older versions and converts between the property store and EndPlateData.
 * CreateMyDefine registers the properties and hands the plate, bolt and weld groups to four static
 * sub-libraries that every instance shares. InitializeOperation picks default members and then
 * calls CleanUpDefaultValues, which reads the welds and end plate of the current operation and
 * writes sizes, types, thickness and material back. MyValidate sets filters and visibility after
 * input changes, while VersionUpdate, FromCM and ToCM move stored or command data into and out of
 * the same property ids.
 */
namespace ConModeler.ConnectionPlugIn
{
    using GALVENO;
    using CI.ApplicationSettings.PreDesign;
    using CI.Common;
    using CI.Mathematics;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.Common;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.WsBasicTypes;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using SyneLin.WsMaterial;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;

    /// <summary>
    /// Implements the information library command item for the end plate connection.
    /// </summary>
    [Guid("e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f")]
    public class EndPlateLibCmd : LibCommandItem<EndPlateData>
    {
        /// <summary>
        /// Static, so one plate sub-library is shared by every EndPlateLibCmd instance; it adds the
        /// connection type, size method and thickness properties that MyValidate,
        /// CleanUpDefaultValues and GetPropertyMap later read through its ConnectionTypeProperty,
        /// SizeMethod and ThicknessProp ids.
        /// </summary>
        private static EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01);

        /// <summary>
        /// Shared bolt sub-library that supplies the older anchoring properties; FromCM fills it
        /// from cmdData.Anchoring, and MyValidate shows it only for the Bolts connection type.
        /// </summary>
        private static ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());

        /// <summary>
        /// Shared second bolt sub-library holding fastening data; ToCM writes cmdData.Fastening
        /// only when IsFromOpenModel reports that the stored data came through it.
        /// </summary>
        private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(SyneLin.OpenModel.Parameters.PolarInputType.Angle, 0);

        /// <summary>
        /// Shared weld sub-library that owns the web weld and plate weld properties
        /// (WeldSubLib.myID.WeldData and PlateWeld) next to this class's own flange weld property.
        /// </summary>
        private static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

        public EndPlateLibCmd(IConnectionEditorContextProvider contextProvider)
          : base(contextProvider, null)
        {
            // The units provider is created only when none is present yet, so an existing provider
            // is kept.
            if (myUnitsProvider == null)
            {
                myUnitsProvider = new UnitsProvider();
            }
        }

        /// <summary>
        /// Identifiers of the different command properties.
        /// </summary>
        public enum myID
        {
            /// <summary>
            /// Identifier of the main group.
            /// </summary>
            MainGroup = 0,

            /// <summary>
            /// Identifier of Member 1.
            /// </summary>
            Member1 = 1,

            /// <summary>
            /// Identifier of Member 2.
            /// </summary>
            Member2 = 2,

            /// <summary>
            /// Identifier of Related member.
            /// </summary>
            RelatedMember = 3,

            /// <summary>
            /// Identifier of shape group.
            /// </summary>
            ShapeGroup = 4,

            /// <summary>
            /// Identifier of CreateNotch property.
            /// </summary>
            CreateNotch = 5,

            /// <summary>
            /// Identifier of NotchOffset property.
            /// </summary>
            NotchOffset = 6,

            /// <summary>
            /// Identifier of Related plate.
            /// </summary>
            RelatedPlate = 7,

            /// <summary>
            /// Identifier of RelatedItemType property.
            /// </summary>
            RelatedItemType = 8,

            /// <summary>
            /// Identifier of the weld group.
            /// </summary>
            WeldGroup = 9,

            /// <summary>
            /// Identifier of WeldDataMemberFlanges.
            /// </summary>
            WeldDataMemberFlanges = 10,

            /// <summary>
            /// Identifier of Version.
            /// </summary>
            Version = 11,

            /// <summary>
            /// Identifier of RemainingPart.
            /// </summary>
            RemainingPart1 = 12,

            /// <summary>
            /// Identifier of IsBackingPlate.
            /// </summary>
            IsBackingPlate = 13,

            /// <summary>
            /// Identifier of BackinPlateThickness.
            /// </summary>
            BackingPlateThickness = 14,

            /// <summary>
            /// Identifier of BackingPlateOffset.
            /// </summary>
            BackingPlateOffset = 15,

            /// <summary>
            /// Identifier of BackingPlateOffsetTop.
            /// </summary>
            BackingPlateOffsetTop = 16,

            /// <summary>
            /// Identifier of BackingPlateOffsetBottom.
            /// </summary>
            BackingPlateOffsetBottom = 17,

            /// <summary>
            /// Identifier of BackingPlateGroup.
            /// </summary>
            BackingPlateGroup = 18,

            /// <summary>
            /// Identifier of RelatedEntity.
            /// </summary>
            RelatedEntity = 19,
        }

        /// <summary>
        /// Registers every property of the command under its myID value or a sub-library id; the
        /// default values set here are the ones later replaced by CleanUpDefaultValues and by
        /// FromCM.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // Saved wizard settings supply the default weld material; when there is no data
            // context they are discarded below, and the flange weld then gets a null material.
            WizardSettings wizardSettings = SettingsStorage.ReadData<WizardSettings>(null);

            PreferredRounding preferredRounding = PreferredRounding.Default;
            if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
            {
                CodeType codeType = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;

                // Settings saved for another design code are replaced by that code's defaults, so
                // the weld material always matches the current code.
                if (wizardSettings == null || codeType != wizardSettings.DesignCode)
                {
                    wizardSettings = WizardSettings.Default(codeType);
                }

                // The context's rounding then snaps default lengths, such as the notch offset and
                // backing plate offset, to the closest preferred size; without a context
                // PreferredRounding.Default is used.
                preferredRounding = myContextProvider.ActualContext.Rounding;
            }
            else
            {
                wizardSettings = null;
            }

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_EndPlateHeader, string.Empty);

            def.AddObject<SelectOpCmdProp>((int)myID.Member1, ConModeler.Properties.Resources.Member + " 1", ConModeler.Properties.Resources.Cmd_EndPlateMember1TT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            def.AddObject<SelectOpCmdProp>((int)myID.Member2, ConModeler.Properties.Resources.Member + " 2", ConModeler.Properties.Resources.Cmd_EndPlateMember2TT, new SelectOpCmdProp(), true, TypeUnit.None, null);

            // Remaining part starts at MemberLeft; MyValidate hides it unless a member id carries
            // the PLUS_OFFSET_ID bit.
            def.AddEnum<AddedMemberPartCode>((int)myID.RemainingPart1, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPart, ConModeler.Properties.Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.MemberLeft, LibCmdDefines.AddedMemberPartPlusMininusDefine);

            // RelatedItemType, RelatedMember and RelatedPlate are the older separate form of the
            // connected-to choice; MyValidate always hides them, and UpdateToV17 folds them into
            // RelatedEntity.
            def.AddEnum<RequiredPartType>((int)myID.RelatedItemType, ConModeler.Properties.Resources.ConnectedToType, ConModeler.Properties.Resources.ConnectedToTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);

            def.AddObject<SelectOpCmdProp>((int)myID.RelatedMember, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.Cmd_EndPlateRelatedToMemTT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            def.AddObject<SelectOpCmdProp>((int)myID.RelatedPlate, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.Cmd_EndPlateRelatedToPlateTT, new SelectOpCmdProp(), true, TypeUnit.None, null);
            // RelatedEntity is the combined connected-to selector; it starts on Beam, and the
            // serialized list of allowed part types is passed as its extra data.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity, ConModeler.Properties.Resources.ConnectedTo, ConModeler.Properties.Resources.ConnectedTo, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            // The plate sub-library adds its own properties here, with the connection type
            // tooltip.
            basicPlateData.AddMyDefine(def, ConModeler.Properties.Resources.Cmd_EndPlateConnectionTypeTT, myContextProvider.ActualContext, myUnitsProvider);

            def.AddBool((int)myID.CreateNotch, ConModeler.Properties.Resources.Notch, ConModeler.Properties.Resources.NotchTT, false);

            // The notch offset default is 0.01 snapped to the closest default size for the current
            // rounding; MyValidate shows it only while CreateNotch is true.
            def.AddDouble((int)myID.NotchOffset, ConModeler.Properties.Resources.NotchOffset, ConModeler.Properties.Resources.NotchOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(0.01, preferredRounding), TypeUnit.Length);

            def.AddGroupe((int)myID.BackingPlateGroup, ConModeler.Properties.Resources.BackingPlateGroup, string.Empty);
            def.AddBool((int)myID.IsBackingPlate, ConModeler.Properties.Resources.BackingPlateCreate, ConModeler.Properties.Resources.Cmd_Splice_BackingPlateTT, false);
            // The backing plate thickness default is a plate profile built from the string "0";
            // MyValidate checks this value whenever IsBackingPlate is set.
            def.AddObject<PlateMprlData>((int)myID.BackingPlateThickness, ConModeler.Properties.Resources.ThicknessCaption, ConModeler.Properties.Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length, null);
            def.AddDouble((int)myID.BackingPlateOffset, ConModeler.Properties.Resources.Cmd_Splice_BackingPlateOffset, ConModeler.Properties.Resources.Cmd_Splice_BackingPlateOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(0.005, preferredRounding), TypeUnit.Length);
            def.AddDouble((int)myID.BackingPlateOffsetTop, ConModeler.Properties.Resources.BackingPlateOffsetTop, ConModeler.Properties.Resources.BackingPlateOffsetTopTT, 0.0, TypeUnit.Length);
            def.AddDouble((int)myID.BackingPlateOffsetBottom, ConModeler.Properties.Resources.BackingPlateOffsetBottom, ConModeler.Properties.Resources.BackingPlateOffsetBottomTT, 0.0, TypeUnit.Length);

            // Both bolt sub-libraries register their properties for the Anchor fastener kind;
            // which set is shown is decided later by MyValidate.
            boltsData.AddMyDefine(def, Fastener.Anchor, preferredRounding);

            boltsData3.AddMyDefine(def, Fastener.Anchor, -0.03, -0.03, preferredRounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight);

            def.AddGroupe((int)myID.WeldGroup, ConModeler.Properties.Resources.WeldsGroup, string.Empty);
            // The flange weld defaults to a double fillet of size 0; CleanUpDefaultValues later
            // replaces type and size from the model.
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges, ConModeler.Properties.Resources.FlangesCaption, ConModeler.Properties.Resources.FlangesWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0, Material = wizardSettings == null ? null : wizardSettings.DefaultWeldingMaterial.IdMprl }, true, TypeUnit.None, null);
            // The weld sub-library adds the web weld (double fillet by default) and the plate weld
            // (fillet by default) with their captions and tooltips.
            weldData.AddMyDefine(def, WeldTypeCode.DoubleFillet, ConModeler.Properties.Resources.WebsCaption, WeldTypeCode.FilletWeld, ConModeler.Properties.Resources.PlateCaption, ConModeler.Properties.Resources.WebsWeldTT, ConModeler.Properties.Resources.EndPlateWeldTT, true, myContextProvider.ActualContext);

            // Version is a hidden internal value: FromCM writes 1 here and MyValidate always hides
            // it.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <summary>
        /// CleanUp default values of current item data.
        /// </summary>
        /// <param name="libData">Item data which is CleanUp.</param>
        /// <param name="context">Actual IConnectionEditorContext - for reading input data.</param>
        /// <param name="pDSettings">Actual settings.</param>
        /// <param name="cleanup">If <see langword="true"/> clean values for all other operations is performed, otherwise nothing is cleanup.</param>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // dataWS may stay null; it is only passed on to WriteWeld, while the other context
            // members used below are read directly.
            ConnectionDataContract dataWS = null;
            if (context != null)
            {
                dataWS = context.DataWs;
            }

            // The metric check chooses between the two default weld sizes and the two default
            // plate thicknesses below.
            bool isMetric = pDSettings.PreferredRounding == PreferredRounding.Metric;
            int currentOperationId = GetOperationID(libData); // Get Operation Id which will be change

            // Only beams whose operation id matches the current operation according to
            // CheckBeamOperationId are searched for Member 1 and for a related beam.
            List<IConnectedBeam> conBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // read values from required inputs
            var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            // When no beam matches Member 1, mainBeam is null, isRHS is false, and bearingPlate is
            // null, so the defaults for an open section apply.
            IConnectedBeam mainBeam = conBeams.Find(b => b.OperationId == member1.ActualId);
            bool isRHS = mainBeam?.IsHollowSection() == true;
            // The first plate of the main beam is the fallback source of material and weld parent
            // when no end plate exists yet.
            IPlate bearingPlate = mainBeam?.Plates.Values.FirstOrDefault();
            List<IPlate> connectedToPlates = new List<IPlate>();
            IPlate theToPlate = null;
            var relatedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
            // For a beam target every plate of that beam counts as connected-to, and the first one
            // provides the second material; for a plate target just that plate is used.
            if (relatedEntity.PartType == RequiredPartType.Beam)
            {
                var p = conBeams.Find(b => b.OperationId == relatedEntity.ActualId);
                var relatedToPlate = p?.Plates?.Values;
                if (relatedToPlate != null)
                {
                    connectedToPlates.AddRange(relatedToPlate);
                }

                theToPlate = connectedToPlates.FirstOrDefault();
            }
            else if (relatedEntity.PartType == RequiredPartType.Plate)
            {
                var p = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(b => b.OperationId == relatedEntity.ActualId);
                theToPlate = p;
                connectedToPlates.Add(theToPlate);
            }

            double newFlangeWeldSize;
            double newWebWeldSize;
            double newPlateWeldSize;
            // All three weld sizes start at the same default, 0.004 for metric rounding and
            // 0.00635 otherwise; for example, a metric setting with cleanup false writes 0.004 for
            // the flange, web and plate welds.
            newFlangeWeldSize = newWebWeldSize = newPlateWeldSize = isMetric ? 0.004 : 0.00635;
            // For a hollow section no flange weld type is preset and the web weld is a single
            // fillet; for other sections both start as double fillets.
            WeldDataCmdProp.WeldTypeCode newFlangeWeldType = isRHS ? WeldDataCmdProp.WeldTypeCode.NotSpecified : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            WeldDataCmdProp.WeldTypeCode newWebWeldType = isRHS ? WeldDataCmdProp.WeldTypeCode.Fillet : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
            WeldDataCmdProp.WeldTypeCode newPlateWeldType = WeldDataCmdProp.WeldTypeCode.Fillet;

            IPlate epPlate = null;
            // Only with cleanup true are the actual plate and welds of the operation read from the
            // model; InitializeOperation passes false, so it writes only the defaults above.
            if (cleanup)
            {
                // clean up operations
                epPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.MainEndPlate);
                // Item1 of the returned tuple is the set of welds that belong to this operation
                // and this end plate.
                IEnumerable<IWeld> welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, epPlate).Item1;

                // For each weld the first connected part that is not the main end plate is taken
                // as an IPlate; a weld is kept as a web weld only when that part is a plate whose
                // IsFlange is false, and a part that is not an IPlate gives null and is dropped.
                // The query is deferred and runs again at each enumeration.
                IEnumerable<IWeld> notEpWelds = welds.Select(p => new { p, p.ConnectedParts })
                    .Select(a => new { a, notEp = a.ConnectedParts?.FirstOrDefault(d => !(d is IPlate cp && cp.PartType == ConnectionPartType.MainEndPlate)) as IPlate })
                    .Where(a => a.notEp?.IsFlange() == false).Select(a => a.a.p);

                (newWebWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, notEpWelds);
                // Every web weld gets the single size computed from the whole group, so the group
                // shares one size.
                notEpWelds?.ForEach(w => w.Size = newWebWeldSize);
                var notEpWeldExample = notEpWelds?.FirstOrDefault();
                if (notEpWeldExample != null)
                {
                    // For a hollow section the type comes from a clone positioned by
                    // SetWeldPosition against the main beam, so the model weld itself is not
                    // repositioned; otherwise the model weld's type is taken as is.
                    if (isRHS)
                    {
                        var notEpWeldClone = notEpWeldExample.Clone();
                        WeldTools.SetWeldPosition(notEpWeldClone, mainBeam);
                        newWebWeldType = notEpWeldClone.WeldType;
                    }
                    else
                    {
                        newWebWeldType = notEpWeldExample.WeldType;
                    }
                }
                else
                {
                    // With no web welds in the model, size 0 and NotSpecified are written instead
                    // of the defaults.
                    newWebWeldSize = 0.0;
                    newWebWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                // weld operation where the member is welded to the plate
                var epWelds = welds.Except(notEpWelds);
                var toPlateWelds = epWelds.Where(w => w.ConnectedParts.Intersect(connectedToPlates).Any());
                var flangeWelds = epWelds.Except(toPlateWelds);
                // Plate welds are measured only for the Plate connection type; otherwise the plate
                // weld keeps the default size and the Fillet type.
                if (libData.ReadEnum<ConnectionType>((int)basicPlateData.ConnectionTypeProperty) == ConnectionType.Plate)
                {
                    (newPlateWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, toPlateWelds);
                    toPlateWelds?.ForEach(w => w.Size = newPlateWeldSize);
                    var notTopPlateWeldExample = toPlateWelds?.FirstOrDefault();
                    if (notTopPlateWeldExample != null)
                    {
                        newPlateWeldType = notTopPlateWeldExample.WeldType;
                    }
                    else
                    {
                        // No weld touching the connected-to plates means the plate weld is written
                        // as size 0 and NotSpecified.
                        newPlateWeldSize = 0.0;
                        newPlateWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }
                }

                (newFlangeWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, flangeWelds);
                // Flange welds are sized and typed the same way as the web welds, including the
                // cloned repositioning for hollow sections.
                flangeWelds?.ForEach(w => w.Size = newFlangeWeldSize);
                var flangeWeldExample = flangeWelds?.FirstOrDefault();
                if (flangeWeldExample != null)
                {
                    if (isRHS)
                    {
                        var flangeWeldClone = flangeWeldExample.Clone();
                        WeldTools.SetWeldPosition(flangeWeldClone, mainBeam);
                        newFlangeWeldType = flangeWeldClone.WeldType;
                    }
                    else
                    {
                        newFlangeWeldType = flangeWeldExample.WeldType;
                    }
                }
                else
                {
                    newFlangeWeldSize = 0.0;
                    newFlangeWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
            }

            // An existing end plate with positive thickness is rounded with the plate thickness
            // precision in "up" mode; with no plate or zero thickness, 0.012 is used for metric
            // and 0.0127 otherwise.
            double thickness = epPlate?.Thickness > 0.0 ? 
                Rounding.Mround2(epPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : 
                isMetric ? 0.012 : 0.0127;
            if (epPlate != null)
            {
                // The rounded thickness is pushed back into the model plate so that it matches the
                // value written to the data below.
                epPlate.Thickness = thickness;
            }

            // save deault values
            libData.WriteMaterial(epPlate?.Material ?? bearingPlate?.Material, connectedToPlates?.FirstOrDefault()?.Material); // Material for Breaform is default material of BearaingPlate
            libData.WritePlateThickness(thickness);
            // All three welds use the end plate, or the bearing plate as fallback, together with
            // the first connected-to plate, each under its own property id.
            libData.WriteWeld(newFlangeWeldType, newFlangeWeldSize, epPlate ?? bearingPlate, connectedToPlates?.FirstOrDefault(), dataWS, (int)myID.WeldDataMemberFlanges);
            libData.WriteWeld(newWebWeldType, newWebWeldSize, epPlate ?? bearingPlate, connectedToPlates?.FirstOrDefault(), dataWS, (int)WeldSubLib.myID.WeldData);
            libData.WriteWeld(newPlateWeldType, newPlateWeldSize, epPlate ?? bearingPlate, connectedToPlates?.FirstOrDefault(), dataWS, (int)WeldSubLib.myID.PlateWeld);
        }

        /// <summary>
        /// Initialize properties of current operation.
        /// </summary>
        /// <param name="libData">Data for input initialization.</param>
        /// <param name="cmdData">Actual opration data.</param>
        /// <param name="context">Actual context.</param>
        /// <param name="pDSettings">Actual settings.</param>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            // The operation id limits the beams to this operation, as in CleanUpDefaultValues.
            int currentOperationId = GetOperationID(libData);
            var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            List<IConnectedBeam> conBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // Both lists are ordered by operation id, so the lowest id wins: a non-continuous beam
            // is preferred for Member 1, a continuous beam is used only when no non-continuous one
            // exists, and with no beams the stored id is kept.
            List<IConnectedBeam> preConBeams = conBeams.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).ToList();
            IConnectedBeam preConBeam = preConBeams?.FirstOrDefault();
            List<IConnectedBeam> contConBeams = conBeams.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId).ToList();
            IConnectedBeam contConBeam = contConBeams?.FirstOrDefault();
            if (preConBeam != null)
            {
                member1.ActualId = preConBeam.OperationId;
            }
            else if (contConBeam != null)
            {
                member1.ActualId = contConBeam.OperationId;
            }

            // Member 1 is written back as a new object carrying only the chosen id.
            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp() { ActualId = member1.ActualId });

            var member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member2);

            var relatedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
            // A related beam is chosen only when there are at least two beams; with one beam
            // RelatedEntity is left unchanged.
            if (conBeams.Count > 1)
            {
                IConnectedBeam nonMainBeam;
                // set visible bool to filter setting if there is more tham 2 beams in connection
                if (conBeams.Count == contConBeams.Count)
                {
                    nonMainBeam = contConBeams.Find(b => b.OperationId != member1.ActualId);
                }
                else if (conBeams.Count == preConBeams.Count)
                {
                    nonMainBeam = preConBeams.Find(b => b.OperationId != member1.ActualId);
                }
                else
                {
                    nonMainBeam = contConBeam;
                }

                relatedEntity.ActualId = nonMainBeam.OperationId;
                // RelatedEntity is rewritten with the Beam part type, which also resets a plate
                // target to a beam target.
                libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = relatedEntity.ActualId, PartType = RequiredPartType.Beam });
            }

            // call calculate paramameters
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Returns false with ret.Message when the plate data or the backing plate thickness fails;
        /// otherwise it fills ret.UnVisibility and sets ret.ResData to the data when a change is
        /// reported.
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool changeData = false;
            string message;
            int ConnectionTemplateClickPlaneID = GetOperationID(data);

            // Member 1 item
            var member1 = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
            // Member 2 is filtered with Member 1 passed in, and the connected-to beam with both
            // members, so the selection filters depend on the earlier choices.
            LibCmdTools.SetFilterForBeam(data, context, ConnectionTemplateClickPlaneID, ret, member1, (int)myID.Member1);

            // Member 2 item
            var member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);
            LibCmdTools.SetFilterForBeam(data, context, ConnectionTemplateClickPlaneID, ret, member2, (int)myID.Member2, true, member1);

            // ConnectedTo item
            var relatedEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
            int oldActId = relatedEntity.ActualId;
            // A plate target is filtered as a plate; a beam target is filtered as a beam, with a
            // different flag when the model has exactly one beam.
            if (relatedEntity.PartType == RequiredPartType.Plate)
            {
                LibCmdTools.SetFilterForPlate(data, context, ConnectionTemplateClickPlaneID, ret, relatedEntity, (int)myID.RelatedEntity);
            }
            else
            {
                if (context.ConnectionModel.Beams?.Values.Count == 1)
                {
                    LibCmdTools.SetFilterForBeam<SelectOpCmdWithFilterSwitchProp>(data, context, ConnectionTemplateClickPlaneID, ret, relatedEntity, (int)myID.RelatedEntity, true, new SelectOpCmdProp[] { member1, member2});
                }
                else
                {
                    LibCmdTools.SetFilterForBeam<SelectOpCmdWithFilterSwitchProp>(data, context, ConnectionTemplateClickPlaneID, ret, relatedEntity, (int)myID.RelatedEntity, false, new SelectOpCmdProp[] { member1, member2});
                }
            }

            // The connected-to id before and after filtering is compared to detect a change, and
            // the flag is then set to true.
            changeData = oldActId != relatedEntity.ActualId;
            changeData = true;
            // hide unnecessary items
            ret.UnVisibility[(int)myID.RelatedItemType] = true;
            ret.UnVisibility[(int)myID.RelatedMember] = true;
            ret.UnVisibility[(int)myID.RelatedPlate] = true; // always true, because properties 'RelatedPlate' or 'RelatedMember' is in unvisiblity
            // Remaining part is shown only when Member 1 or Member 2 has the PLUS_OFFSET_ID bit
            // set; when both ids lack it the property is hidden.
            if ((member1.ActualId & LibCmdTools.PLUS_OFFSET_ID) == 0 && (member2.ActualId & LibCmdTools.PLUS_OFFSET_ID) == 0)
            {
                ret.UnVisibility.Add((int)myID.RemainingPart1, true);
            }

            // End plate type in Details
            bool dataChanged = false;
            // A non-empty message from the plate sub-library stops validation at once and returns
            // false, so the later visibility and weld steps are skipped.
            message = basicPlateData.MyValidate(initialize, data, context, ret, ref dataChanged);
            if (!string.IsNullOrEmpty(message))
            {
                ret.Message = message;
                return false;
            }

            changeData |= dataChanged;
            // Notch offset is shown only when a notch is requested.
            if (!data.ReadBool((int)myID.CreateNotch))
            {
                ret.UnVisibility[(int)myID.NotchOffset] = true;
            }

            // Connection type property conditional visibility
            var connectionType = data.ReadEnum<ConnectionType>((int)basicPlateData.ConnectionTypeProperty);
            var sizeMethod = data.ReadEnum<PlateSizeMethodTypes>((int)basicPlateData.SizeMethod);
            bool isBackingPlate = data.ReadBool((int)myID.IsBackingPlate);

            // hide thickness if not used
            if (!isBackingPlate || connectionType != ConnectionType.Bolts || sizeMethod == PlateSizeMethodTypes.EN1993Auto)
            {
                ret.UnVisibility[(int)myID.BackingPlateThickness] = true;
                ret.UnVisibility[(int)myID.BackingPlateOffset] = true;
                ret.UnVisibility[(int)myID.BackingPlateOffsetTop] = true;
                ret.UnVisibility[(int)myID.BackingPlateOffsetBottom] = true;
            }

            // Only Bolts and Plate are handled; any other connection type throws, so data still
            // holding ConnectionType.Weld must be turned into Plate first, which VersionUpdate
            // does for versions below 3.
            switch (connectionType)
            {
                case ConnectionType.Bolts:
                    // For bolts the plate weld is hidden, both bolt sub-libraries validate with
                    // the current size method, and the size method property of the second one is
                    // hidden.
                    weldData.SetPlateUnvisibility(true, data, ret.UnVisibility); // hide weld of plate
                    boltsData.MyValidate(initialize, data, context, ret, sizeMethod, ref dataChanged);
                    boltsData3.MyValidate(initialize, data, context, ret, sizeMethod, ref dataChanged, false);
                    ret.UnVisibility[(int)boltsData3.SetSizeMethodID] = true;

                    // With EN1993Auto sizing the whole backing plate group and its switch are
                    // hidden.
                    ret.UnVisibility[(int)myID.BackingPlateGroup] = sizeMethod == PlateSizeMethodTypes.EN1993Auto;
                    ret.UnVisibility[(int)myID.IsBackingPlate] = sizeMethod == PlateSizeMethodTypes.EN1993Auto;
                    break;
                case ConnectionType.Plate:
                    // For a welded plate both bolt sets and the backing plate items are hidden and
                    // the plate weld is shown.
                    boltsData.HideAll(ret.UnVisibility);
                    boltsData3.HideAll(ret.UnVisibility);
                    weldData.SetPlateUnvisibility(false, data, ret.UnVisibility); // show weld of plate
                    ret.UnVisibility[(int)myID.BackingPlateGroup] = true;
                    ret.UnVisibility[(int)myID.IsBackingPlate] = true;
                    break;
                default:
                    throw new NotImplementedException("Not implemented connection type visibility.");
            }

            // Weld items conditional visibility
            weldData.MyValidate(initialize, data, context, ret, ref dataChanged);
            changeData |= dataChanged;

            if (isBackingPlate)
            {
                // The backing plate thickness is checked whenever the switch is on, even if its
                // field is hidden for the current connection type.
                message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness, myUnitsProvider);
                if (!string.IsNullOrEmpty(message))
                {
                    ret.Message = message;
                    return false;
                }
            }

            // Version is not part of gui
            ret.UnVisibility[(int)myID.Version] = true;

            if (changeData)
            {
                // ResData is set only when a change was reported, so the caller receives the
                // updated data only in that case.
                ret.ResData = data;
            }

            return true;
        }

        /// <summary>
        /// Update old versions of data.
        /// </summary>
        /// <param name="libData">Input data which is update.</param>
        /// <param name="globalVersion">Connection version of input data.</param>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            // The weld sub-library updates its own properties first, before the flange weld below
            // is copied from its web weld data.
            weldData.VersionUpdate(libData, globalVersion);
            // Version blocks are checked one by one: data at version 2 passes the first two
            // blocks, version 14 passes none of the last two, and versions 15 and 16 only get
            // UpdateToV17.
            if (globalVersion < 3)
            {
                // In version 0 Flange weld data were used as plate weld data for RHS and for IPE, HEB,... were RHS weld data.
                var savedRhsWeld = libData.ReadObject<WeldDataCmdProp>((int)WeldSubLib.myID.WeldData);
                // The Weld connection type is turned into Plate, and the web weld data is cleared
                // to NotSpecified before it is copied to the flange weld.
                if (libData.ReadEnum<ConnectionType>((int)basicPlateData.ConnectionTypeProperty) == ConnectionType.Weld)
                {
                    savedRhsWeld.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject((int)WeldSubLib.myID.WeldData, savedRhsWeld); // delete plate weld data for RHS
                    libData.WriteEnum((int)basicPlateData.ConnectionTypeProperty, ConnectionType.Plate);
                }

                var newFlangeWeld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
                // A missing flange weld object is created so that type and size can be copied into
                // it.
                if (newFlangeWeld == null)
                {
                    newFlangeWeld = new WeldDataCmdProp();
                }

                // The flange weld takes the type and size of the old web weld data; its material
                // is left as stored.
                newFlangeWeld.WeldType = savedRhsWeld.WeldType;
                newFlangeWeld.Size = savedRhsWeld.Size;
                libData.WriteObject((int)myID.WeldDataMemberFlanges, newFlangeWeld);
            }

            if (globalVersion < 14)
            {
                var sizeMethod = libData.ReadEnum<PlateSizeMethodTypes>((int)basicPlateData.SizeMethod);
                // Before version 14 the older anchoring data is converted to fasteners in place,
                // with the plate size method as input.
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, sizeMethod, Fastener.Anchor);
            }

            if (globalVersion < 17 && globalVersion > 14)
            {
                UpdateToV17(libData);
            }
        }

        /// <summary>
        /// Update an input data to actual version with a composite related entity.
        /// </summary>
        /// <param name="libData">Input data which is updated.</param>
        public static void UpdateToV17(LibItemData libData)
        {
            // Picks the id from RelatedMember or RelatedPlate according to RelatedItemType; any
            // other type gives -1.
            var relatedMem = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
            var relatedPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedPlate);
            var relatedType = libData.ReadEnum<RequiredPartType>((int)myID.RelatedItemType);
            int actId = -1;
            if (relatedType == RequiredPartType.Beam)
            {
                actId = relatedMem.ActualId;
            }

            if (relatedType == RequiredPartType.Plate)
            {
                actId = relatedPlate.ActualId;
            }

            SelectOpCmdWithFilterSwitchProp relatedEntity = new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = relatedType,
                ActualId = actId,
            };

            // The combined RelatedEntity is written while the older properties stay in place.
            libData.WriteObject((int)myID.RelatedEntity, relatedEntity);
        }
        
        /// <summary>
        /// Convert from CCmd data to connection input data.
        /// </summary>
        /// <param name="libData">Input data which is filled from CCmd data.</param>
        /// <param name="cmdData">Data including parameters of last run of CCmd of connection.</param>
        /// <param name="context">Actual IConnectionEditorContext - for reading input data - not null.</param>
        public override void FromCM(LibItemData libData, EndPlateData cmdData, IConnectionEditorContext context)
        {
            // FromCM always writes version 1 into the data it builds.
            libData.WriteInt((int)myID.Version, 1);
            WeldDataCmdProp newFlangeWeld;
            // A non-empty RelatedPlate path means a plate target: the path is split into member
            // and operation ids and joined by GetIdentifier, and both the combined RelatedEntity
            // and the older RelatedPlate and RelatedItemType are written so the two forms agree.
            if (!string.IsNullOrEmpty(cmdData.RelatedPlate))
            {
                uint memberId; uint operationId;
                ConnectionTemplatesTools.ParsePartOperationId(cmdData.RelatedPlate, out memberId, out operationId);
                libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = (int)ConnectionModelTools.GetIdentifier(memberId, operationId), PartType = RequiredPartType.Plate });
                libData.WriteObject((int)myID.RelatedPlate, new SelectOpCmdProp() { ActualId = (int)ConnectionModelTools.GetIdentifier(memberId, operationId) });
                libData.WriteEnum((int)myID.RelatedItemType, RequiredPartType.Plate);
            }
            else
            {
                // Otherwise the target is the related member's beam path, parsed once for
                // RelatedEntity and once for the older RelatedMember.
                libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = (int)ParseBeamPath(cmdData.RelatedMember, context), PartType = RequiredPartType.Beam });
                libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp() { ActualId = (int)ParseBeamPath(cmdData.RelatedMember, context) });
                libData.WriteEnum((int)myID.RelatedItemType, RequiredPartType.Beam);
            }

            libData.WriteObject((int)myID.Member1, new SelectOpCmdProp() { ActualId = (int)ParseBeamPath(cmdData.Member1, context) });
            libData.WriteObject((int)myID.Member2, new SelectOpCmdProp() { ActualId = (int)ParseBeamPath(cmdData.Member2, context) });

            // Remaining part
            libData.WriteEnum((int)myID.RemainingPart1, cmdData.RemainingPart1);

            // Plate details
            basicPlateData.FromCM(libData, cmdData, context);

            // Notch
            libData.WriteBool((int)myID.CreateNotch, cmdData.CreateNotch);
            libData.WriteDouble((int)myID.NotchOffset, cmdData.NotchOffset);

            // Backing plate
            libData.WriteBool((int)myID.IsBackingPlate, cmdData.IsBackingPlate);
            // The backing plate thickness is multiplied by 1000 and formatted with two decimals to
            // build the plate profile; for example 0.012 becomes "12.00".
            libData.WriteObject((int)myID.BackingPlateThickness, SimpleCssFactory.Plate_T((cmdData.BackingPlateThickness * 1000).ToString("F2")));
            libData.WriteDouble((int)myID.BackingPlateOffset, cmdData.BackingPlateOffset);
            libData.WriteDouble((int)myID.BackingPlateOffsetTop, cmdData.BackingPlateOffsetTop);
            libData.WriteDouble((int)myID.BackingPlateOffsetBottom, cmdData.BackingPlateOffsetBottom);

            // Anchoring
            boltsData.FromCM(libData, cmdData.Anchoring, context);
            // An empty Fastening object is created when only Anchoring data exists, so that the
            // second bolt sub-library always gets an object in that case.
            if (cmdData.Fastening == null && cmdData.Anchoring != null)
            {
                cmdData.Fastening = new FasteningData();
            }

            boltsData3.FromCM(libData, cmdData.Fastening, context);

            // Weld
            if (cmdData.IsWeld && cmdData.MemberWeld != null)
            {
                weldData.FromCM(libData, cmdData.MemberWeld, cmdData.PlateWeld, context);
            }

            // save flange weld properties from new version
            if (cmdData.MemberFlangesWeld == null && cmdData.MemberWeld == null)
            {
                newFlangeWeld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
            }
            else if (cmdData.MemberFlangesWeld == null)
            {
                var material = ParseMaterial(cmdData.MemberWeld.WeldMaterialName, context.DataWs);
                newFlangeWeld = new WeldDataCmdProp()
                {
                    WeldType = cmdData.MemberWeld.WeldType,
                    Size = cmdData.MemberWeld.Size,
                    Material = material,
                };
            }
            else
            {
                var material = ParseMaterial(cmdData.MemberFlangesWeld.WeldMaterialName, context.DataWs);
                newFlangeWeld = new WeldDataCmdProp()
                {
                    WeldType = cmdData.MemberFlangesWeld.WeldType,
                    Size = cmdData.MemberFlangesWeld.Size,
                    Material = material,
                };
            }

            libData.WriteObject((int)myID.WeldDataMemberFlanges, newFlangeWeld);
        }

        /// <summary>
        /// Convert to CM data from a connection input data.
        /// </summary>
        /// <param name="cmdData">CM data which is filled from input data.</param>
        /// <param name="libData">Input data which is used to fill CM data.</param>
        /// <param name="context">Actual IConnectionEditorContext - for reading input data - not null.</param>
        public override void ToCM(EndPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // The connected-to part sets exactly one of RelatedPlate and RelatedMember and clears
            // the other.
            var relatedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);

            if (relatedEntity.PartType == RequiredPartType.Plate)
            {
                cmdData.RelatedMember = null;
                cmdData.RelatedPlate = LibCmdTools.GetPlatePath(relatedEntity.ActualId, context);
            }
            else
            {
                cmdData.RelatedPlate = null;
                cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(relatedEntity.ActualId, context);
            }

            // Members whose ids do not resolve to a beam path presumably become null through
            // GetBeamPathOrNull.
            cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member1).ActualId, context);
            cmdData.Member2 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);

            // remaining part for cutting
            cmdData.RemainingPart1 = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart1);

            // Plate details
            basicPlateData.ToCM(cmdData, libData, context);

            // CreateNotchId
            cmdData.CreateNotch = libData.ReadBool((int)myID.CreateNotch);
            cmdData.NotchOffset = libData.ReadDouble((int)myID.NotchOffset);

            // Backing plate
            cmdData.IsBackingPlate = libData.ReadBool((int)myID.IsBackingPlate);
            cmdData.BackingPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness;
            cmdData.BackingPlateOffset = libData.ReadDouble((int)myID.BackingPlateOffset);
            cmdData.BackingPlateOffsetTop = libData.ReadDouble((int)myID.BackingPlateOffsetTop);
            cmdData.BackingPlateOffsetBottom = libData.ReadDouble((int)myID.BackingPlateOffsetBottom);

            // Anchoring data
            var sizeMethod = libData.ReadEnum<PlateSizeMethodTypes>((int)basicPlateData.SizeMethod);

            // Fastening is filled only when the stored bolt data came through the second
            // sub-library; otherwise it is set to null.
            if (boltsData3.IsFromOpenModel(libData))
            {
                boltsData3.ToCM(cmdData.Fastening, libData, context);
            }
            else
            {
                cmdData.Fastening = null;
            }

            // Weld
            if (cmdData.IsWeld)
            {
                weldData.ToCM(cmdData.MemberWeld, cmdData.PlateWeld, libData, context);
            }

            // save flange weld properties to CM data
            WeldDataCmdProp newFlangeWeld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
            // cmdData.MemberFlangesWeld and context.DataWs are dereferenced, so both must be
            // non-null here; the material name is looked up for the current design code.
            cmdData.MemberFlangesWeld.WeldType = newFlangeWeld.WeldType;
            cmdData.MemberFlangesWeld.Size = newFlangeWeld.Size;
            cmdData.MemberFlangesWeld.WeldMaterialName = GetWeldMaterialName(newFlangeWeld, context.DataWs.HeaderData.DesignCode);
        }

        /// <summary>
        /// Extends the base map with five entries that tie property ids to model part types, so
        /// each weld and thickness property is linked to the flange weld, web weld, end plate or
        /// top backing plate part.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            var map = base.GetPropertyMap();
            map.Add(new PropertyMapItem() { PropertyID = (int)myID.WeldDataMemberFlanges, PartType = ConnectionPartType.Weld, PropertyType = typeof(WeldDataCmdProp) });
            map.Add(new PropertyMapItem() { PropertyID = (int)WeldSubLib.myID.WeldData, PartType = ConnectionPartType.WeldWeb, PropertyType = typeof(WeldDataCmdProp) });
            // The plate weld and the plate thickness both map to the MainEndPlate part type.
            map.Add(new PropertyMapItem() { PropertyID = (int)WeldSubLib.myID.PlateWeld, PartType = ConnectionPartType.MainEndPlate, PropertyType = typeof(WeldDataCmdProp) });
            map.Add(new PropertyMapItem() { PropertyID = (int)basicPlateData.ThicknessProp, PartType = ConnectionPartType.MainEndPlate, PropertyType = typeof(PlateMprlData) });
            map.Add(new PropertyMapItem() { PropertyID = (int)myID.BackingPlateThickness, PartType = ConnectionPartType.SpliceBackingPlateTop, PropertyType = typeof(PlateMprlData) });
            return map;
        }
    }
}

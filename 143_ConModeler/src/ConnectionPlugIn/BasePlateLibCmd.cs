/*
 * Defines a base plate connection command: it declares the editable parameters, keeps their values
 * in a LibItemData keyed by myID numbers, and converts between that store and a BasePlateData.
 * CreateMyDefine registers the parameter groups with their defaults. InitializeOperation chooses
 * the column and then calls CleanUpDefaultValues to seed weld, material and thickness entries.
 * MyValidate runs while editing: it fills in missing materials, runs the sub-command checks and
 * decides which parameters are hidden. VersionUpdate migrates older stored data, and FromCM and
 * ToCM copy values in each direction, delegating plate, weld and anchor parameters to four static
 * sub-command objects shared by every instance.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using GALVENO;
    using CI.ApplicationSettings.PreDesign;
    using CI.Common;
    using CI.Geometry2D;
    using CI.Mathematics;
    using GALVENO.UI.Common;
    using SyneLin.Common;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Model.Plates;
    using SyneLin.Connections.Properties;
    using SyneLin.OpenModel.Parameters;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;
    using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

    [Guid("56f869bd-ee80-473a-ba50-ba63d11b1268")]
    public class BasePlateLibCmd : LibCommandItem<BasePlateData>
    {
        #region Methods

        public BasePlateLibCmd(IConnectionEditorContextProvider contextProvider)
               : base(contextProvider)
        {
            // myUnitsProvider is inherited from the base class; a new UnitsProvider is created
            // only when the base constructor left it null, so a provider set by the base is kept.
            this.myUnitsProvider = this.myUnitsProvider ?? new UnitsProvider();
        }

        /// <summary>
        /// CreateMyDefine
        /// </summary>
        /// <param name="def">LibItemDefine</param>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // The stored wizard settings are used only if they match the workspace design code;
            // otherwise defaults for that code replace them. With no context or workspace,
            // settings becomes null, which makes the default weld materials below null, and
            // rounding stays at 5 mm.
            var settings = SyneLin.Common.SettingsStorage.ReadData<WizardSettings>();
            PreferredRounding preferredRounding = PreferredRounding.Rounding5Mm;
            if (this.myContextProvider == null || this.myContextProvider.ActualContext.DataWs == null)
            {
                settings = null;
            }
            else
            {
                CodeType code = this.myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (settings == null || code != settings.DesignCode)
                {
                    settings = WizardSettings.Default(code);
                }

                // The context's rounding overrides the 5 mm default and feeds every
                // GetClosestDefaultSize call below.
                preferredRounding = myContextProvider.ActualContext.Rounding;
            }

            // Each item is registered under its myID value cast to int, and LibItemData stores
            // values by that number, so the numbers must stay stable for data that is already
            // stored.
            def.AddGroupe((int)myID.grMain, Resources.CmdName_BasePlateHeader, Resources.Cmd_BasePlate_TT);

            // The member selector holds the operation id of the chosen column, which
            // CleanUpDefaultValues, InitializeOperation and ToCM all read back through ActualId.
            def.AddObject<SelectOpCmdProp>((int)myID.member, Properties.Resources.MemberCaption, Properties.Resources.Cmd_BasePlate_MemberTT, new SelectOpCmdProp(), true);

            // The plate sub-command adds its own items here for the BasePlate part type, using the
            // same context and units provider.
            basicPlateData.AddMyDefine(def, PartType.BasePlate, this.myContextProvider.ActualContext, this.myUnitsProvider);

            def.AddBool((int)myID.isSymmetrical, Properties.Resources.IsSymmetricalCaption, Properties.Resources.Cmd_BasePlate_SymmetryTT, true);
            // The default is a flag combination. ToCM and MyValidate test single flags with a
            // bitwise AND or HasFlag, so any value containing Memberandinputsizes is treated as
            // symmetric sizing.
            def.AddEnum((int)myID.plateSizeMethod, Properties.Resources.PlateSizeInputMethod, Properties.Resources.PlateSizeInputMethodTT, PlateSizeMethodTypes.Memberandinputsizes | PlateSizeMethodTypes.Inputsizes, LibCmdDefines.PlateSizeDefDefine);
            // isWeld is declared but MyValidate always hides it; FromCM writes it and
            // VersionUpdate reads it by its raw number 23.
            def.AddBool((int)myID.isWeld, Properties.Resources.IsWeldedCaption, Properties.Resources.IsWeldedCaptionTT, true);

            // Geometry
            def.AddGroupe((int)myID.grShape, Properties.Resources.Cmd_BasePlate_Geometry, Properties.Resources.Cmd_BasePlate_GeometryTT);

            // Default offsets are derived by passing a base value and the preferred rounding to
            // GetClosestDefaultSize: 0.1 for top and bottom, 0.05 for the sides and 0.3 for the
            // outer radius; the inner radius defaults to 0 with no rounding.
            def.AddDouble((int)myID.top, Properties.Resources.Cmd_BasePlate_OffsetTop, Properties.Resources.Cmd_BasePlate_OffsetTopTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, preferredRounding), TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.leftSide, Properties.Resources.Cmd_BasePlate_OffsetLeft, Properties.Resources.Cmd_BasePlate_OffsetLeftTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.bottom, Properties.Resources.Cmd_BasePlate_OffsetBottom, Properties.Resources.Cmd_BasePlate_OffsetBottomTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, preferredRounding), TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.rightSide, Properties.Resources.Cmd_BasePlate_OffsetRight, Properties.Resources.Cmd_BasePlate_OffsetRightTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.OuterRadius, Properties.Resources.Cmd_PlateOuterRadius, Properties.Resources.Cmd_PlateOuterRadius, DefaultSizeHelper.GetClosestDefaultSize(0.3, preferredRounding), TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.InnerRadius, Properties.Resources.Cmd_PlateInnerRadius, Properties.Resources.Cmd_PlateInnerRadius, 0, TypeUnit.LengthInMilimeters);

            // Coordinate system for placement of base plate
            def.AddEnum((int)myID.coordinateSystem, Properties.Resources.BasePlt_CoordSys, Properties.Resources.BasePlt_CoordSysTT, CoordinateSystemType.HollowSectionBeamCoordinateSystem, LibCmdDefines.DefCoordSystTypeList);

            // Orientation and the Z rotation are stored directly; ToCM copies both without
            // conversion.
            def.AddEnum((int)myID.orientation, Properties.Resources.Cmd_BasePlate_Orientation, Properties.Resources.Cmd_BasePlate_OrientationTT, ItemOrientation.Vertical, LibCmdDefines.BasePlateOrientDefine);
            def.AddDouble((int)myID.basePlateRotationZ, Properties.Resources.Rotation, Properties.Resources.Rotation, 0, TypeUnit.Angle);

            // Two anchor sub-commands register items for Fastener.Anchors. The second uses 0.02
            // for both edge distances and a top, bottom, left and right header.
            anchoringData.AddMyDefine(def, Fastener.Anchors, preferredRounding);

            anchorsData3.AddMyDefine(def, Fastener.Anchors, 0.02, 0.02, preferredRounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight, true);

            def.AddGroupe((int)myID.WeldGroup, Properties.Resources.WeldsGroup, string.Empty);

            // The flange weld defaults to a fillet of size 0, and its material is the settings'
            // default welding material, or null when settings is null.
            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges, Properties.Resources.FlangesCaption, Properties.Resources.FlangesWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0.0, Material = settings == null ? null : settings.DefaultWeldingMaterial.IdMprl }, true);

            // Web weld items come from the shared weld sub-command. Elsewhere in this class the
            // web weld is addressed by the raw number 105, which is not a myID value.
            myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.MemberWeb, Properties.Resources.WebsCaption, Properties.Resources.WebsWeldTT, true, myContextProvider.ActualContext);

            // Foundation design
            def.AddGroupe((int)myID.grFound, Properties.Resources.Cmd_BasePlate_FoundationBlock, string.Empty);
            // The concrete selector starts with no material chosen; MyValidate and ToCM treat
            // MatId 0 as unset and fall back to the first concrete in the workspace.
            def.AddObject<MatOpCmdProp>((int)myID.concrete, Properties.Resources.Cmd_BasePlate_ConcreteGrade, Properties.Resources.Cmd_BasePlate_ConcreteGradeTT, new MatOpCmdProp { Filter = MaterialType.Concrete }, true);
            // The foundation block offset is stored as a string, not a double, with the text
            // default "0.1" and a converter type named by string. ToCM and FromCM pass the string
            // through unchanged.
            def.AddString((int)myID.foundationBlockOffset, Properties.Resources.Cmd_BasePlate_FoundBlockOffset, Properties.Resources.Cmd_BasePlate_FoundBlockOffsetTT, "0.1", TypeUnit.LengthInMilimeters, "ConModeler ConModeler.ConnectionPlugIn.View.OffsetStringConverter", "default");
            def.AddDouble((int)myID.foundationBlockHeight, Properties.Resources.Cmd_BasePlate_FoundBlockHeight, Properties.Resources.Cmd_BasePlate_FoundBlockHeightTT, 0.6, TypeUnit.LengthInMilimeters);
            def.AddEnum((int)myID.shearTransferMethod, Properties.Resources.Cmd_BasePlate_ShearForceTransfer, Properties.Resources.Cmd_BasePlate_ShearForceTransferTT, ShearForceTransferMethods.FrictionBetweenPlates, LibCmdDefines.ShearForceTransferMethodsDefine);
            // This read-only string shares the caption of the real shear transfer enum. MyValidate
            // hides it except for the TransferedVelocityBeam contact type, where it replaces the
            // enum and ToCM forces Anchors.
            def.AddString((int)myID.shearTransferMethodFake, Properties.Resources.Cmd_BasePlate_ShearForceTransfer, Properties.Resources.Cmd_BasePlate_ShearForceTransferTT, Resources.Anchors);
            def.AddObject<CssOpCmdProp>((int)myID.shearIronCssName, Properties.Resources.Cmd_BasePlate_ShearIronCss, Properties.Resources.Cmd_BasePlate_ShearIronCss, new CssOpCmdProp(), true, TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.shearIronLength, Properties.Resources.Cmd_BasePlate_ShearIronLength, Properties.Resources.Cmd_BasePlate_ShearIronLengthTT, 0.1, TypeUnit.LengthInMilimeters);
            // The shear iron position is a PointClass; ToCM casts it to System.Windows.Point and
            // FromCM casts back.
            def.AddObject<PointClass>((int)myID.ShearIronPosition, Properties.Resources.ShearIronPosition, Properties.Resources.ShearIronPositionTT, new PointClass(), false, TypeUnit.LengthInMilimeters);
            def.AddDouble((int)myID.ShearIronRotation, Properties.Resources.ShearIronRotation, Properties.Resources.ShearIronRotationTT, 0, TypeUnit.Angle);
            def.AddEnum((int)myID.mortarJoint, Properties.Resources.FoundationConctactType, Properties.Resources.FoundationConctactTypeTT, BasePlateContactType.ContactOnConcrete, LibCmdDefines.BasePlateContactTypeDefine);
            def.AddDouble((int)myID.mortarJointThickness, Properties.Resources.MortarJointThickness, Properties.Resources.MortarJointThicknessTT, 0.03, TypeUnit.LengthInMilimeters);
            // Both shear lug welds default to a double fillet of size 0 with the same
            // settings-based material as the flange weld.
            def.AddObject<WeldDataCmdProp>((int)myID.ShearLugFlangesWeld, Properties.Resources.ShearLugFlangesWeld, Properties.Resources.ShearLugFlangesWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0.0, Material = settings == null ? null : settings.DefaultWeldingMaterial.IdMprl }, true);
            def.AddObject<WeldDataCmdProp>((int)myID.ShearLugWebsWeld, Properties.Resources.ShearLugWebsWeld, Properties.Resources.ShearLugWebsWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0.0, Material = settings == null ? null : settings.DefaultWeldingMaterial.IdMprl }, true);

            //// version
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <summary>
        /// CleanUpDefaultValues
        /// </summary>
        /// <param name="libData">LibItemData</param>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // Without a workspace nothing is written, so libData keeps whatever values it had
            // before.
            var ctx = context?.DataWs;
            if (ctx == null)
            {
                // data cannot be used without initialization
                return;
            }

            // The 10 mm rounding flag only chooses between two sets of hard-coded fallback
            // constants below.
            bool roundedTo10 = pDSettings.PreferredRounding == PreferredRounding.Rounding10Mm;

            //// system data
            int currentOperationId = GetOperationID(libData);
            // Only beams whose operation id passes CheckBeamOperationId for this operation are
            // candidates for the column lookup.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            // Find column over which to extend the base plate
            SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.member);
            // If no beam matches the selected member, column is null, plate becomes null through
            // the null-conditional chain, and the method writes nothing.
            IConnectedBeam column = beams.Find((IConnectedBeam b) => b.OperationId == beam.ActualId);

            // Only the first plate of the column is used as the source of material and as the
            // target of the weld writes.
            IPlate plate = column?.Plates?.Values.FirstOrDefault();
            if (plate != null)
            {
                // Get current plate values
                // !!! Not use pDSettings cause of migration !!!
                double plateThickness = roundedTo10 ? 0.00635 : 0.004;
                // Both weld sizes start at the fallback thickness. With cleanup false, as called
                // from InitializeOperation, these fallbacks and the double fillet types are
                // written unchanged.
                double webWeldSize = plateThickness;
                double flangeWeldSize = plateThickness;

                double foundationBlockHeight = roundedTo10 ? 0.019049999999999997 : 0.015;

                WeldDataCmdProp.WeldTypeCode webWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
                WeldDataCmdProp.WeldTypeCode flangeWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

                // Only in cleanup mode are the real welds of this operation and column read to
                // replace the fallbacks.
                if (cleanup)
                {
                    var weldsForMember = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, column, false);
                    var webWelds = weldsForMember.webWelds;
                    var flangeWelds = weldsForMember.flangeWelds;

                    (webWeldSize, flangeWeldSize) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webWelds, flangeWelds);

                    //// Get more reliable data from the welds
                    webWelds?.ForEach(w => w.Size = webWeldSize);

                    // The web weld type is taken from the first web weld only when its numeric
                    // value is a defined WeldTypeCode. With no welds, or with an undefined value,
                    // the size is forced to 0 and the type to NotSpecified, so the size computed
                    // above is discarded.
                    var firstWeb = webWelds?.FirstOrDefault();
                    if (firstWeb != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)firstWeb.WeldType))
                    {
                        // For hollow sections the type is read from a clone after SetWeldPosition
                        // adjusts it, so the weld in the model is not changed by this lookup.
                        if (column.IsHollowSection())
                        {
                            var modifiedWeld = firstWeb.Clone();
                            WeldTools.SetWeldPosition(modifiedWeld, column);
                            webWeldType = (WeldDataCmdProp.WeldTypeCode)modifiedWeld.WeldType;
                        }
                        else
                        {
                            webWeldType = (WeldDataCmdProp.WeldTypeCode)firstWeb.WeldType;
                        }
                    }
                    else
                    {
                        webWeldSize = 0;
                        webWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // Flange welds get the computed size and the same defined-type check as web
                    // welds, without the hollow-section adjustment.
                    flangeWelds?.ForEach(w => w.Size = flangeWeldSize);
                    var firstFlange = flangeWelds?.FirstOrDefault();
                    if (firstFlange != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)firstFlange.WeldType))
                    {
                        flangeWeldType = (WeldDataCmdProp.WeldTypeCode)firstFlange.WeldType;
                    }
                    else
                    {
                        flangeWeldSize = 0;
                        flangeWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // foundation block height
                    IPlate foundationBlockPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.BasePlate);
                    // The block height is the thickness of this operation's first BasePlate-type
                    // plate, rounded up to PrecisionRoundingPltThickness by Mround2. A zero
                    // thickness falls back to the same constant used before cleanup.
                    if (foundationBlockPlate?.Thickness != null
                        && foundationBlockPlate?.Thickness != 0)
                    {
                        foundationBlockHeight = Rounding.Mround2(foundationBlockPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
                    }
                    else
                    {
                        foundationBlockHeight = roundedTo10 ? 0.019049999999999997 : 0.015;
                    }

                    // Writing the rounded height back to the plate keeps the model plate and the
                    // stored value equal.
                    if (foundationBlockPlate != null)
                    {
                        foundationBlockPlate.Thickness = foundationBlockHeight;
                    }
                }

                // The web weld goes to raw number 105, which GetPropertyMap maps to a Plate part;
                // the flange weld goes to WeldDataMemberFlanges, which it maps to a Beam part.
                libData.WriteWeld(webWeldType, webWeldSize, plate, ctx, 105);
                libData.WriteWeld(flangeWeldType, flangeWeldSize, plate, ctx, (int)myID.WeldDataMemberFlanges);
                // The plate material and the block height are written under raw numbers 150 and
                // 151, which are outside myID.
                libData.WriteMaterial(plate.Material, 150);
                libData.WritePlateThickness(foundationBlockHeight, 151);
            }
        }

        /// <summary>
        /// InitializeOperation
        /// </summary>
        /// <param name="libData">LibItemData</param>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            // The as-cast yields null when cmdData is not a BasePlateData; data is only used to
            // receive ColumnPath.
            var data = cmdData as BasePlateData;

            //// system data
            int currentOperationId = GetOperationID(libData);
            // The candidate beams are restricted to this operation with the same
            // CheckBeamOperationId test as CleanUpDefaultValues.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            // Find ordered list of non-continuous members
            var columns = beams.Where((IConnectedBeam b) => !b.IsContinuous()).OrderBy((x) => x.OperationId);

            // Find column over which to extend the base plate
            SelectOpCmdProp column = libData.ReadObject<SelectOpCmdProp>((int)myID.member);

            // extremeAngle starts at 0, and beamToConnect starts as the currently selected member,
            // which the loop keeps only if no candidate wins.
            double extremeAngle = 0;
            IConnectedBeam beamToConnect = beams.Find((IConnectedBeam b) => b.OperationId == column.ActualId);

            // Find column with lowest angle (most parallel with z-axis)
            double otherAngle = 0;
            double currAngle = 0;
            // The loop runs in ascending OperationId order. Example with negated angles -10 then
            // 5: -10 beats 0 and becomes the extreme, then 5 wins because it is non-negative and
            // at least -10. Once a non-negative angle has won, negative angles are ignored; among
            // non-negatives the largest wins, and ties go to the later beam.
            foreach (IConnectedBeam currBeam in columns)
            {
                // Added members are never chosen as the column.
                if (currBeam.IsAddedMember())
                {
                    continue;
                }

                // GetAngles fills both angles by reference; only the second is used, after its
                // sign is flipped.
                ConnectedBeamTools.GetAngles(currBeam.GetToConnectionDir().Direction, ref otherAngle, ref currAngle);
                currAngle *= -1;
                if (currAngle.IsLesser(0) && extremeAngle.IsLesserOrEqual(0))
                {
                    if (currAngle.IsLesser(extremeAngle))
                    {
                        extremeAngle = currAngle;
                        beamToConnect = currBeam;
                    }
                }
                else if (currAngle.IsGreaterOrEqual(0) && currAngle.IsGreaterOrEqual(extremeAngle))
                {
                    extremeAngle = currAngle;
                    beamToConnect = currBeam;
                }
            }

            // A fresh SelectOpCmdProp carrying only ActualId is written, so other fields of the
            // previous selection are not kept.
            column.ActualId = beamToConnect.OperationId;
            libData.WriteObject((int)myID.member, new SelectOpCmdProp() { ActualId = column.ActualId });
            string path = LibCmdTools.GetBeamPath(column.ActualId, context);
            data.ColumnPath = path;

            // Passing false seeds the weld, material and height entries with fallback constants
            // only, without reading the model's welds.
            this.CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// My Validate
        /// </summary>
        /// <param name="initialize"></param>
        /// <param name="data"></param>
        /// <param name="context"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // Either change flag set by the steps below makes the method return the modified data
            // through ret.ResData at the end.
            bool hasChanged = false;
            int operationId = GetOperationID(data);

            // The placeholder shear item starts hidden; only the TransferedVelocityBeam branch
            // further down shows it again by setting its entry to null.
            ret.UnVisibility[(int)myID.shearTransferMethodFake] = true;

            // Resolve concrete material for use in calculation
            MatOpCmdProp selMaterialData = data.ReadObject<MatOpCmdProp>((int)myID.concrete);
            // An unset concrete gets the first concrete material in the workspace; if none exists,
            // MatId stays 0 and nothing is flagged as changed.
            if (selMaterialData.MatId == 0)
            {
                var mat = context.DataWs.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.Concrete);
                if (mat != null)
                {
                    selMaterialData.MatId = mat.IdMprl.Id;
                    data.WriteObject((int)myID.concrete, selMaterialData);
                    hasChanged = true;
                }
            }

            // COLUMNS
            SelectOpCmdProp member = data.ReadObject<SelectOpCmdProp>((int)myID.member);
            // The member selector is filtered for this operation, with the context's added members
            // passed in.
            data.SetFilterForBeam(context, operationId, ret, member, (int)myID.member, false, LibCmdTools.GetAddedMembers(context));

            // Basic calcData
            bool hasChProp = false;
            // A non-empty message from the plate sub-command stops validation with false before
            // any visibility rule below is applied.
            var retError = basicPlateData.MyValidate(initialize, data, context, ret, ref hasChProp);
            if (retError != null && !retError.Equals(string.Empty))
            {
                ret.Message = retError;
                return false;
            }

            // Weld setting
            var retWeld = myWeld.MyValidate(initialize, data, context, ret, ref hasChanged);
            // The weld sub-command fails on any non-null return, including an empty string, unlike
            // the plate check above.
            if (retWeld != null)
            {
                ret.Message = retWeld;
                return false;
            }

            // Anchoring
            var sizeMethod = data.ReadEnum<PlateSizeMethodTypes>((int)myID.plateSizeMethod);
            // Anchor validation only reports through hasChProp and never stops validation.
            anchoringData.MyValidate(initialize, data, context, ret, sizeMethod, ref hasChProp);
            anchorsData3.MyValidate(initialize, data, context, ret, sizeMethod, ref hasChProp, false);

            // The raw number 408 is not a myID value; it is hidden unconditionally here.
            ret.UnVisibility[408] = true;

            // Beams to extend BasePlate
            FilterSelectOpCmdProp beamFilter = FilterSelectOpCmdProp.Default;
            // Every workspace beam is listed by key and name, and the list is applied to the
            // member selector only when it has entries.
            foreach (var beamkvp in context.DataWs.Beams)
            {
                beamFilter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = beamkvp.Key, Name = beamkvp.Value.Name });
            }

            if (beamFilter.List.Count != 0)
            {
                ret.SetFiltering((int)myID.member, beamFilter);
            }

            // In symmetric sizing ToCM copies top to bottom and left to right, so the bottom and
            // right inputs are hidden.
            if (sizeMethod.HasFlag(PlateSizeMethodTypes.Memberandinputsizes))
            {
                WriteVisibility(ret.UnVisibility, (int)myID.rightSide, true);
                WriteVisibility(ret.UnVisibility, (int)myID.bottom, true);
            }

            // Extend base plate selection using coordinates system doesn't work with these plate size methods
            if ((data.ReadEnum<CoordinateSystemType>((int)myID.coordinateSystem) == CoordinateSystemType.BuiltUpSectionCentroidCoordinateSystem && sizeMethod.HasFlag(PlateSizeMethodTypes.Inputsizes))
                || (data.ReadEnum<CoordinateSystemType>((int)myID.coordinateSystem) == CoordinateSystemType.BuiltUpSectionCentroidCoordinateSystem && sizeMethod.HasFlag(PlateSizeMethodTypes.Anchordistancesinputs)))
            {
                // The built-up centroid coordinate system cannot be combined with the input-sizes
                // or anchor-distances methods. The value is reset to the hollow-section system and
                // false is returned, so the next validation passes this check.
                ret.Message = Properties.Resources.CmdErr_BasePlate_CoordSys;
                data.WriteEnum((int)myID.coordinateSystem, CoordinateSystemType.HollowSectionBeamCoordinateSystem);
                return false;
            }

            // For anchor distances all four offsets are hidden. The inner radius stays visible
            // only when the member has a U or D cross-section or cannot be found.
            if (sizeMethod.HasFlag(PlateSizeMethodTypes.Anchordistancesinputs))
            {
                var id = data.ReadObject<SelectOpCmdProp>((int)myID.member);
                var part = context.ConnectionModel.BeamByOperationId(id.ActualId);

                if (part != null
                    && part.CrossSection.CrossSectionType != GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.UCrossSection
                    && part.CrossSection.CrossSectionType != GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.DCrossSection)
                {
                    WriteVisibility(ret.UnVisibility, (int)myID.InnerRadius, true);
                }

                WriteVisibility(ret.UnVisibility, (int)myID.rightSide, true);
                WriteVisibility(ret.UnVisibility, (int)myID.bottom, true);
                WriteVisibility(ret.UnVisibility, (int)myID.top, true);
                WriteVisibility(ret.UnVisibility, (int)myID.leftSide, true);
            }
            else
            {
                // Any other size method hides both radii.
                WriteVisibility(ret.UnVisibility, (int)myID.InnerRadius, true);
                WriteVisibility(ret.UnVisibility, (int)myID.OuterRadius, true);
            }

            // The symmetry flag is hidden on every path that reaches this point.
            WriteVisibility(ret.UnVisibility, (int)myID.isSymmetrical, true);

            // Shear ironwork
            if (data.ReadEnum<ShearForceTransferMethods>((int)myID.shearTransferMethod) == ShearForceTransferMethods.ShearIronwork)
            {
                var id = data.ReadObject<CssOpCmdProp>((int)myID.shearIronCssName);
                if (id.CssId == 0)
                {
                    id.CssId = context.DataWs.CrossSections.First().Key;
                    data.WriteObject((int)myID.shearIronCssName, id);
                    ret.ResData = data;
                }
            }
            else
            {
                // Without shear ironwork every shear iron and shear lug weld item is hidden.
                ret.UnVisibility.Add((int)myID.shearIronLength, true);
                ret.UnVisibility.Add((int)myID.shearIronCssName, true);
                ret.UnVisibility.Add((int)myID.ShearIronRotation, true);
                ret.UnVisibility.Add((int)myID.ShearIronPosition, true);
                ret.UnVisibility.Add((int)myID.ShearLugFlangesWeld, true);
                ret.UnVisibility.Add((int)myID.ShearLugWebsWeld, true);
            }

            // The offset string is read and the result is discarded.
            data.ReadString((int)myID.foundationBlockOffset);

            var foundType = data.ReadEnum<BasePlateContactType>((int)myID.mortarJoint);

            // Concrete contact hides the mortar thickness. Velocity-beam transfer shows the
            // placeholder and hides the real enum and the shear iron items, matching ToCM, which
            // forces Anchors for that contact type.
            if (foundType == BasePlateContactType.ContactOnConcrete)
            {
                ret.UnVisibility[(int)myID.mortarJointThickness] = true;
            }
            else if (foundType == BasePlateContactType.TransferedVelocityBeam)
            {
                ret.UnVisibility[(int)myID.shearTransferMethodFake] = null;
                ret.UnVisibility[(int)myID.shearTransferMethod] = true;
                ret.UnVisibility[(int)myID.shearIronLength] = true;
                ret.UnVisibility[(int)myID.shearIronCssName] = true;
                ret.UnVisibility[(int)myID.ShearIronRotation] = true;
                ret.UnVisibility[(int)myID.ShearIronPosition] = true;
            }

            if (hasChanged || hasChProp)
                ret.ResData = data;

            // The version entry is always hidden; the indexer is used when the entry exists and
            // Add when it does not.
            if (ret.UnVisibility.ContainsKey((int)myID.Version))
            {
                ret.UnVisibility[(int)myID.Version] = true;
            }
            else
            {
                ret.UnVisibility.Add((int)myID.Version, true);
            }

            // The isWeld entry is hidden on every successful validation.
            ret.UnVisibility.Add((int)myID.isWeld, true);

            return true;
        }

        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            // The weld sub-command migrates its own items before the base plate migrations run.
            myWeld.VersionUpdate(libData, globalVersion);

            bool needToWriteVersion = false;

            //// Version 1
            if (globalVersion < 3)
            {
                // Data older than version 3 reads isWeld by number 23 and the web weld by 105. An
                // unwelded item gets its web weld type set to NotSpecified.
                var isWeld = libData.ReadBool(23);
                var weldData = libData.ReadObject<WeldDataCmdProp>(105);
                if (!isWeld)
                {
                    weldData.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    libData.WriteObject<WeldDataCmdProp>(105, weldData);
                }

                // The flange weld inherits the type and size of the web weld but keeps its own
                // material, and a missing entry is replaced by a new one.
                var forFlange = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges) ?? new WeldDataCmdProp();
                forFlange.WeldType = weldData.WeldType;
                forFlange.Size = weldData.Size;
                libData.WriteObject((int)myID.WeldDataMemberFlanges, forFlange);

                // Older anchor value lists are rewritten from comma to space separators.
                anchoringData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
                needToWriteVersion = true;
            }

            //// Version 14
            if (globalVersion < 14)
            {
                // When no size method is stored, ColumnSize is assumed for the fastener
                // conversion.
                var type = PlateSizeMethodTypes.ColumnSize;
                if (libData.ContainsId((int)myID.plateSizeMethod))
                    type = libData.ReadEnum<PlateSizeMethodTypes>((int)myID.plateSizeMethod);

                // The same libData is passed as both source and target, so the anchor entries are
                // converted in place.
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, type, Fastener.Anchors);

                needToWriteVersion = true;
            }

            // Either migration writes the constant 1 to Version, whatever the global version was.
            if (needToWriteVersion)
            {
                libData.WriteInt((int)myID.Version, 1);
            }
        }

        // Creates the input data for CM from WS UI data
        public override void FromCM(LibItemData libData, BasePlateData cmdData, IConnectionEditorContext context)
        {
            //// Version 1 update
            libData.WriteInt((int)myID.Version, 1);

            // Basic
            basicPlateData.FromCM(libData, cmdData, context);
            // The size method is written as given; ToCM later decides from its flags whether
            // bottom and right are mirrored.
            libData.WriteEnum((int)myID.plateSizeMethod, cmdData.PlateSizeMethod);

            // Geometry
            libData.WriteDouble((int)myID.top, cmdData.OffsetTop);
            // All four offsets are written, even in symmetric mode, where ToCM ignores the stored
            // bottom and right.
            libData.WriteDouble((int)myID.bottom, cmdData.OffsetBottom);
            libData.WriteDouble((int)myID.leftSide, cmdData.OffsetLeft);
            libData.WriteDouble((int)myID.rightSide, cmdData.OffsetRight);

            libData.WriteDouble((int)myID.InnerRadius, cmdData.InnerRadius);
            libData.WriteDouble((int)myID.OuterRadius, cmdData.OuterRadius);

            // Default foundation offset correction
            libData.WriteString((int)myID.foundationBlockOffset, cmdData.FoundationBlockOffset);
            libData.WriteDouble((int)myID.foundationBlockHeight, cmdData.FoundationBlockHeight);

            // Columns
            libData.WriteObject((int)myID.member, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ColumnPath, context) });

            // Concrete material
            var mat = libData.ReadObject<MatOpCmdProp>((int)myID.concrete);
            // The concrete name is parsed to a material id, and the other fields of the stored
            // selector are kept.
            mat.MatId = ParseMatId(cmdData.MatConcreteName, context.DataWs);
            libData.WriteObject((int)myID.concrete, mat);

            // Shear force transfer
            libData.WriteEnum((int)myID.shearTransferMethod, cmdData.ShearForceTransfer);
            // Shear iron values are written only for shear ironwork; for other methods the
            // previously stored values stay in libData.
            if (cmdData.ShearForceTransfer == ShearForceTransferMethods.ShearIronwork)
            {
                libData.WriteObject((int)myID.shearIronCssName, LibCmdTools.ParseCssId(cmdData.ShearIronCssName, context.DataWs));
                libData.WriteDouble((int)myID.shearIronLength, cmdData.ShearIronLength);
                libData.WriteObject((int)myID.ShearIronPosition, (PointClass)cmdData.ShearIronPosition);
                libData.WriteDouble((int)myID.ShearIronRotation, cmdData.ShearIronRotation);
                // Both shear lug weld materials are resolved from their names against the
                // workspace, and their types are cast by numeric value.
                var mat2 = ParseMaterial(cmdData.ShearLugFlangesWeld.WeldMaterialName, context.DataWs);
                var ShearLugFlangesWeld = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.ShearLugFlangesWeld.WeldType, Size = cmdData.ShearLugFlangesWeld.Size, Material = mat2 };
                libData.WriteObject((int)myID.ShearLugFlangesWeld, ShearLugFlangesWeld);
                var mat3 = ParseMaterial(cmdData.ShearLugWebsWeld.WeldMaterialName, context.DataWs);
                var ShearLugWebsWeld = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.ShearLugWebsWeld.WeldType, Size = cmdData.ShearLugWebsWeld.Size, Material = mat3 };
                libData.WriteObject((int)myID.ShearLugWebsWeld, ShearLugWebsWeld);
            }

            // Weld
            libData.WriteBool((int)myID.isWeld, cmdData.IsWeld);

            // Web welds are written through the weld sub-command only when welding is on and a
            // weld object is present.
            if (cmdData.IsWeld && cmdData.Weld != null)
            {
                myWeld.FromCM(libData, cmdData.Weld, context);
            }

            WeldDataCmdProp weld;
            // When no flange weld is given, the flange entry is built from the general weld
            // instead, so both get the same type, size and material.
            if (cmdData.FlangesWeld == null)
            {
                var weldMat = ParseMaterial(cmdData.Weld.WeldMaterialName, context.DataWs);
                weld = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.Weld.WeldType, Size = cmdData.Weld.Size, Material = weldMat };
            }
            else
            {
                var weldMat = ParseMaterial(cmdData.FlangesWeld.WeldMaterialName, context.DataWs);
                weld = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.FlangesWeld.WeldType, Size = cmdData.FlangesWeld.Size, Material = weldMat };
            }

            // The flange weld is always written, whatever the value of IsWeld.
            libData.WriteObject((int)myID.WeldDataMemberFlanges, weld);

            // Rotation
            libData.WriteDouble((int)myID.basePlateRotationZ, cmdData.RotationOnZ);

            // CoordSyst
            libData.WriteEnum((int)myID.coordinateSystem, cmdData.CoordSystem);

            // Orientation
            libData.WriteEnum((int)myID.orientation, cmdData.Orientation);

            // Foundation contact type
            libData.WriteEnum((int)myID.mortarJoint, cmdData.BasePlateContact);
            // The mortar thickness is written for every contact type, although MyValidate hides it
            // for concrete contact.
            libData.WriteDouble((int)myID.mortarJointThickness, cmdData.MortarJointThickness);

            // Anchors
            anchoringData.FromCM(libData, cmdData.Anchoring, context);
            // Both anchor sub-commands write their part of the data, one from Anchoring and one
            // from Fastening.
            anchorsData3.FromCM(libData, cmdData.Fastening, context);
        }

        // Takes the settings from libData and write them into the input class for CM's Calcpar
        // Creates the input data for CM from WS UI data
        public override void ToCM(BasePlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // The plate sub-command fills its shared part of cmdData first.
            basicPlateData.ToCM(cmdData, libData, context);
            var plateSizeMethod = libData.ReadEnum<PlateSizeMethodTypes>((int)myID.plateSizeMethod);
            cmdData.PlateSizeMethod = plateSizeMethod;

            // Without the symmetric flag, all four offsets are read independently. With it, top
            // 0.1 and left 0.05 give bottom 0.1 and right 0.05, whatever is stored for bottom and
            // right.
            if ((plateSizeMethod & PlateSizeMethodTypes.Memberandinputsizes) == 0)
            {
                cmdData.OffsetTop = libData.ReadDouble((int)myID.top);
                cmdData.OffsetLeft = libData.ReadDouble((int)myID.leftSide);
                cmdData.OffsetBottom = libData.ReadDouble((int)myID.bottom);
                cmdData.OffsetRight = libData.ReadDouble((int)myID.rightSide);
            }
            else
            {
                cmdData.OffsetTop = libData.ReadDouble((int)myID.top);
                cmdData.OffsetLeft = libData.ReadDouble((int)myID.leftSide);
                cmdData.OffsetBottom = cmdData.OffsetTop;
                cmdData.OffsetRight = cmdData.OffsetLeft;
            }

            // Both radii are always copied, even though MyValidate may hide one or both.
            cmdData.InnerRadius = libData.ReadDouble((int)myID.InnerRadius);
            cmdData.OuterRadius = libData.ReadDouble((int)myID.OuterRadius);

            cmdData.RotationOnZ = libData.ReadDouble((int)myID.basePlateRotationZ);

            cmdData.CoordSystem = libData.ReadEnum<CoordinateSystemType>((int)myID.coordinateSystem);

            // The offset is passed on as the stored string, with no parsing.
            cmdData.FoundationBlockOffset = libData.ReadString((int)myID.foundationBlockOffset);
            cmdData.FoundationBlockHeight = libData.ReadDouble((int)myID.foundationBlockHeight);

            cmdData.BasePlateContact = libData.ReadEnum<BasePlateContactType>((int)myID.mortarJoint);
            cmdData.MortarJointThickness = libData.ReadDouble((int)myID.mortarJointThickness);
            int matId = libData.ReadObject<MatOpCmdProp>((int)myID.concrete).MatId;
            if (matId == 0)
            {
                // Falls back to the first concrete in the workspace. If there is none, the id
                // stays 0.
                matId = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.Concrete)?.IdMprl.Id ?? 0;
            }

            // Materials are referenced as "#" followed by the numeric id, so id 12 becomes "#12";
            // with no concrete at all the result is "#0".
            cmdData.MatConcreteName = "#" + matId;
            // The column path is rebuilt from the stored operation id.
            cmdData.ColumnPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.member).ActualId, context);

            // Weld
            myWeld.ToCM(cmdData.Weld, libData, context);

            // The flange weld type is cast by numeric value from the stored WeldTypeCode to the
            // target enum.
            var flangeWeld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
            cmdData.FlangesWeld.WeldType = (WeldTypeCode)flangeWeld.WeldType;
            cmdData.FlangesWeld.Size = flangeWeld.Size;
            cmdData.FlangesWeld.WeldMaterialName = GetWeldMaterialName(flangeWeld, context.DataWs.HeaderData.DesignCode);

            cmdData.Orientation = libData.ReadEnum<ItemOrientation>((int)myID.orientation);

            // Anchors
            anchoringData.ToCM(cmdData.Anchoring, libData, context, plateSizeMethod);

            // Fastening is filled only when the anchor data comes from the open model; otherwise
            // it is set to null.
            if (anchorsData3.IsFromOpenModel(libData))
            {
                anchorsData3.ToCM(cmdData.Fastening, libData, context);
            }
            else
            {
                cmdData.Fastening = null;
            }

            // Shear transfer
            if (cmdData.BasePlateContact == BasePlateContactType.TransferedVelocityBeam)
            {
                // Velocity-beam contact forces Anchors and ignores the stored transfer method.
                cmdData.ShearForceTransfer = ShearForceTransferMethods.Anchors;
            }
            else
            {
                cmdData.ShearForceTransfer = libData.ReadEnum<ShearForceTransferMethods>((int)myID.shearTransferMethod);
                // Shear iron data, including the two lug welds, is filled only for shear ironwork,
                // using the same "#" id form as the concrete.
                if (cmdData.ShearForceTransfer == ShearForceTransferMethods.ShearIronwork)
                {
                    int cssId = libData.ReadObject<CssOpCmdProp>((int)myID.shearIronCssName).CssId;
                    cmdData.ShearIronCssName = "#" + cssId;

                    cmdData.ShearIronLength = libData.ReadDouble((int)myID.shearIronLength);
                    cmdData.ShearIronPosition = (System.Windows.Point)libData.ReadObject<PointClass>((int)myID.ShearIronPosition);
                    cmdData.ShearIronRotation = libData.ReadDouble((int)myID.ShearIronRotation);
                    LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.ShearLugFlangesWeld), cmdData.ShearLugFlangesWeld, context.DataWs.HeaderData.DesignCode);
                    LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.ShearLugWebsWeld), cmdData.ShearLugWebsWeld, context.DataWs.HeaderData.DesignCode);
                }
            }
        }

        #endregion Methods

        /// <summary>
        /// Extends the base map with the two weld properties, so the web weld under raw number 105
        /// is tied to a Plate part and the flange weld to a Beam part.
        /// </summary>
        public override System.Collections.Generic.List<PropertyMapItem> GetPropertyMap()
        {
            var properties = base.GetPropertyMap();
            properties.Add(new PropertyMapItem() { PropertyID = 105, PartType = ConnectionPartType.Plate, PropertyType = typeof(WeldDataCmdProp) });
            properties.Add(new PropertyMapItem() { PropertyID = (int)myID.WeldDataMemberFlanges, PartType = ConnectionPartType.Beam, PropertyType = typeof(WeldDataCmdProp) });
            return properties;
        }

        #region Fields

        /// <summary>
        /// The sub-commands are static, so every BasePlateLibCmd instance uses the same four
        /// objects.
        /// </summary>
        private static WeldSubLibCmd myWeld = new WeldSubLibCmd();

        private static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.02);
        private static ConnectorsSubLibCmd anchoringData = new ConnectorsSubLibCmd(new UnitsProvider());
        private static ConnectorsSubLibCmd3 anchorsData3 = new ConnectorsSubLibCmd3(PolarInputType.Polar);
        #endregion Fields

        /// <summary>
        /// Values up to OuterRadius are explicit. The following members are numbered implicitly
        /// from 28 to 33, so inserting a member among them would shift the numbers of data that is
        /// already stored.
        /// </summary>
        public enum myID
        {
            grMain = 0,
            member = 1,
            grShape = 2,
            top = 3,
            bottom = 4,
            side = 5,
            grFound = 6,
            concrete = 7,
            effDepth = 8,
            leftSide = 9,
            rightSide = 10,
            isSymmetrical = 11,
            orientation = 12,
            foundationBlockOffset = 13,
            plateSizeMethod = 14,
            shearTransferMethod = 15,
            shearIronCssName = 16,
            shearIronLength = 17,
            foundationBlockHeight = 18,
            coordinateSystem = 19,
            basePlateRotationZ = 20,
            mortarJoint = 21,
            mortarJointThickness = 22,
            isWeld = 23,
            WeldGroup = 24,
            WeldDataMemberFlanges = 25,
            Version = 26,
            OuterRadius = 27,
            InnerRadius,
            shearTransferMethodFake,
            ShearIronRotation,
            ShearIronPosition,
            ShearLugFlangesWeld,
            ShearLugWebsWeld,
        }
    }
}

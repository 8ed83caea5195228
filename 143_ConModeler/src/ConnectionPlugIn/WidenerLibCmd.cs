/*
 * Defines a column widener library command: it declares the editable parameters, fills defaults
 * when an operation is created, validates them and hides fields that do not apply, and converts
 * them between the LibItemData parameter store and ColumnWidenerData. The two static helpers,
 * plate data and weld, are shared by all instances and add their own parameters during definition,
 * validation and both conversions. InitializeOperation picks the member and the related beam or
 * plate, then calls CleanUpDefaultValues with cleanup false so that only defaults derived from the
 * selected beam are written. VersionUpdate moves stored data from versions 8 to 16 into the single
 * RelatedToEntity selection.
 */
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Resources = SyneLin.Connections.Properties.Resources;
using ResourcesPlugins = ConModeler.Properties.Resources;
using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The GUID attribute from System.Runtime.InteropServices gives this command type a fixed
    /// identifier.
    /// </summary>
    [Guid("c95777e9-c5d6-4701-97ae-cc28a9bf7ad1")]
    public class WidenerLibCmd : LibCommandItem<ColumnWidenerData>
    {
        #region Creation

        /// <summary>
        /// The member values are the integer parameter keys used with def and libData, implicitly
        /// numbered from MainGroup 0 to RelatedToEntity 16, so inserting or reordering members
        /// changes the keys of stored data. Keys 105, 150, 151 and 152 used elsewhere in this class
        /// lie outside this range.
        /// </summary>
        public enum myID
        {
            MainGroup,
            Beam,

            /// <summary>
            /// These three fields stay defined but are always hidden in MyValidate; UpdateToV17
            /// copies them into RelatedToEntity for stored data below version 17.
            /// </summary>
            BottomObjType,  // Enum
            BottomBeam,     // Beam selection
            BottomPlate,    // Plate selection

            Width,  // Width
            Height, // Height
            Offset, // Offset

            ShapeCode,      // ShapeCode
            PositionCode,   // Position
            PartsCode,      // Parts

            ShapeParam1,    // Parameters of shape
            ShapeParam2,    // Parameters of shape

            FlangeThickness,// Thickness of flange
            FlangeWidth,    // Flange width

            FlangePlateData,// Plate data

            /// <summary>
            /// Single beam-or-plate selection whose PartType decides whether the beam filter or the
            /// plate filter is applied and how its path is built.
            /// </summary>
            RelatedToEntity
        }

        /// <summary>
        /// Static, so one instance is shared by every WidenerLibCmd; the static constructor creates
        /// it with argument 0.
        /// </summary>
        private static PlateDataSubLib basicPlateData;
        private static WeldSubLibCmd myWeld;

        /// <summary>
        /// A units provider is created only when none is set yet, so an existing one is kept.
        /// </summary>
        public WidenerLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
            if (myUnitsProvider == null)
                myUnitsProvider = new SyneLin.Common.UnitsProvider();
        }

        /// <summary>
        /// Runs once before the type is first used, so both shared helpers exist before any
        /// definition, validation or conversion call.
        /// </summary>
        static WidenerLibCmd()
        {
            myWeld = new WeldSubLibCmd();
            basicPlateData = new PlateDataSubLib(0);
        }

        /// <summary>
        /// Registers every parameter with its key, caption, tooltip and default; size defaults are
        /// snapped by DefaultSizeHelper to the closest default size for the context's rounding
        /// preference.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            PreferredRounding rounding = myContextProvider.ActualContext.Rounding;

            def.AddGroupe((int)myID.MainGroup, Resources.CmdName_WidenersHeader, string.Empty);

            // Member selection; the related-object fields that follow all reuse the same caption
            // and tooltip.
            def.AddObject<SelectOpCmdProp>((int)myID.Beam, ResourcesPlugins.Cmd_Member, ResourcesPlugins.Cmd_Wid_MemTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.BottomBeam, ResourcesPlugins.Cmd_RelatedItem, ResourcesPlugins.Cmd_Wid_RelatedItemTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.BottomPlate, ResourcesPlugins.Cmd_RelatedItem, ResourcesPlugins.Cmd_Wid_RelatedItemTT, new SelectOpCmdProp(), true);
            def.AddEnum<RequiredPartType>((int)myID.BottomObjType, ResourcesPlugins.Cmd_RelatedObjType, ResourcesPlugins.Cmd_RelatedObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);
            // Defaults to a beam relation and carries the serialized list of allowed beam and
            // plate part types as extra data.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity, ResourcesPlugins.Cmd_RelatedItem, ResourcesPlugins.Cmd_Wid_RelatedItemTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, default(TypeUnit), DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            // The shared plate helper adds its own plate parameters for the ColumnWidener part
            // type.
            basicPlateData.AddMyDefine(def, PartType.ColumnWidener, myContextProvider.ActualContext, myUnitsProvider);

            def.AddEnum<ConnectionPartType>((int)myID.PartsCode, ResourcesPlugins.Cmd_CssParts, ResourcesPlugins.Cmd_Wid_CssPartsTT, ConnectionPartType.Plate, LibCmdDefines.WidenerAllowedPartsDefine);

            // Front, rear or both; the default is both.
            def.AddEnum<PositionCode>((int)myID.PositionCode, ResourcesPlugins.LocationCaption, ResourcesPlugins.Cmd_Wid_LocationTT, PositionCode.Both, LibCmdDefines.FrontRearBothDefine);

            // geometry
            def.AddDouble((int)myID.Width, ResourcesPlugins.Cmd_Width, ResourcesPlugins.Cmd_WidthTT,
                DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding), TypeUnit.mmDistance);
            // The Depth caption is used for the Height key.
            def.AddDouble((int)myID.Height, ResourcesPlugins.Cmd_Depth, ResourcesPlugins.Cmd_DepthTT,
                DefaultSizeHelper.GetClosestDefaultSize(0.08, rounding), TypeUnit.mmDistance);
                        // Offset is defined with default 0 but MyValidate always hides it.
                        def.AddDouble((int)myID.Offset, ResourcesPlugins.OffsetCaption, string.Empty, 0, TypeUnit.mmDistance);

            // width params
            def.AddEnum<PlateShapeCode>((int)myID.ShapeCode, ResourcesPlugins.ShapeCaption, ResourcesPlugins.Cmd_Wid_ShapeTT, PlateShapeCode.Rectangle, LibCmdDefines.WidenerShapeCodeDefine);

            // Used only with the FromParameters shape; MyValidate hides both shape parameters for
            // any other shape.
            def.AddDouble((int)myID.ShapeParam1, ResourcesPlugins.Cmd_Dimension_D1, ResourcesPlugins.Cmd_Dimension_D1TT,
                DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), TypeUnit.mmDistance);
            def.AddDouble((int)myID.ShapeParam2, ResourcesPlugins.Cmd_Dimension_D2, ResourcesPlugins.Cmd_Dimension_D1TT,
                DefaultSizeHelper.GetClosestDefaultSize(0.02, rounding), TypeUnit.mmDistance);
                        // Flange thickness is stored as a PlateMprlData built from the thickness
                        // text "0", not as a plain double.
                        def.AddObject<PlateMprlData>((int)myID.FlangeThickness, ResourcesPlugins.FlangeThickness, ResourcesPlugins.Cmd_Wid_FlangeThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.mmDistance);
            // The flange width is shown only when the shape code carries the
            // BLD_CHANNEL_PARAMETERS bit; the weld parameters (both sides) and an empty plate
            // editor for the flange, with no operations and zero edges, follow.
            def.AddDouble((int)myID.FlangeWidth, ResourcesPlugins.FlangeWidth, ResourcesPlugins.Cmd_Wid_FlangeWidth,
                DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding), TypeUnit.mmDistance);

            // welds
            myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.BothSides, ResourcesPlugins.AllWelds, ResourcesPlugins.AllWeldsTT, false, 
                myContextProvider.ActualContext);

            // plate editor
            def.AddObject<PlateEditorData>((int)myID.FlangePlateData, ResourcesPlugins.PlateEditor, string.Empty, new PlateEditorData
            {
                PartType = PartType.FlangeOfColumnWidener,
                Operations = new List<object>(),
                CountEdge = 0,
                IsWeldEdge = false
            }, true);
        }

        /// <summary>
        /// Writes weld, plate thickness and material defaults taken from the member selected in the
        /// Beam field. With cleanup true, it also recomputes weld sizes and plate thickness from
        /// the widener plate of this operation and writes them into the model.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            var dataWs = context?.DataWs;

            if (dataWs == null)
            {
                // Without a data workspace nothing is read or written.
                return; // no data
            }

            // True only for the Imperial rounding preference; it selects the imperial default weld
            // size and thickness over the metric ones.
            bool roudAll = pDSettings.PreferredRounding == PreferredRounding.Imperial;

            int currentOperationId = GetOperationID(libData);

            // Get available beams
            List<IConnectedBeam> availableBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            // The stored ActualId is matched against beam OperationId values, not against
            // workspace beam ids.
            SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.Beam);

            // Get the currently accented beam
            var actual = availableBeams.Find(b => b.OperationId == beam.ActualId);
            // The first plate of the selected beam is the fallback reference part for the weld and
            // the material.
            var actualBeam = actual?.Plates?.Values.FirstOrDefault();

            // If no beam matches or it has no plates, no defaults are written at all.
            if (actualBeam != null)
            {
                double widWeldSize = roudAll ? 0.00635 : 0.004;
                double pltThickness = roudAll ? 0.01905 : 0.015;
                WeldDataCmdProp.WeldTypeCode weldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

                IPlate platePart = null;

                // InitializeOperation passes false, so this block is skipped and the fixed
                // defaults with a DoubleFillet weld are written against the beam's first plate.
                if (cleanup)
                {
                    // Sizes of weld and thickness should only be reset from time to time --> cleanup == true

                    platePart = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.ColumnWidener);

                    // Get available welds
                    var widWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, platePart, true).Item1;

                    // Get and set weld size
                    (widWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, widWelds);

                    // Every weld of the operation gets the computed size, which changes the model
                    // weld objects directly.
                    widWelds?.ForEach(w =>
                    {
                        w.Size = widWeldSize;
                    });

                    // Flange - get weld type
                    var actualWenW = widWelds?.FirstOrDefault();
                    // The type comes from the first weld only when its integer value is a defined
                    // WeldTypeCode; when no welds are found, or the value is undefined, the size
                    // becomes 0 and the type NotSpecified.
                    if (actualWenW != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)actualWenW.WeldType))
                        weldType = (WeldDataCmdProp.WeldTypeCode)actualWenW.WeldType;
                    else
                    {
                        widWeldSize = 0;
                        weldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // Flange

                    pltThickness = platePart != null && platePart?.Thickness != 0 ? Rounding.Mround2(platePart.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : roudAll ? 0.01905 : 0.015;
                    // pltThickness is rounded up with Mround2 to the plate-thickness precision
                    // when a widener plate with non-zero thickness exists, otherwise it uses the
                    // unit default; the rounded value is also written back to that model plate.
                    if (platePart != null) platePart.Thickness = pltThickness;
                }

                // Keys 105, 151 and 150 are fixed parameter keys for weld, plate thickness and
                // material; the widener plate is preferred over the beam plate whenever it was
                // found.
                libData.WriteWeld(weldType, widWeldSize, platePart ?? actualBeam, dataWs, 105);
                libData.WritePlateThickness(pltThickness, 151);
                libData.WriteMaterial(platePart?.Material ?? actualBeam.Material, 150);
            }
        }

        /// <summary>
        /// Chooses the member and the related entity from the beams of this operation, writes both
        /// selections, and then writes the initial defaults.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            int prec = (int)pDSettings.PrecisionRoundingPlate;
            int precBolt = (int)pDSettings.PrecisionRoundingBoltGrid;
            int precWeldThickness = (int)pDSettings.PrecisionRoundingPltThickness;
            int precWeld = (int)pDSettings.PrecisionRoundingWeld;

            int currentOperationId = GetOperationID(libData);
            List<IConnectedBeam> availableBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.Beam);
            // set beam

            var endedBeams = availableBeams.Where(b => !ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
            // Members that are not continuous win over continuous ones, and within each group the
            // lowest OperationId wins; for example, with non-continuous beams 3 and 5 and
            // continuous beam 2, the member becomes 3.
            var firstended = endedBeams?.FirstOrDefault();

            var continuousBeams = availableBeams.Where(b => ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
            var firstContinuous = continuousBeams?.FirstOrDefault();

            // With no available beams, ActualId keeps whatever was stored before.
            if (firstended != null)
            {
                beam.ActualId = firstended.OperationId;
            }
            else if (firstContinuous != null)
            {
                beam.ActualId = firstContinuous.OperationId;
            }

            // A fresh selection object is written carrying only ActualId.
            libData.WriteObject((int)myID.Beam, new SelectOpCmdProp
            {
                ActualId = beam.ActualId
            });

            availableBeams.Find(b => b.OperationId == beam.ActualId);

            var widenerPartType = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // With exactly one beam, the first model plate that does not belong to that beam
            // becomes the related entity if it has no Assembly. Otherwise the relation falls back
            // to that same beam.
            if (availableBeams.Count == 1)
            {
                IConnectedBeam onlyBeam = availableBeams[0];
                // When no such plate exists, FirstOrDefault returns a default key/value pair whose
                // Value is null, which leads to the beam fallback.
                IPlate relatedPlate = context.ConnectionModel.AllPlates.Where(plt => !onlyBeam.Plates.Values.Contains(plt.Value)).FirstOrDefault().Value;
                
                if (relatedPlate != null && relatedPlate.Assembly == null)
                {
                    widenerPartType.ActualId = relatedPlate.OperationId;
                    widenerPartType.PartType = RequiredPartType.Plate;
                }
                else
                {
                    if (firstended != null)
                        widenerPartType.ActualId = firstended.OperationId;
                    else if (firstContinuous != null)
                        widenerPartType.ActualId = firstContinuous.OperationId;
                }
            }
            else
            {
                // With several beams and a non-continuous member, the first continuous beam is
                // preferred; without continuous beams, the next non-continuous one is used. For
                // example, with non-continuous beams 3 and 5 only, member 3 relates to 5.
                if (beam.ActualId == firstended?.OperationId)
                {
                    if (continuousBeams.Any())
                    {
                        widenerPartType.ActualId = firstContinuous?.OperationId ?? widenerPartType.ActualId;
                    }
                    else
                    {
                        widenerPartType.ActualId = endedBeams.First(b => !(b.OperationId == firstended.OperationId))?.OperationId ?? widenerPartType.ActualId;
                    }
                }
                else if (beam.ActualId == firstContinuous?.OperationId)
                {
                    // A continuous member relates to the next continuous beam when there are at
                    // least two, otherwise to the first non-continuous beam, or keeps its previous
                    // id.
                    if (continuousBeams.Count() > 1)
                    {
                        widenerPartType.ActualId = continuousBeams.First(b => !(b.OperationId == firstContinuous.OperationId))?.OperationId ?? widenerPartType.ActualId;
                    }
                    else
                    {
                        widenerPartType.ActualId = firstended?.OperationId ?? widenerPartType.ActualId;
                    }
                }
            }
            // Only ActualId is copied into the stored object; the PartType chosen above is used
            // just below to build the path.
            libData.WriteObject((int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp
            {
                ActualId = widenerPartType.ActualId
            });

            // The path stays empty when the part type is neither Beam nor Plate.
            string path = "";
            if (widenerPartType.PartType == RequiredPartType.Beam)
            {
                path = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
            } else if(widenerPartType.PartType == RequiredPartType.Plate)
            {
                path = LibCmdTools.GetPlatePath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
            }

            // Rewrites RelatedToEntity from the built path.
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, path, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            // With cleanup false, no model welds or plate thicknesses are changed during
            // initialization.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Returns false with ret.Message when the weld helper reports a message or the flange
        /// thickness fails validation; otherwise it sets filters and hidden fields and returns
        /// true.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // An ActualId of 0 means no member has been chosen yet; it is then replaced by the Id
            // of the first workspace beam and written back below.
            SelectOpCmdProp beam1 = data.ReadObject<SelectOpCmdProp>((int)myID.Beam);
            int currentOperationId = GetOperationID(data);

            // Get a beam
            if (beam1.ActualId == 0)
                beam1.ActualId = context.DataWs.Beams.First().Value.Id;

            SelectOpCmdWithFilterSwitchProp widPart = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);

            // On initialization, any Slot plate in the model switches the relation to plates.
            if (initialize && context.ConnectionModel != null)
            {
                if(context.ConnectionModel.Parts.Values.OfType<IPlate>().FirstOrDefault(p => p.PartType == ConnectionPartType.Slot) != null)
                {
                    widPart.PartType = RequiredPartType.Plate;
                }
            }

            // Any part type other than Beam uses the plate filter.
            if (widPart.PartType == RequiredPartType.Beam)
            {
                LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, widPart, (int)myID.RelatedToEntity);
            } else
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, widPart, (int)myID.RelatedToEntity);
            }

            FilterSelectOpCmdProp res = FilterSelectOpCmdProp.Default;
            // The member filter lists every beam in the connection model, not only the beams of
            // this operation.
            res.List.AddRange(context.ConnectionModel.Beams.Values.Select(b => new FilterSelectOpCmdProp.Rec() { Id = b.OperationId, Name = b.Name, EntityType = EntityType.ConnectedBeam}));

            ret.SetFiltering((int)myID.Beam, res);

            data.WriteObject((int)myID.Beam, beam1);

            // The three related-object fields are always hidden; RelatedToEntity is used in their
            // place.
            ret.UnVisibility.Add((int)myID.BottomObjType, true);
            ret.UnVisibility.Add((int)myID.BottomBeam, true);
            ret.UnVisibility.Add((int)myID.BottomPlate, true);

            #region Flex

            //PlateData

            bool plateOK = true;
            // The plate helper validates its own parameters and adds to the same result.
            basicPlateData.MyValidate(initialize, data, context, ret, ref plateOK);

            bool weldOk = true;
            // A non-null weld message ends validation with false before the geometry checks.
            string message = myWeld.MyValidate(initialize, data, context, ret, ref weldOk);
            if (message != null)
            {
                ret.Message = message;
                return false;
            }

            // ResData is set only when the weld helper reports success.
            if (weldOk)
            {
                ret.ResData = data;
            }

            #endregion

            #region Cover Plates

            // The flange plate editor is always hidden.
            ret.UnVisibility.Add((int)myID.FlangePlateData, true);

            #endregion

            #region Geometry

            ret.UnVisibility.Add((int)myID.Offset, true);

            PlateShapeCode shapeCode = data.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
            // The shape parameters are shown only for the FromParameters shape.
            if(shapeCode != PlateShapeCode.FromParameters)
            {
                ret.UnVisibility.Add((int)myID.ShapeParam1, true);
                ret.UnVisibility.Add((int)myID.ShapeParam2, true);
            } 

            // Bitwise test: the flange fields are shown, and their thickness is validated, only
            // when the shape code contains the BLD_CHANNEL_PARAMETERS bit.
            if ((shapeCode & PlateShapeCode.BLD_CHANNEL_PARAMETERS) == 0)
            {
                ret.UnVisibility.Add((int)myID.FlangeThickness, true);
                ret.UnVisibility.Add((int)myID.FlangeWidth, true);
            }
            else
            {
                string message2 = PlateDataSubLib.ValidatePlateThickness(
                    data.ReadObject<PlateMprlData>((int)myID.FlangeThickness).Thickness, myUnitsProvider);

                if (!string.IsNullOrEmpty(message2))
                {
                    ret.Message = message2;
                    return false;
                }
            }


            #endregion


            return true;
        }

        #region Version Update

        /// <summary>
        /// The weld helper migrates its data first. Stored data below version 8 has the plate
        /// editor under key 152 set to the ColumnWidener part type, and data from versions 8 to 16
        /// is moved into RelatedToEntity.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            myWeld.VersionUpdate(libData, globalVersion);
            if (globalVersion < 8)
            {
                var plateData = libData.ReadObject<PlateEditorData>(152);
                if (plateData != null)
                {
                    plateData.PartType = PartType.ColumnWidener;
                    libData.WriteObject(152, plateData);
                }
            }
            // Both bounds are exclusive, so versions 8 to 16 are migrated and versions below 8 are
            // not.
            if (globalVersion < 17 && globalVersion > 7)
            {
                UpdateToV17(libData);
            }
        }

        /// <summary>
        /// Loads ColumnWidenerData into the parameter store, starting with the plate helper's
        /// fields.
        /// </summary>
        public override void FromCM(LibItemData libData, ColumnWidenerData cmdData, IConnectionEditorContext context)
        {
            basicPlateData.FromCM(libData, cmdData, context);

            libData.WriteObject((int)myID.Beam, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.ColumnPath, context) });
            // The same connected plate path fills both the three related-object fields and
            // RelatedToEntity.
            LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.ConnectedPlatePath, (int)myID.BottomBeam, (int)myID.BottomPlate, (int)myID.BottomObjType);
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.ConnectedPlatePath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            libData.WriteDouble((int)myID.Width, cmdData.Width);
            libData.WriteDouble((int)myID.Height, cmdData.Height);
            libData.WriteDouble((int)myID.Offset, cmdData.Offset);

            libData.WriteEnum<PositionCode>((int)myID.PositionCode, cmdData.PositionCode);
            libData.WriteEnum<ConnectionPartType>((int)myID.PartsCode, (ConnectionPartType)cmdData.SegmentPartCode);

            libData.WriteEnum<PlateShapeCode>((int)myID.ShapeCode, cmdData.WidenerShapeCode);

            // Without the channel bit, the two shape values go to the shape parameters. With it,
            // ShapeParam1 becomes the flange thickness text, multiplied by 1000 and formatted with
            // two decimals (0.012 gives "12.00"), and ShapeParam2 becomes the flange width.
            if ((cmdData.WidenerShapeCode & PlateShapeCode.BLD_CHANNEL_PARAMETERS) == 0)
            {
                libData.WriteDouble((int)myID.ShapeParam1, cmdData.ShapeParam1);
                libData.WriteDouble((int)myID.ShapeParam2, cmdData.ShapeParam2);
            }
            else
            {
                libData.WriteObject((int)myID.FlangeThickness, SimpleCssFactory.Plate_T((cmdData.ShapeParam1 * 1000).ToString("F2")));
                libData.WriteDouble((int)myID.FlangeWidth, cmdData.ShapeParam2);
            }

            myWeld.FromCM(libData, cmdData.Weld, context);

            // The first ShapeData entry for the widener flange is used; when none exists, the
            // default editor data is used with its part type set to the flange.
            PlateEditorData plateEditor = null;
            if (cmdData.ShapeData != null)
            {
                plateEditor = cmdData.ShapeData.FirstOrDefault(x => x.PartType == PartType.FlangeOfColumnWidener);
            }

            if (plateEditor == null)
            {
                plateEditor = PlateEditorData.Default;
                plateEditor.PartType = PartType.FlangeOfColumnWidener;
            }

            libData.WriteObject((int)myID.FlangePlateData, plateEditor);
        }

        /// <summary>
        /// Writes the parameter store back into ColumnWidenerData, mirroring FromCM field by field.
        /// </summary>
        public override void ToCM(ColumnWidenerData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.ColumnPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Beam).ActualId, context);
            var bottomPlate = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // The same ActualId is passed for both id arguments, and the stored PartType decides
            // whether a beam or a plate path is produced.
            cmdData.ConnectedPlatePath = LibCmdTools.GetObjectPath(context, bottomPlate.ActualId, bottomPlate.ActualId, bottomPlate.PartType);

            basicPlateData.ToCM(cmdData, libData, context);

            cmdData.Width = libData.ReadDouble((int)myID.Width);
            cmdData.Height = libData.ReadDouble((int)myID.Height);
            cmdData.Offset = libData.ReadDouble((int)myID.Offset);

            cmdData.PositionCode = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
            cmdData.SegmentPartCode = (int)libData.ReadEnum<ConnectionPartType>((int)myID.PartsCode);

            cmdData.WidenerShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);

            // The same channel-bit test as in FromCM decides where the two shape values are read
            // from; with the bit, the Thickness property of the stored PlateMprlData is read.
            if ((cmdData.WidenerShapeCode & PlateShapeCode.BLD_CHANNEL_PARAMETERS) == 0)
            {
                cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeParam1);
                cmdData.ShapeParam2 = libData.ReadDouble((int)myID.ShapeParam2);
            }
            else
            {
                cmdData.ShapeParam1 = libData.ReadObject<PlateMprlData>((int)myID.FlangeThickness).Thickness;
                cmdData.ShapeParam2 = libData.ReadDouble((int)myID.FlangeWidth);
            }

            myWeld.ToCM(cmdData.Weld, libData, context);

            PlateEditorData plateData = libData.ReadObject<PlateEditorData>((int)myID.FlangePlateData);
            // Appends to ShapeData, so that list must already exist, and any entries it already
            // holds are kept.
            cmdData.ShapeData.Add(plateData);
        }
        #region Version provides

        /// <summary>
        /// Builds RelatedToEntity from the three related-object fields: the stored type picks which
        /// id is used. For example, type Plate with BottomPlate id 7 gives a plate relation with id
        /// 7.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            var relBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomBeam);
            var relPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomPlate);
            var relPartType = libData.ReadEnum<RequiredPartType>((int)myID.BottomObjType);

            var newRelation = new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = relPartType,
                ActualId = relPartType == RequiredPartType.Beam ? relBeam.ActualId : relPlate.ActualId,
            };
            libData.WriteObject((int)myID.RelatedToEntity, newRelation);
        }
        #endregion
        #endregion
        #endregion
    }
}

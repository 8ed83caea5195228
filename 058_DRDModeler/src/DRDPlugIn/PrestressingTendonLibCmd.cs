/*
 * Maps one prestressing tendon between the editor's property record (LibItemData keyed by the int
 * value of each myID member) and a PrestressingTendonData object. CreateMyDefine registers every
 * key with its caption, tooltip, default and unit. MyValidate first refreshes the selection lists
 * for load cases and master geometry, then shows or hides fields by tendon type, input mode and
 * the partially-loaded-area flags, and finally checks numeric ranges, stopping at the first
 * failure with a message. FromDRD fills the record from the data object and ToDRD reads it back,
 * with materials carried in the data object as "#" followed by a numeric id. Two private helpers
 * build the load case and geometry candidate lists that MyValidate offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI.Common.ObjectModel;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.Math;
using DRDModeler.Properties;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Geometry;
using SyneLin.GeometricItems;
using SyneLin.Math;
using SyneLin.OpenModel.Result;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.DRDesign.Data;
using PrideZa.Diagnostics;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The fixed GUID is the identity reported through Type.GUID for this command class; changing
    /// it changes that identity.
    /// </summary>
    [Guid("46f168dd-7395-4f1b-b096-8b20eda2acaa")]
    public class PrestressingTendonLibCmd : LibDataItem<PrestressingTendonData>
    {
        /// <summary>
        /// Each member is used only through its int value as a property key, so inserting or
        /// reordering members shifts the key of every member after it. Members starting with "gr"
        /// are group headers registered with AddGroupe; the rest are fields.
        /// </summary>
        public enum myID
        {
            grMain,
            material,
            number,
            numberOfStrandsInLayer,
            prestressingLoadCases,
            /// <summary>
            /// Hidden flag that MyValidate never shows; when true it also hides both stress fields.
            /// </summary>
            calculated,

            grShape,
            prestressingTendonType,
            lineReinfTypeInput,
            polylineData2D,

            /// <summary>
            /// Fields of this group are offered only in TwoPoints input mode, and ToDRD reads them
            /// into the begin point in that mode.
            /// </summary>
            grPolylinePosition,
            polylinePointMasterComp,
            polylinePointMasterVertInx,
            polylinePointDistX,
            polylinePointDistZ,

            /// <summary>
            /// Begin and end point groups are offered only in GeneralPolyline input mode.
            /// </summary>
            grBegPoint,
            begPointMasterComp,
            begPointMasterVertInx,
            begPointSigma,
            begPointDistX,
            begPointDistZ,

            grEndPoint,
            endPointMasterComp,
            endPointMasterVertInx,
            endPointSigma,
            endPointDistX,
            endPointDistZ,

            /// <summary>
            /// Anchor groups are offered only for the PrestressingStrand tendon type; their depth,
            /// angle and reinforcement fields also need the PLA flag.
            /// </summary>
            grBegAnchor,
            begAnchorWidth,
            begAnchorPLA,
            begAnchorDepth,
            begAnchorAngle,

            grBegAnchorReinforcement,
            begAnchorBarDiameter,
            begAnchorBarMaterialName,
            begAnchorBarLayersDistance,
            begAnchorNumOfBarsInLayer,

            grEndAnchor,
            endAnchorWidth,
            endAnchorPLA,
            endAnchorDepth,
            endAnchorAngle,

            grEndAnchorReinforcement,
            endAnchorBarDiameter,
            endAnchorBarMaterialName,
            endAnchorBarLayersDistance,
            endAnchorNumOfBarsInLayer
        }

        /// <summary>
        /// All state lives in the base class; the constructor only forwards the context provider.
        /// </summary>
        public PrestressingTendonLibCmd(IDRDEditorContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Registers every myID key once with its default, so ReadInt, ReadDouble and similar calls
        /// in the other methods always find a value for each key.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.grMain, Properties.Resources.SingleReinfBar, Properties.Resources.SingleReinfBarTT);

            // The tendon material selector is filtered to bonded tendon materials; MatId is later
            // stored in the data object as "#" plus the id.
            def.AddObject<MatOpCmdProp>((int)myID.material, Properties.Resources.MaterialCaption,
                Properties.Resources.ReinfBarMaterialTT, new MatOpCmdProp { Filter = MaterialType.BondedTendon, DefaultValue = false});
            // The tendon type defaults to PrestressingTendon and drives which strand count field
            // and whether the anchor groups are visible.
            def.AddEnum<PrestressingTendonType>((int)myID.prestressingTendonType, Properties.Resources.PrestressingType,
                Properties.Resources.PrestressingTypeTT, PrestressingTendonType.PrestressingTendon, LibCmdDefines.DefPrestressingTendonTypeList);
            // Accepted range for this count is 0 to 100, enforced in MyValidate.
            def.AddInt((int)myID.number, $"n - {Properties.Resources.NumberOfStrandsInTendon}",
                Properties.Resources.NumberBarsInLayerTT, 1);
            def.AddInt((int)myID.numberOfStrandsInLayer, $"n - {Properties.Resources.NumberOfStrandsInLayer}",
                Properties.Resources.NumberBarsInLayerTT, 1);
            // The list behind this selector is rebuilt on every MyValidate call from the load
            // cases of prestressing type.
            def.AddObject<SelectOpCmdProp>((int)myID.prestressingLoadCases, Properties.Resources.LoadCase,
                Properties.Resources.LoadCaseTypeTT, new SelectOpCmdProp());
            // Caption and tooltip are literal text because the field is always hidden; its value
            // comes from PrestressingTendonData.Calculated.
            def.AddBool((int)myID.calculated, "Calculated - unvisible", "Calculated - unvisible", false);

            def.AddGroupe((int)myID.grShape, Properties.Resources.ReinfBarShape, Properties.Resources.ReinfBarShapeTT);
            // Input mode defaults to GeneralPolyline, so a fresh item shows the begin and end
            // point groups and hides the polyline position group.
            def.AddEnum<LineReinfTypeInput>((int)myID.lineReinfTypeInput, Properties.Resources.LineReinfTypeInput,
                Properties.Resources.LineReinfTypeInputTT, LineReinfTypeInput.GeneralPolyline,
                LibCmdDefines.DefLineGroupPrestressingTypeInputList);
            // Starts with an empty Polyline and operation id 0; FromDRD replaces both with the
            // data object's line and the id from GetOperationID.
            def.AddObject<GeneralPolygonDataWithValueCmdProp>((int)myID.polylineData2D, Properties.Resources.GeneralPolyline,
                Properties.Resources.GeneralPolylineReinfBarTT, new GeneralPolygonDataWithValueCmdProp
                {
                    Polyline = new Polyline(),
                    OperationId = 0,
                    CommandId = DRDesignCmdTypes.CreateSingleReinfBarCommandGuid
                });

            def.AddGroupe((int)myID.grPolylinePosition, Properties.Resources.BarPolylinePosition, Properties.Resources.BarPolylinePositionTT);
            // These selector lists are filled in MyValidate from the same master geometry list
            // used for the begin and end points.
            def.AddObject<SelectOpCmdProp>((int)myID.polylinePointMasterComp, "M - " + Properties.Resources.MasterComponent,
                Properties.Resources.ReinforcementMasterComponentTT, new SelectOpCmdProp());
            def.AddObject<SelectOpCmdProp>((int)myID.polylinePointMasterVertInx, Properties.Resources.PositionMasterVertex,
                Properties.Resources.PositionMasterVertexTT, new SelectOpCmdProp());
            def.AddDouble((int)myID.polylinePointDistX, "X",
                string.Format(Properties.Resources.ReinforcementOffset, "X"), 0.0, TypeUnit.Dimension);
            def.AddDouble((int)myID.polylinePointDistZ, "Z",
                string.Format(Properties.Resources.ReinforcementOffset, "Z"), 0.0, TypeUnit.Dimension);

            //Begin point
            def.AddGroupe((int)myID.grBegPoint, Properties.Resources.ReinfBarBegPosition);
            def.AddObject<SelectOpCmdProp>((int)myID.begPointMasterComp, "M - " + Properties.Resources.MasterComponent,
                Properties.Resources.ReinforcementMasterComponentTT, new SelectOpCmdProp());
            def.AddObject<SelectOpCmdProp>((int)myID.begPointMasterVertInx, Properties.Resources.PositionMasterVertex,
                Properties.Resources.PositionMasterVertexTT, new SelectOpCmdProp());
            // Stress at the begin point in pressure units, hidden when the calculated flag is set.
            def.AddDouble((int)myID.begPointSigma, Properties.Resources.Stress, Properties.Resources.Stress, 0.0, TypeUnit.Pressure);
            def.AddDouble((int)myID.begPointDistX, "X",
                string.Format(Properties.Resources.ReinforcementOffset, "X"), 0.0, TypeUnit.Dimension);
            def.AddDouble((int)myID.begPointDistZ, "Z",
                string.Format(Properties.Resources.ReinforcementOffset, "Z"), 0.0, TypeUnit.Dimension);

            //End point
            def.AddGroupe((int)myID.grEndPoint, Properties.Resources.ReinfBarEndPosition);
            def.AddObject<SelectOpCmdProp>((int)myID.endPointMasterComp, Properties.Resources.MasterComponent,
                Properties.Resources.ReinforcementMasterComponentTT, new SelectOpCmdProp());
            def.AddObject<SelectOpCmdProp>((int)myID.endPointMasterVertInx, Properties.Resources.PositionMasterVertex,
                Properties.Resources.PositionMasterVertexTT, new SelectOpCmdProp());
            def.AddDouble((int)myID.endPointSigma, Properties.Resources.Stress, Properties.Resources.Stress, 0.0, TypeUnit.Pressure);
            // End X defaults to 1.0 while begin X defaults to 0.0, so a fresh tendon's two end
            // offsets are 1.0 apart in X rather than coinciding.
            def.AddDouble((int)myID.endPointDistX, "X",
                string.Format(Properties.Resources.ReinforcementOffset, "X"), 1.0, TypeUnit.Dimension);
            def.AddDouble((int)myID.endPointDistZ, "Z",
                string.Format(Properties.Resources.ReinforcementOffset, "Z"), 0.0, TypeUnit.Dimension);

            //Begin anchor
            def.AddGroupe((int)myID.grBegAnchor, Properties.Resources.BeginAnchor, Properties.Resources.BeginAnchor);
            // Default width 0.2 lies above the 0.05 minimum that MyValidate reports for anchor
            // width.
            def.AddDouble((int)myID.begAnchorWidth, Properties.Resources.Width, Properties.Resources.Width, 0.2, TypeUnit.Length);
            def.AddBool((int)myID.begAnchorPLA, Properties.Resources.PartiallyLoadedArea, Properties.Resources.PartiallyLoadedAreaTT,
                false);
            def.AddDouble((int)myID.begAnchorDepth, $"D - {Properties.Resources.Depth}",
                Properties.Resources.PartiallyLoadedAreaDepthTT, 0.2, TypeUnit.Length);
            // Default angle Math.Atan(2.0) is about 1.1071 rad (about 63.4 degrees), which is
            // exactly the lower bound MyValidate checks, so the default passes only because that
            // check allows a 1e-6 tolerance.
            def.AddDouble((int)myID.begAnchorAngle, Properties.Resources.Angle, Properties.Resources.AngleTT, Math.Atan(2.0),
                TypeUnit.Angle);

            def.AddGroupe((int)myID.grBegAnchorReinforcement,
                $"{Properties.Resources.BeginAnchor} - {Properties.Resources.Reinforcement}",
                Properties.Resources.PartiallyLoadedAreaReinforcementTT);

            // Diameter has no range check in MyValidate, unlike the other anchor reinforcement
            // values.
            def.AddDouble((int)myID.begAnchorBarDiameter, Properties.Resources.Diameter,
                Properties.Resources.PartiallyLoadedAreaDiameterTT, 0.020, TypeUnit.Dimension);
            // Anchor reinforcement materials are filtered to bar materials, unlike the tendon
            // material above.
            def.AddObject<MatOpCmdProp>((int)myID.begAnchorBarMaterialName, Properties.Resources.Material,
                Properties.Resources.ReinfBarMaterialTT, new MatOpCmdProp(){Filter = MaterialType.Bar, DefaultValue = false});
            // Default 0.060 clears the 0.05 minimum that MyValidate checks with a 1e-10 tolerance.
            def.AddDouble((int)myID.begAnchorBarLayersDistance, Properties.Resources.BarLayersDistance,
                Properties.Resources.BarLayersDistancePartiallyLoadedAreaTT, 0.060, TypeUnit.Length);
            def.AddInt((int)myID.begAnchorNumOfBarsInLayer, Properties.Resources.NumberBarsInLayer,
                Properties.Resources.NumberBarsInLayerPartiallyLoadedAreaTT, 3);

            //End anchor
            def.AddGroupe((int)myID.grEndAnchor, Properties.Resources.EndAnchor, Properties.Resources.EndAnchor);
            def.AddDouble((int)myID.endAnchorWidth, Properties.Resources.Width, Properties.Resources.Width, 0.2, TypeUnit.Length);
            def.AddBool((int)myID.endAnchorPLA, Properties.Resources.PartiallyLoadedArea, Properties.Resources.PartiallyLoadedAreaTT,
                false);
            def.AddDouble((int)myID.endAnchorDepth, $"D - {Properties.Resources.Depth}",
                Properties.Resources.PartiallyLoadedAreaDepthTT, 0.2, TypeUnit.Length);
            // Same default and same Atan(2.0) to PI/2 bounds as the begin anchor angle.
            def.AddDouble((int)myID.endAnchorAngle, Properties.Resources.Angle, Properties.Resources.AngleTT, Math.Atan(2.0),
                TypeUnit.Angle);
            def.AddGroupe((int)myID.grEndAnchorReinforcement,
                $"{Properties.Resources.EndAnchor} - {Properties.Resources.Reinforcement}",
                Properties.Resources.PartiallyLoadedAreaReinforcementTT);
            def.AddDouble((int)myID.endAnchorBarDiameter, Properties.Resources.Diameter,
                Properties.Resources.PartiallyLoadedAreaDiameterTT, 0.020, TypeUnit.Dimension);
            def.AddObject<MatOpCmdProp>((int)myID.endAnchorBarMaterialName, Properties.Resources.Material,
                Properties.Resources.ReinfBarMaterialTT, new MatOpCmdProp(){Filter = MaterialType.Bar, DefaultValue = false});
            def.AddDouble((int)myID.endAnchorBarLayersDistance, Properties.Resources.BarLayersDistance,
                Properties.Resources.BarLayersDistancePartiallyLoadedAreaTT, 0.060, TypeUnit.Length);
            def.AddInt((int)myID.endAnchorNumOfBarsInLayer, Properties.Resources.NumberBarsInLayer,
                Properties.Resources.NumberBarsInLayerPartiallyLoadedAreaTT, 3);
        }

        /// <summary>
        /// Updates the visibility and selection lists in ret before any range check, so even when a
        /// check fails and false is returned, the editor still gets the refreshed field states.
        /// Only the first failing check sets ret.Message.
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret)
        {
            // Runs the base default-material helper on the tendon material key before anything
            // reads it.
            SetDefaultReinforcementMaterial(data, context, (int)myID.material);

            PrestressingTendonType prestressingTendonType = data.ReadEnum<PrestressingTendonType>((int)myID.prestressingTendonType);

            // With type PrestressingTendon the tendon strand count is hidden and the per-layer
            // count stays visible; with PrestressingStrand it is the reverse.
            ret.SetUnVisibility((int)myID.number, prestressingTendonType == PrestressingTendonType.PrestressingTendon);
            ret.SetUnVisibility((int)myID.numberOfStrandsInLayer, prestressingTendonType == PrestressingTendonType.PrestressingStrand);
            ret.SetUnVisibility((int)myID.calculated, true);

            // Keeps only load entries whose CommandId equals the load-case command GUID; CompareTo
            // returning 0 means the GUIDs are equal.
            var casedatas =
                (from w in context.DataWs.Loads where w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0 select w);

            // Maps each prestressing load case key to its entry name; ToDictionary throws if two
            // entries share a key.
            var loadCase = GetPrestressingLoadCases(casedatas).ToDictionary(d => d.Key, d => d.Value.Name);
            // Passes false and null where the geometry selectors below pass true and the NoneWall
            // caption.
            base.CheckAndSetMasterObject(data, ret, loadCase, (int) myID.prestressingLoadCases, false, null);

            // Default arguments include openings, so all three selectors below offer the same
            // master components plus the qualifying openings.
            var allGeomItems = GetAvailableGeomData(context);
            CheckAndSetMasterObject(data, ret, allGeomItems, (int)myID.begPointMasterComp, true, Resources.NoneWall);
            CheckAndSetMasterObject(data, ret, allGeomItems, (int)myID.endPointMasterComp, true, Resources.NoneWall);
            CheckAndSetMasterObject(data, ret, allGeomItems, (int)myID.polylinePointMasterComp, true, Resources.NoneWall);

            data.ReadObject<SelectOpCmdProp>((int)myID.begPointMasterComp);
            data.ReadObject<SelectOpCmdProp>((int)myID.endPointMasterComp);
            // The vertex selectors are checked against the polyline stored under polylineData2D,
            // each with 0 as the second argument.
            CheckAndSetBoundaryPoints(data, ret, (int)myID.begPointMasterVertInx, 0, (int)myID.polylineData2D);
            CheckAndSetBoundaryPoints(data, ret, (int)myID.endPointMasterVertInx, 0, (int)myID.polylineData2D);
            CheckAndSetBoundaryPoints(data, ret, (int)myID.polylinePointMasterVertInx, 0, (int)myID.polylineData2D);

            LineReinfTypeInput lineReinfTypeInput = data.ReadEnum<LineReinfTypeInput>((int)myID.lineReinfTypeInput);
            bool calculated = data.ReadBool((int)myID.calculated);
            // The polyline position fields are shown only in TwoPoints mode; any other mode hides
            // all six keys.
            ret.SetUnVisibility((int)myID.polylineData2D, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);
            ret.SetUnVisibility((int)myID.grPolylinePosition, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);
            ret.SetUnVisibility((int)myID.polylinePointMasterComp, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);
            ret.SetUnVisibility((int)myID.polylinePointMasterVertInx, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);
            ret.SetUnVisibility((int)myID.polylinePointDistX, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);
            ret.SetUnVisibility((int)myID.polylinePointDistZ, lineReinfTypeInput != LineReinfTypeInput.TwoPoints);

            // The begin point fields are shown only in GeneralPolyline mode; a third mode value,
            // if any, hides both the begin/end and polyline position groups.
            ret.SetUnVisibility((int)myID.grBegPoint, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.begPointMasterComp, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.begPointMasterVertInx, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.begPointDistX, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.begPointDistZ, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            // Stress stays hidden even in GeneralPolyline mode when the calculated flag is set.
            ret.SetUnVisibility((int)myID.begPointSigma, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline || calculated);

            ret.SetUnVisibility((int)myID.grEndPoint, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.endPointMasterComp, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.endPointMasterVertInx, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.endPointDistX, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.endPointDistZ, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline);
            ret.SetUnVisibility((int)myID.endPointSigma, lineReinfTypeInput != LineReinfTypeInput.GeneralPolyline || calculated);

            // The begin anchor is shown only for PrestressingStrand.
            ret.SetUnVisibility((int)myID.grBegAnchor, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            ret.SetUnVisibility((int)myID.begAnchorWidth, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            ret.SetUnVisibility((int)myID.begAnchorPLA, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            // Depth, angle and the whole reinforcement group need both the strand type and the PLA
            // flag, for example PrestressingStrand with PLA false shows only width and PLA.
            bool PLAValueBeg = data.ReadBool((int)myID.begAnchorPLA);
            ret.SetUnVisibility((int)myID.begAnchorDepth,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.begAnchorAngle,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.grBegAnchorReinforcement,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.begAnchorBarDiameter,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.begAnchorBarMaterialName,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.begAnchorBarLayersDistance,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);
            ret.SetUnVisibility((int)myID.begAnchorNumOfBarsInLayer,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueBeg);

            // Mirrors the begin anchor rules using the end anchor's own PLA flag.
            ret.SetUnVisibility((int)myID.grEndAnchor, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            ret.SetUnVisibility((int)myID.endAnchorWidth, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            ret.SetUnVisibility((int)myID.endAnchorPLA, prestressingTendonType != PrestressingTendonType.PrestressingStrand);
            bool PLAValueEnd = data.ReadBool((int)myID.endAnchorPLA);
            ret.SetUnVisibility((int)myID.endAnchorDepth,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.endAnchorAngle,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.grEndAnchorReinforcement,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.endAnchorBarDiameter,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.endAnchorBarMaterialName,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.endAnchorBarLayersDistance,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);
            ret.SetUnVisibility((int)myID.endAnchorNumOfBarsInLayer,
                prestressingTendonType != PrestressingTendonType.PrestressingStrand || !PLAValueEnd);

            // The range 0 to 100 is inclusive, so 0 and 100 pass and 101 fails with the maximum
            // message. This check and the others below run whatever the tendon type, so a value in
            // a hidden field still blocks validation.
            int v = data.ReadInt((int)myID.number);
            if (v < 0)
            {
                ret.Message = string.Format(Resources.MinimumValue, Resources.NumberOfStrandsInTendon, 0);
                return false;
            }

            if (v > 100)
            {
                ret.Message = string.Format(Resources.MaximumValue, Resources.NumberOfStrandsInTendon, 100);
                return false;
            }

            // The same 0 to 100 rule applies to the per-layer count, reusing v.
            v = data.ReadInt((int)myID.numberOfStrandsInLayer);
            if (v < 0)
            {
                ret.Message = string.Format(Resources.MinimumValue, Resources.NumberOfStrandsInLayer, 0);
                return false;
            }

            if (v > 100)
            {
                ret.Message = string.Format(Resources.MaximumValue, Resources.NumberOfStrandsInLayer, 100);
                return false;
            }

            // Both anchor widths are checked even when the anchor groups are hidden, and one
            // message covers both ends without saying which one failed.
            double anchorWidthBeg = data.ReadDouble((int)myID.begAnchorWidth);
            double anchorWidthEnd = data.ReadDouble((int)myID.endAnchorWidth);
            if (anchorWidthBeg.IsLesserOrEqual(0.0, 0.05) || anchorWidthEnd.IsLesserOrEqual(0.0, 0.05))
            {
                // The converter formats the 0.05 limit with the "default" argument and converts
                // 1.0 with "signOnly" for the unit part of the message.
                GLConverter converter = new GLConverter();
                ret.Message = string.Format(Resources.MinimumValueUnit, Resources.Width,
                    converter.Convert(0.05, typeof(string), "default", null),
                    converter.Convert(1.0, typeof(double), "signOnly", null));
                return false;
            }

            double anchorDepthBeg = data.ReadDouble((int)myID.begAnchorDepth);
            double anchorDepthEnd = data.ReadDouble((int) myID.endAnchorDepth);
            // Depth must be at least 0.05 within 1e-6; the 0.2 default passes even when the PLA
            // flag hides the field.
            if (anchorDepthBeg.IsLesser(0.05, 1e-6) || anchorDepthEnd.IsLesser(0.05, 1e-6))
            {
                GLConverter converter = new GLConverter();
                ret.Message = string.Format(Resources.MinimumValueUnit, Resources.DepthCaption,
                    converter.Convert(0.05, typeof(string), "default", null),
                    converter.Convert(1.0, typeof(double), "signOnly", null));
                return false;
            }
            double anchorAngleBeg = data.ReadDouble((int)myID.begAnchorAngle);
            double anchorAngleEnd = data.ReadDouble((int)myID.endAnchorAngle);
            // Angles must lie between Atan(2.0), about 1.1071 rad, and PI/2, about 1.5708 rad,
            // each with a 1e-6 tolerance; for example 1.0 rad fails the minimum and 1.6 rad fails
            // the maximum.
            if (anchorAngleBeg.IsLesser(Math.Atan(2.0), 1e-6) || anchorAngleEnd.IsLesser(Math.Atan(2.0), 1e-6))
            {
                // The angle converter is used here instead of GLConverter so the limit appears in
                // angle units.
                AngleConverter converter = new AngleConverter();
                ret.Message = string.Format(Resources.MinimumValueUnit, Resources.Angle,
                    converter.Convert(Math.Atan(2.0), typeof(string), "default", null),
                    converter.Convert(1.0, typeof(double), "signOnly", null));
                return false;
            }
            if (anchorAngleBeg.IsGreater(Math.PI/2.0, 1e-6) || anchorAngleEnd.IsGreater(Math.PI / 2.0, 1e-6))
            {
                AngleConverter converter = new AngleConverter();
                ret.Message = string.Format(Resources.MaximumValueUnit, Resources.Angle,
                    converter.Convert(Math.PI / 2.0, typeof(string), "default", null),
                    converter.Convert(1.0, typeof(double), "signOnly", null));
                return false;
            }

            double anchorBarLayersDistanceBeg = data.ReadDouble((int)myID.begAnchorBarLayersDistance);
            double anchorBarLayersDistanceEnd = data.ReadDouble((int)myID.endAnchorBarLayersDistance);
            // The layer distance must be at least 0.05, within a 1e-10 tolerance.
            if (anchorBarLayersDistanceBeg.IsLesser(0.05, 1e-10) || anchorBarLayersDistanceEnd.IsLesser(0.05, 1e-10))
            {
                GLConverter converter = new GLConverter();
                ret.Message = string.Format(Resources.MinimumValueUnit, Resources.BarLayersDistance,
                    converter.Convert(0.05, typeof(string), "default", null),
                    converter.Convert(1.0, typeof(double), "signOnly", null));
                return false;
            }

            // Bars per layer must be at least 2 and even: 2 and 4 pass, 1 fails the minimum and 3
            // fails the evenness check.
            int anchorNumOfBarsInLayerBeg = data.ReadInt((int) myID.begAnchorNumOfBarsInLayer);
            int anchorNumOfBarsInLayerEnd = data.ReadInt((int) myID.endAnchorNumOfBarsInLayer);
            if (anchorNumOfBarsInLayerBeg < 2 || anchorNumOfBarsInLayerEnd < 2)
            {
                ret.Message = string.Format(Resources.MinimumValue, Resources.NumberBarsInLayer, 2);
                return false;
            }

            // Modulo 2 is 1 for a positive odd count; negative counts never get here because they
            // already failed the minimum check.
            if (anchorNumOfBarsInLayerBeg%2 > 0 || anchorNumOfBarsInLayerEnd%2 > 0)
            {
                ret.Message = string.Format(Resources.EvenValue, Resources.NumberBarsInLayer);
                return false;
            }

            // Reached only when every range and count check above passed.
            return true;
        }

        /// <summary>
        /// Copies every data object value into its record key, resolving geometry paths to
        /// operation ids and "#id" material names to numeric ids. The polyline position fields are
        /// filled from the begin point, so both input modes start from the same point.
        /// </summary>
        public override void FromDRD(LibItemData libData, PrestressingTendonData data, IDRDEditorContext context)
        {
            // A material name like "#12" gives id 12; a null, empty or non-"#" name leaves id 0,
            // which ToDRD turns back into a null name.
            int id = 0;
            if (!string.IsNullOrEmpty(data.MaterialName) && data.MaterialName.Substring(0, 1).Equals("#"))
                id = int.Parse(data.MaterialName.Substring(1, data.MaterialName.Length - 1));

            // Reads the stored selector and changes only MatId, so the Filter and DefaultValue set
            // in CreateMyDefine are kept.
            MatOpCmdProp m = libData.ReadObject<MatOpCmdProp>((int)myID.material);
            m.MatId = id;
            libData.WriteObject((int)myID.material, m);

            libData.WriteInt((int)myID.number, data.Number);
            libData.WriteInt((int)myID.numberOfStrandsInLayer, data.NumberOfStrandsInLayer);
            // The load case id goes into ActualId, which is also how ToDRD reads it back.
            libData.WriteObject((int)myID.prestressingLoadCases, new SelectOpCmdProp { ActualId = data.LoadCaseId });
            libData.WriteBool((int)myID.calculated, data.Calculated);

            libData.WriteEnum((int)myID.prestressingTendonType, data.PrestressingTendonType);
            // A master component path takes priority over an opening path; with neither, the
            // selector gets ActualId 0, which ToDRD reads as no master.
            if (!string.IsNullOrEmpty(data.LineVertexesInputData.LineBegPoint.MasterComponentPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineBegPoint.MasterComponentPath, (int) myID.begPointMasterComp);
            else if (!string.IsNullOrEmpty(data.LineVertexesInputData.LineBegPoint.MasterOpeningPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineBegPoint.MasterOpeningPath, (int) myID.begPointMasterComp);
            else
                libData.WriteObject((int)myID.begPointMasterComp, new SelectOpCmdProp { ActualId = 0 });
            // The vertex index is stored as the selector's ActualId.
            libData.WriteObject((int)myID.begPointMasterVertInx, new SelectOpCmdProp { ActualId = data.LineVertexesInputData.LineBegPoint.VertexInx });
            libData.WriteDouble((int)myID.begPointDistX, data.LineVertexesInputData.LineBegPoint.DistanceX);
            libData.WriteDouble((int)myID.begPointDistZ, data.LineVertexesInputData.LineBegPoint.DistanceZ);

            if (!string.IsNullOrEmpty(data.LineVertexesInputData.LineEndPoint.MasterComponentPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineEndPoint.MasterComponentPath, (int)myID.endPointMasterComp);
            else if (!string.IsNullOrEmpty(data.LineVertexesInputData.LineEndPoint.MasterOpeningPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineEndPoint.MasterOpeningPath, (int)myID.endPointMasterComp);
            else
                libData.WriteObject((int)myID.endPointMasterComp, new SelectOpCmdProp { ActualId = 0 });
            libData.WriteObject((int)myID.endPointMasterVertInx, new SelectOpCmdProp { ActualId = data.LineVertexesInputData.LineEndPoint.VertexInx });
            libData.WriteDouble((int)myID.endPointDistX, data.LineVertexesInputData.LineEndPoint.DistanceX);
            libData.WriteDouble((int)myID.endPointDistZ, data.LineVertexesInputData.LineEndPoint.DistanceZ);

            // A null line or one with no segments is replaced by a new empty Polyline, so the
            // record never holds null here.
            GeneralPolygonDataWithValueCmdProp polylineData = new GeneralPolygonDataWithValueCmdProp();
            polylineData.Polyline = data.GeneralLine != null && data.GeneralLine.Segments.Count > 0 ? data.GeneralLine : new Polyline();
            // The operation id comes from GetOperationID on this record rather than from the data
            // object.
            polylineData.OperationId = GetOperationID(libData);
            polylineData.CommandId = DRDesignCmdTypes.CreateSingleReinfBarCommandGuid;
            libData.WriteObject((int)myID.polylineData2D, polylineData);

            libData.WriteEnum((int)myID.lineReinfTypeInput, data.LineReinfTypeInput);
            // Fills the TwoPoints-mode fields from the same begin point used for the begin point
            // fields, with the same component-then-opening priority.
            if (!string.IsNullOrEmpty(data.LineVertexesInputData.LineBegPoint.MasterComponentPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineBegPoint.MasterComponentPath, (int)myID.polylinePointMasterComp);
            else if(!string.IsNullOrEmpty(data.LineVertexesInputData.LineBegPoint.MasterOpeningPath))
                LibCmdTools.WriteGeomOperationId(libData, context, data.LineVertexesInputData.LineBegPoint.MasterOpeningPath, (int) myID.polylinePointMasterComp);
            else
                libData.WriteObject((int) myID.polylinePointMasterComp, new SelectOpCmdProp { ActualId = 0 });
            libData.WriteObject((int) myID.polylinePointMasterVertInx, new SelectOpCmdProp { ActualId = data.LineVertexesInputData.LineBegPoint.VertexInx });
            libData.WriteDouble((int)myID.polylinePointDistX, data.LineVertexesInputData.LineBegPoint.DistanceX);
            libData.WriteDouble((int)myID.polylinePointDistZ, data.LineVertexesInputData.LineBegPoint.DistanceZ);

            libData.WriteDouble((int)myID.begPointSigma, data.BegPointSigma);
            libData.WriteDouble((int)myID.endPointSigma, data.EndPointSigma);

            libData.WriteDouble((int)myID.begAnchorWidth, data.BegAnchor.AnchorWidth);
            libData.WriteBool((int)myID.begAnchorPLA, data.BegAnchor.AnchorPLA);
            libData.WriteDouble((int)myID.begAnchorDepth, data.BegAnchor.AnchorDepth);
            libData.WriteDouble((int)myID.begAnchorAngle, data.BegAnchor.AnchorAngle);
            libData.WriteDouble((int)myID.begAnchorBarDiameter, data.BegAnchor.AnchorBarDiameter);
            libData.WriteDouble((int)myID.begAnchorBarLayersDistance, data.BegAnchor.AnchorBarLayersDistance);
            libData.WriteInt((int)myID.begAnchorNumOfBarsInLayer, data.BegAnchor.AnchorNumOfBarsInLayer);

            // Same "#id" parsing as the tendon material, for example "#7" gives 7 and anything
            // else gives 0.
            int beginId = 0;
            if (!string.IsNullOrEmpty(data.BegAnchor.AnchorBarMaterialName) && data.BegAnchor.AnchorBarMaterialName.Substring(0, 1).Equals("#"))
                beginId = int.Parse(data.BegAnchor.AnchorBarMaterialName.Substring(1, data.BegAnchor.AnchorBarMaterialName.Length - 1));

            MatOpCmdProp beg = libData.ReadObject<MatOpCmdProp>((int)myID.begAnchorBarMaterialName);
            beg.MatId = beginId;
            libData.WriteObject((int)myID.begAnchorBarMaterialName, beg);

            libData.WriteDouble((int)myID.endAnchorWidth, data.EndAnchor.AnchorWidth);
            libData.WriteBool((int)myID.endAnchorPLA, data.EndAnchor.AnchorPLA);
            libData.WriteDouble((int)myID.endAnchorDepth, data.EndAnchor.AnchorDepth);
            libData.WriteDouble((int)myID.endAnchorAngle, data.EndAnchor.AnchorAngle);
            libData.WriteDouble((int)myID.endAnchorBarDiameter, data.EndAnchor.AnchorBarDiameter);
            libData.WriteDouble((int)myID.endAnchorBarLayersDistance, data.EndAnchor.AnchorBarLayersDistance);
            libData.WriteInt((int)myID.endAnchorNumOfBarsInLayer, data.EndAnchor.AnchorNumOfBarsInLayer);

            // End anchor material uses the same parsing and keeps the stored selector's other
            // settings.
            int endId = 0;
            if (!string.IsNullOrEmpty(data.EndAnchor.AnchorBarMaterialName) && data.EndAnchor.AnchorBarMaterialName.Substring(0, 1).Equals("#"))
                endId = int.Parse(data.EndAnchor.AnchorBarMaterialName.Substring(1, data.EndAnchor.AnchorBarMaterialName.Length - 1));

            MatOpCmdProp end = libData.ReadObject<MatOpCmdProp>((int)myID.endAnchorBarMaterialName);
            end.MatId = endId;
            libData.WriteObject((int)myID.endAnchorBarMaterialName, end);
        }

        /// <summary>
        /// Rebuilds the data object from the record, reversing FromDRD. The begin point is first
        /// read from the begin point fields and then replaced from the polyline position fields in
        /// TwoPoints mode, so that later block must stay after the first.
        /// </summary>
        public override void ToDRD(PrestressingTendonData data, LibItemData libData, IDRDEditorContext context)
        {
            // Runs the default-material helper before MatId is read, so the value read below
            // reflects its result.
            SetDefaultReinforcementMaterial(libData, context, (int)myID.material);

            var matProp = libData.ReadObject<MatOpCmdProp>((int) myID.material);
            // MatId below 1 means no material and gives a null name; for example 12 becomes "#12",
            // the form FromDRD parses back.
            if (matProp.MatId < 1)
                data.MaterialName = null;
            else
                data.MaterialName = "#" + matProp.MatId;

            data.Number = libData.ReadInt((int)myID.number);
            data.NumberOfStrandsInLayer = libData.ReadInt((int)myID.numberOfStrandsInLayer);
            data.LoadCaseId = libData.ReadObject<SelectOpCmdProp>((int)myID.prestressingLoadCases).ActualId;
            data.Calculated = libData.ReadBool((int)myID.calculated);

            data.PrestressingTendonType = libData.ReadEnum<PrestressingTendonType>((int)myID.prestressingTendonType);

            // An id of 0 or less skips the path lookup and leaves both master paths null.
            int geomOperationID = libData.ReadObject<SelectOpCmdProp>((int) myID.begPointMasterComp).ActualId;
            string geomObjectPath = geomOperationID > 0 ? LibCmdTools.GetGeomObjectPath(context, geomOperationID) : null;
            // The looked-up path is kept as a component path only if it passes the wall test and
            // as an opening path only if it passes the opening test; a path passing neither leaves
            // both null.
            data.LineVertexesInputData.LineBegPoint.MasterComponentPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsWallByOperationArg(geomObjectPath) ? geomObjectPath : null;
            data.LineVertexesInputData.LineBegPoint.MasterOpeningPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsOpeningByOperationArg(geomObjectPath) ? geomObjectPath : null; 

            int vertexIndex = libData.ReadObject<SelectOpCmdProp>((int)myID.begPointMasterVertInx).ActualId;
            data.LineVertexesInputData.LineBegPoint.VertexInx = vertexIndex;
            data.LineVertexesInputData.LineBegPoint.DistanceX = libData.ReadDouble((int)myID.begPointDistX);
            data.LineVertexesInputData.LineBegPoint.DistanceZ = libData.ReadDouble((int)myID.begPointDistZ);

            // The end point uses the same lookup and wall/opening split as the begin point.
            geomOperationID = libData.ReadObject<SelectOpCmdProp>((int)myID.endPointMasterComp).ActualId;
            geomObjectPath = geomOperationID > 0 ? LibCmdTools.GetGeomObjectPath(context, geomOperationID) : null;
            data.LineVertexesInputData.LineEndPoint.MasterComponentPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsWallByOperationArg(geomObjectPath) ? geomObjectPath : null;
            data.LineVertexesInputData.LineEndPoint.MasterOpeningPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsOpeningByOperationArg(geomObjectPath) ? geomObjectPath : null;  

            vertexIndex = libData.ReadObject<SelectOpCmdProp>((int)myID.endPointMasterVertInx).ActualId;
            data.LineVertexesInputData.LineEndPoint.VertexInx = vertexIndex;
            data.LineVertexesInputData.LineEndPoint.DistanceX = libData.ReadDouble((int)myID.endPointDistX);
            data.LineVertexesInputData.LineEndPoint.DistanceZ = libData.ReadDouble((int)myID.endPointDistZ);

            data.LineReinfTypeInput = libData.ReadEnum<LineReinfTypeInput>((int)myID.lineReinfTypeInput);
            // TypeShapeInput is not set in this method, so its value is whatever the passed data
            // object already holds. When either condition is true, the polyline position fields
            // overwrite the begin point set above, including its master paths, vertex index and
            // offsets.
            if (data.TypeShapeInput == TypeShapeInput.MesStraightLine || data.LineReinfTypeInput == LineReinfTypeInput.TwoPoints)
            {
                geomOperationID = libData.ReadObject<SelectOpCmdProp>((int)myID.polylinePointMasterComp).ActualId;
                geomObjectPath = geomOperationID > 0 ? LibCmdTools.GetGeomObjectPath(context, geomOperationID) : null;
                data.LineVertexesInputData.LineBegPoint.MasterComponentPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsWallByOperationArg(geomObjectPath) ? geomObjectPath : null;
                data.LineVertexesInputData.LineBegPoint.MasterOpeningPath = !string.IsNullOrEmpty(geomObjectPath) && DRDesignTemplatesTools.IsOpeningByOperationArg(geomObjectPath) ? geomObjectPath : null;  

                vertexIndex = libData.ReadObject<SelectOpCmdProp>((int)myID.polylinePointMasterVertInx).ActualId;
                data.LineVertexesInputData.LineBegPoint.VertexInx = vertexIndex;
                data.LineVertexesInputData.LineBegPoint.DistanceX = libData.ReadDouble((int)myID.polylinePointDistX);
                data.LineVertexesInputData.LineBegPoint.DistanceZ = libData.ReadDouble((int)myID.polylinePointDistZ);
            }

            // Stresses are copied whether or not the calculated flag hid them.
            data.BegPointSigma = libData.ReadDouble((int)myID.begPointSigma);
            data.EndPointSigma = libData.ReadDouble((int) myID.endPointSigma);

            data.BegAnchor.AnchorWidth = libData.ReadDouble((int)myID.begAnchorWidth);
            data.BegAnchor.AnchorPLA = libData.ReadBool((int)myID.begAnchorPLA);
            data.BegAnchor.AnchorDepth = libData.ReadDouble((int)myID.begAnchorDepth);
            data.BegAnchor.AnchorAngle = libData.ReadDouble((int)myID.begAnchorAngle);
            data.BegAnchor.AnchorBarDiameter = libData.ReadDouble((int) myID.begAnchorBarDiameter);
            data.BegAnchor.AnchorBarLayersDistance = libData.ReadDouble((int) myID.begAnchorBarLayersDistance);
            data.BegAnchor.AnchorNumOfBarsInLayer = libData.ReadInt((int) myID.begAnchorNumOfBarsInLayer);

            // The anchor material gets the same default step before MatId is read.
            SetDefaultReinforcementMaterial(libData, context, (int)myID.begAnchorBarMaterialName);

            MatOpCmdProp begAnchorMatProp = libData.ReadObject<MatOpCmdProp>((int)myID.begAnchorBarMaterialName);
            // MatId below 1 gives a null anchor material name; otherwise it becomes "#" plus the
            // id.
            if (begAnchorMatProp.MatId < 1)
            {
                Tools.AttachDebugger("IDEA_DRD");
                data.BegAnchor.AnchorBarMaterialName = null;
            }
            else
                data.BegAnchor.AnchorBarMaterialName = "#" + begAnchorMatProp.MatId;

            data.EndAnchor.AnchorWidth = libData.ReadDouble((int) myID.endAnchorWidth);
            data.EndAnchor.AnchorPLA = libData.ReadBool((int) myID.endAnchorPLA);
            data.EndAnchor.AnchorDepth = libData.ReadDouble((int) myID.endAnchorDepth);
            data.EndAnchor.AnchorAngle = libData.ReadDouble((int) myID.endAnchorAngle);
            data.EndAnchor.AnchorBarDiameter = libData.ReadDouble((int) myID.endAnchorBarDiameter);
            data.EndAnchor.AnchorBarLayersDistance = libData.ReadDouble((int) myID.endAnchorBarLayersDistance);
            data.EndAnchor.AnchorNumOfBarsInLayer = libData.ReadInt((int) myID.endAnchorNumOfBarsInLayer);

            // The end anchor material follows the same default, check and "#id" steps as the begin
            // anchor.
            SetDefaultReinforcementMaterial(libData, context, (int) myID.endAnchorBarMaterialName);
            MatOpCmdProp endAnchorMatProp = libData.ReadObject<MatOpCmdProp>((int)myID.endAnchorBarMaterialName);
            if (endAnchorMatProp.MatId < 1)
            {
                Tools.AttachDebugger("IDEA_DRD");
                data.EndAnchor.AnchorBarMaterialName = null;
            }
            else
                data.EndAnchor.AnchorBarMaterialName = "#" + endAnchorMatProp.MatId;

            // The polyline is copied as stored whatever the input mode; FromDRD only ever writes a
            // non-null Polyline here.
            GeneralPolygonDataWithValueCmdProp polylineData = libData.ReadObject<GeneralPolygonDataWithValueCmdProp>((int)myID.polylineData2D);
            data.GeneralLine = polylineData.Polyline;
        }

        /// <summary>
        /// Reports no external references, returning a new empty list on each call.
        /// </summary>
        public override IList<ExternalRefData> GetExternalRefs(LibItemData libData, IDRDEditorContext context)
        {
            return new List<ExternalRefData>();
        }

        /// <summary>
        /// Returns an empty short name for every property id.
        /// </summary>
        public override string GetPropertyShortName(int propertyId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Converts each load entry to its command data through Factory.CreateType(CommandId).ToDRD
        /// with a null context. It keeps only LoadCaseData of type PrestressingLoadCase, copies the
        /// entry's Name onto it and keeps the entry key. Entries that are not LoadCaseData are
        /// skipped, and the list is built in full before it is returned.
        /// </summary>
        private IEnumerable<KeyValuePair<int, LoadCaseData>> GetPrestressingLoadCases(IEnumerable<KeyValuePair<int, CalcCaseData>> data)
        {
            List<KeyValuePair<int, LoadCaseData>> partialCalcCaseData = new List<KeyValuePair<int, LoadCaseData>>();
            foreach (var item in data)
            {
                DRDesignCmdData cmdData = Factory.CreateType(item.Value.CommandId).ToDRD(item.Value.Data, null);
                LoadCaseData partiallyCalcCaseData = cmdData as LoadCaseData;
                if (partiallyCalcCaseData != null && partiallyCalcCaseData.CalcCaseType == CalcCaseType.PrestressingLoadCase)
                {
                    partiallyCalcCaseData.Name = item.Value.Name;
                    partialCalcCaseData.Add(new KeyValuePair<int, LoadCaseData>(item.Key, partiallyCalcCaseData));
                }
            }
            return partialCalcCaseData;
        }

        /// <summary>
        /// Starts from the base master geometry list and, when getOpenings is true, appends opening
        /// entries converted the same way as the load cases. Openings whose ShapeCode is 4 are left
        /// out, and the appended items keep their geometry keys.
        /// </summary>
        private IEnumerable<KeyValuePair<int, GeomData>> GetAvailableGeomData(IDRDEditorContext context, bool getOpenings = true)
        {
            var geomData = GetMasterGeometryData(context) as List<KeyValuePair<int, GeomData>>;
            if (getOpenings)
            {
                var openingKeyValuePairs =
                    context.DataWs.Geometry.Where(
                        w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0);
                foreach (var op in openingKeyValuePairs)
                {
                    DRDesignCmdData cmdData = Factory.CreateType(op.Value.CommandId).ToDRD(op.Value.Data, null);
                    OpeningData od = cmdData as OpeningData;
                    // Adds the original workspace entry, not the converted OpeningData, so each
                    // item has the same key and value type as the master geometry entries.
                    if (od != null && od.ShapeCode != 4)
                        geomData.Add(op);
                }
            }

            return geomData;
        }

    }
}

/*
 * Turns template operation data into workspace geometry and reinforcement entries, applies
 * parameter values read from a JSON file, and rebuilds the design model. Both template methods
 * walk the operating sequence in order and look up each operation's properties by ParameterId.
 * They fill in material or cross-section names from the first suitable workspace entries and
 * convert the properties through the library item chosen by CommandId. Each result is added to
 * myWsData, and an Insert record is appended to the caller's list. ApplyJsonParams runs the update
 * and apply parameter commands, hands their records to the recorder and ends with
 * FullRegenerateDRDesign, which rebuilds the model from myWsData and passes it to CalcController.
 */
using SyneLin.DRDesign.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using DRDModeler.DRDPlugIn.Service.Tools;
using SyneLin.WsLib;
using System.Windows;
using DRDModeler.DRDPlugIn.Core;
using Newtonsoft.Json;
using System.IO;
using SyneLin.Common.Parameters;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Each accepted operation becomes one GeomData keyed by its ParameterId, plus any
        /// frame-joint children. Operations with no matching properties entry, or whose properties
        /// are of a type not listed below, add nothing to myWsData.Geometry or dataRecord.
        /// </summary>
        private void ApplyTemplateGeomCommand(List<SyneLin.Common.WsDataRecord> dataRecord,
            SyneLin.DRDesign.Data.DRDesignOperatingSequence sequences, SyneLin.DRDesign.Data.DRDesignPropData properties, int version)
        {
            // Operations are handled in sequence order, so records appear in dataRecord in that
            // order, with a frame joint's children directly after the joint.
            foreach (SyneLin.DRDesign.Data.DRDesignOperationData operation in sequences.Operations)
            {
                if (properties.Items.Any(i => i.Key == operation.ParameterId))
                {
                    SyneLin.DRDesign.Data.DRDesignCmdData prop = properties.Items[operation.ParameterId];
                    // The library item picked by CommandId does the conversion, the version
                    // upgrade and the operation-id binding further down.
                    ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(operation.CommandId);
                    // FirstOrDefault on an empty cross-section collection yields a default pair
                    // with a null Value, so crossSectionName stays null and members keep their
                    // template cross sections.
                    var csFirst = myWsData.CrossSections.FirstOrDefault();

                    // Workspace items are referenced by "#" plus their key, so a key of 3 gives
                    // "#3".
                    var crossSectionName = csFirst.Value != null ? "#" + csFirst.Key : null;
                    // The haunch uses the same cross section unless the check below finds a better
                    // one.
                    var haunchCrossSectionName = crossSectionName;

                    var availableHaunchCss = csFirst.Value != null ?
                        AvailableCssForHaunch(csFirst.Value.Id) :
                        null;
                    // When any availability entry has Value 1, the haunch takes the first
                    // workspace cross section whose Class equals that entry's Key.
                    if (availableHaunchCss != null && availableHaunchCss.Any(css => css.Value == 1))
                        haunchCrossSectionName = "#" + myWsData.CrossSections.FirstOrDefault(c => c.Value.Class == availableHaunchCss.FirstOrDefault(css => css.Value == 1).Key).Key;

                    // Each element type gets the first workspace material of one kind. Walls and
                    // diaphragms get concrete, bearing plates and fixing devices get steel, and
                    // hangings get reinforcement. If no such material exists, the template name is
                    // left as it is.
                    if (prop is SyneLin.DRDesign.Data.WallData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.CONCRETE);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.WallData).MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.DiaphragmData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.CONCRETE);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.DiaphragmData).MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.Member1DData)
                    {
                        // Members get only cross-section names, and only when the workspace has at
                        // least one cross section.
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.CONCRETE);

                        if (!String.IsNullOrEmpty(crossSectionName))
                        {
                            (prop as SyneLin.DRDesign.Data.Member1DData).CrossSectionName = crossSectionName;
                            (prop as SyneLin.DRDesign.Data.Member1DData).HaunchCrossSectionName = haunchCrossSectionName;                            
                        }

                    }
                    else if (prop is SyneLin.DRDesign.Data.FrameJointData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.CONCRETE);
                        // Frame joints take both names in one call to SetCrossSectionName.
                        if (!String.IsNullOrEmpty(crossSectionName))
                        {
                            (prop as SyneLin.DRDesign.Data.FrameJointData).SetCrossSectionName(crossSectionName, haunchCrossSectionName);
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.RectBearingPlateData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.STEEL);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.RectBearingPlateData).MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.FixingDeviceData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.STEEL);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.FixingDeviceData).MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.HangingData)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.REINFORCEMENT);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.HangingData).MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.PointSupportData && (prop as SyneLin.DRDesign.Data.PointSupportData).BearingPlateData != null)
                    {
                        var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.STEEL);
                        if (mainMaterial.Value != null)
                        {
                            (prop as SyneLin.DRDesign.Data.PointSupportData).BearingPlateData.MaterialName = "#" + mainMaterial.Key;
                        }
                    }
                    else if (prop is SyneLin.DRDesign.Data.OpeningData)
                    {

                    }
                    else if (prop is SyneLin.DRDesign.Data.LineSupportData)
                    {

                    }
                    else if (prop is SyneLin.DRDesign.Data.DappedEndData)
                    {

                    }
                    else if (prop is SyneLin.DRDesign.Data.PointSupportDistributedData)
                    {

                    }
                    else
                    {
                        // An unlisted properties type produces no geometry and no record.
                        continue;
                    }

                    SyneLin.WsLib.LibItemData data = libDataItem.FromDRD(prop, this);
                    // Data from templates saved before version 36 is upgraded by the library item,
                    // which is passed the template version and -1.
                    if (version < 36)
                    {
                        libDataItem.VersionUpdate(data, version, -1);
                    }
                    // The geometry Id is the template ParameterId unchanged. This path has no
                    // renumbering step, unlike the reinforcement path.
                    GeomData newGeomData = new GeomData()
                    {
                        CommandId = operation.CommandId,
                        Id = operation.ParameterId,
                        Data = data,
                        Name = prop.Name
                    };
                    // The Id is bound into the converted data before the item is stored, so the
                    // data and its GeomData carry the same Id.
                    libDataItem.SetOperationID(newGeomData.Id, newGeomData.Data);
                    myWsData.Geometry.Add(newGeomData.Id, newGeomData);
                    // The caller's list collects every change, tagged "drdGeom", so it can be
                    // recorded as one batch.
                    dataRecord.Add(new SyneLin.Common.WsDataRecord()
                    {
                        Action = SyneLin.Common.WsDataRecordAction.Insert,
                        Id = newGeomData.Id,
                        Value = newGeomData,
                        Type = "drdGeom"
                    });

                    // A frame joint spawns child geometry through CreateFrameJointData into a
                    // separate list.
                    if (prop is SyneLin.DRDesign.Data.FrameJointData)
                    {
                        List<SyneLin.Common.WsDataRecord> createRecords = new List<SyneLin.Common.WsDataRecord>();
                        CreateFrameJointData(newGeomData, createRecords, true);
                        if (createRecords.Count > 0)
                        {
                            // Only Insert records from the child list are kept. Each is added to
                            // Geometry and to dataRecord, and records with any other action are
                            // dropped.
                            foreach (SyneLin.Common.WsDataRecord childRecord in createRecords.Where(c => c.Action == SyneLin.Common.WsDataRecordAction.Insert))
                            {
                                myWsData.Geometry.Add(childRecord.Id, childRecord.Value as GeomData);
                                dataRecord.Add(childRecord);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every accepted reinforcement gets "#" plus the key of the first reinforcement material,
        /// and its end types are adapted to the design code. When the workspace has no
        /// reinforcement material, the method returns before touching any operation, so nothing is
        /// added.
        /// </summary>
        private void ApplyTemplateReinforcementCommand(List<SyneLin.Common.WsDataRecord> dataRecord,
            SyneLin.DRDesign.Data.DRDesignOperatingSequence sequences, SyneLin.DRDesign.Data.DRDesignPropData properties, int version)
        {
            //apply main material
            var mainMaterial = myWsData.Materials.FirstOrDefault(m => m.Value.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.REINFORCEMENT);
            if (mainMaterial.Value == null)
                return;
            foreach (SyneLin.DRDesign.Data.DRDesignOperationData operation in sequences.Operations)
            {
                if (properties.Items.Any(i => i.Key == operation.ParameterId))
                {
                    SyneLin.DRDesign.Data.DRDesignCmdData prop = properties.Items[operation.ParameterId];
                    ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(operation.CommandId);

                    // Each branch sets the material through the ReinforcementData view and
                    // rewrites that type's end-type fields with the Check helpers. A helper can
                    // throw NotImplementedException, and items handled before that point are
                    // already in myWsData and dataRecord.
                    if (prop is SyneLin.DRDesign.Data.SingleReinfBarData)
                    {
                        (prop as SyneLin.DRDesign.Data.SingleReinfBarData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                        (prop as SyneLin.DRDesign.Data.SingleReinfBarData).EndsTypeBeg = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.SingleReinfBarData).EndsTypeBeg);
                        (prop as SyneLin.DRDesign.Data.SingleReinfBarData).EndsTypeEnd = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.SingleReinfBarData).EndsTypeEnd);
                    }
                    else if (prop is SyneLin.DRDesign.Data.GroupReinfBarsData)
                    {
                        (prop as SyneLin.DRDesign.Data.GroupReinfBarsData).ReinforcementBar.MaterialName = 
                            "#" + mainMaterial.Key;
                        (prop as SyneLin.DRDesign.Data.GroupReinfBarsData).ReinforcementBar.EndsTypeBeg = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.GroupReinfBarsData).ReinforcementBar.EndsTypeBeg);
                        (prop as SyneLin.DRDesign.Data.GroupReinfBarsData).ReinforcementBar.EndsTypeEnd = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.GroupReinfBarsData).ReinforcementBar.EndsTypeEnd);
                    }
                    else if (prop is SyneLin.DRDesign.Data.ReinforcementNetData)
                    {
                        (prop as SyneLin.DRDesign.Data.ReinforcementNetData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                    }
                    else if (prop is SyneLin.DRDesign.Data.ReinfAroundOpeningData)
                    {
                        (prop as SyneLin.DRDesign.Data.ReinfAroundOpeningData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                        (prop as SyneLin.DRDesign.Data.ReinfAroundOpeningData).EndType = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.ReinfAroundOpeningData).EndType);
                        (prop as SyneLin.DRDesign.Data.ReinfAroundOpeningData).DiagonalEndType = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.ReinfAroundOpeningData).DiagonalEndType);
                    }
                    else if (prop is SyneLin.DRDesign.Data.GroupOfStirrupsData)
                    {
                        (prop as SyneLin.DRDesign.Data.GroupOfStirrupsData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                        (prop as SyneLin.DRDesign.Data.GroupOfStirrupsData).ClosedShapeEndsType = CheckStirrupEndType(
                            (prop as SyneLin.DRDesign.Data.GroupOfStirrupsData).ClosedShapeEndsType);
                        (prop as SyneLin.DRDesign.Data.GroupOfStirrupsData).OpenShapeEndsType = CheckStirrupEndType(
                            (prop as SyneLin.DRDesign.Data.GroupOfStirrupsData).OpenShapeEndsType);
                    }
                    else if (prop is SyneLin.DRDesign.Data.ReinfAroundDeviceData)
                    {
                        (prop as SyneLin.DRDesign.Data.ReinfAroundDeviceData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                        (prop as SyneLin.DRDesign.Data.ReinfAroundDeviceData).EndsType = CheckLongReinfEndType(
                            (prop as SyneLin.DRDesign.Data.ReinfAroundDeviceData).EndsType);
                    }
                    else if (prop is SyneLin.DRDesign.Data.InclinedReinfBarData)
                    {
                        (prop as InclinedReinfBarData as SyneLin.DRDesign.Data.ReinforcementData).MaterialName = "#" + mainMaterial.Key;
                        (prop as InclinedReinfBarData).EndsTypeBeg = CheckLongReinfEndType(
                            (prop as InclinedReinfBarData).EndsTypeBeg);
                        (prop as InclinedReinfBarData).EndsTypeEnd = CheckLongReinfEndType(
                            (prop as InclinedReinfBarData).EndsTypeEnd);
                    }
                    else
                    {
                        // An unlisted reinforcement type produces no entry and no record.
                        continue;
                    }

                    SyneLin.WsLib.LibItemData data = libDataItem.FromDRD(prop, this);
                    // Same upgrade rule as the geometry path: only templates before version 36 are
                    // upgraded.
                    if(version < 36)
                    {
                        libDataItem.VersionUpdate(data, version, -1);
                    }
                    ReinforData newReinfData = new ReinforData()
                    {
                        CommandId = operation.CommandId,
                        Id = operation.ParameterId,
                        Data = data,
                        Name = prop.Name
                    };
                    // On an Id clash, the new Id becomes the largest existing Id plus one. For
                    // example, with existing Ids 4 and 7 and a ParameterId of 4, the entry gets Id
                    // 8.
                    if (myWsData.Reinforcements.Any(r => r.Key == newReinfData.Id))
                    {
                        newReinfData.Id = myWsData.Reinforcements.Values.Max(v => v.Id) + 1;
                    }

                    // This runs after any renumbering so that the converted data carries the final
                    // Id, not the template one.
                    libDataItem.SetOperationID(newReinfData.Id, newReinfData.Data);
                    myWsData.Reinforcements.Add(newReinfData.Id, newReinfData);
                    dataRecord.Add(new SyneLin.Common.WsDataRecord()
                    {
                        Action = SyneLin.Common.WsDataRecordAction.Insert,
                        Id = newReinfData.Id,
                        Value = newReinfData,
                        Type = "drdReinforcement"
                    });
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success, or a message when the file yields no parameters. In
        /// that case no command runs and nothing is regenerated.
        /// </summary>
        public string ApplyJsonParams(string path)
        {
            var newParams = GetNewParams(path);
            if (newParams.Count == 0)
                return "No json params could be applied";

            // updateCmdParam.Parameters starts as the workspace collection, and the command works
            // on it together with the new values.
            var updateCmdParam = new UpdateParametersCmdParam();
            updateCmdParam.Parameters = DataWs.Parameters;
            updateCmdParam.NewParamValues = newParams;
            UpdateParametersCommand updateCmd = new UpdateParametersCommand();
            updateCmd.Execute(updateCmdParam);

            // Each resulting value is copied into the DataWs entry with the same key, so DataWs
            // holds the updated values even if the command replaced the collection. Keys that
            // DataWs lacks are ignored.
            if(updateCmdParam.Parameters.Count > 0)
            {
                foreach(var param in updateCmdParam.Parameters)
                {
                    // overwrite wsdata protocol values
                    if(DataWs.Parameters.TryGetValue(param.Key , out var wsParam))
                    {
                        wsParam.Value = param.Value.Value;
                    }
                }
            }
            var appyParamCmdParam = new ApplyParametersCmdParam();
            // The record list must exist before Execute because ApplyParametersCommand fills it.
            appyParamCmdParam.DataRecords = new List<SyneLin.Common.WsDataRecord>();
            appyParamCmdParam.Data = DataWs;
            var applyParamsCmd = new ApplyParametersCommand();
            applyParamsCmd.Execute(appyParamCmdParam);            

            // The records are passed to the recorder before regeneration so they describe the data
            // the rebuilt model comes from.
            myWsDataRecorderInfo.DataRecorderUpdate(appyParamCmdParam.DataRecords);
            FullRegenerateDRDesign();
            return string.Empty;
        }

        /// <summary>
        /// Reads the whole file as a flat JSON object and turns each property into a ParameterData
        /// whose Identifier is the key and whose Value is the ToString of the deserialized value.
        /// For example, {"h": 2} gives Identifier "h" and Value "2". A missing file throws from
        /// File.ReadAllText.
        /// </summary>
        private List<ParameterData> GetNewParams(string path)
        {
            Dictionary<string, object> valueList = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
            var newParams = new List<ParameterData>();
            // A JSON null document deserializes to null, and an empty object {} has no entries;
            // both give an empty list.
            if(valueList != null && valueList.Count > 0)
            {
                foreach(var item in valueList)
                {
                    ParameterData parameterData = new ParameterData();
                    parameterData.Identifier = item.Key;
                    // A JSON null value leaves item.Value null, and ToString then throws. A nested
                    // object or array becomes its JSON text.
                    parameterData.Value = item.Value.ToString();
                    newParams.Add(parameterData);
                }
            }
            return newParams;
        }

        /// <summary>
        /// Adapts a bar end type to the workspace design code. Under EN1992, EN types are kept and
        /// the two ACI hooks map to their EN counterparts, so ACI_HOOK_180 becomes EN_HOOK_180.
        /// Under ACI 318-2014, EN_DIAGONAL_45, EN_HOOK_90, EN_HOOK_135 and EN_NOTCH_45 all become
        /// ACI_HOOK_90, and EN_HOOK_180 becomes ACI_HOOK_180. Any other design code or end type
        /// throws NotImplementedException.
        /// </summary>
        private SyneLin.DRDesign.LongReinfEndType CheckLongReinfEndType(SyneLin.DRDesign.LongReinfEndType type)
        {
            switch (myWsData.HeaderData.DesignCode)
            {
                case SyneLin.WsLibCssService.CodeType.EN1992:
                    switch (type)
                    {
                        case SyneLin.DRDesign.LongReinfEndType.EN_DIAGONAL_45:
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_90:
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_135:
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_180:
                        case SyneLin.DRDesign.LongReinfEndType.EN_NOTCH_45:
                        case SyneLin.DRDesign.LongReinfEndType.EN_U_BAR:
                        case SyneLin.DRDesign.LongReinfEndType.EN_CORNER_BAR:
                            return type;
                        case SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_90:
                            return SyneLin.DRDesign.LongReinfEndType.EN_HOOK_90;
                        case SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_180:
                            return SyneLin.DRDesign.LongReinfEndType.EN_HOOK_180;
                        default:
                            throw new NotImplementedException("CheckLongReinfEndType");
                    }
                // U bars and corner bars are kept under both codes.
                case SyneLin.WsLibCssService.CodeType.ACI3182014:
                    switch (type)
                    {
                        case SyneLin.DRDesign.LongReinfEndType.EN_DIAGONAL_45:
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_90:
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_135:
                            return SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_90;
                        case SyneLin.DRDesign.LongReinfEndType.EN_HOOK_180:
                            return SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_180;
                        case SyneLin.DRDesign.LongReinfEndType.EN_NOTCH_45:
                            return SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_90;
                        case SyneLin.DRDesign.LongReinfEndType.EN_U_BAR:
                        case SyneLin.DRDesign.LongReinfEndType.EN_CORNER_BAR:
                        case SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_90:
                        case SyneLin.DRDesign.LongReinfEndType.ACI_HOOK_180:
                            return type;
                        default:
                            throw new NotImplementedException("CheckLongReinfEndType");
                    }
                default:
                    throw new NotImplementedException("CheckLongReinfEndType");
            }
        }

        /// <summary>
        /// Adapts a stirrup end type the same way. Under EN1992, SEISMIC_HOOK_90 becomes HOOK_90,
        /// and SEISMIC_HOOK_135 and CLOSED_OVERLAPPED become DIAGONAL_45. Under ACI 318-2014,
        /// DIAGONAL becomes SEISMIC_HOOK_90, DIAGONAL_45 becomes SEISMIC_HOOK_135, and the three
        /// plain hooks become SEISMIC_HOOK_90. Other types are kept, and unknown codes or values
        /// throw NotImplementedException.
        /// </summary>
        private SyneLin.DRDesign.StirrupEndType CheckStirrupEndType(SyneLin.DRDesign.StirrupEndType type)
        {
            switch (myWsData.HeaderData.DesignCode)
            {
                case SyneLin.WsLibCssService.CodeType.EN1992:
                    switch (type)
                    {
                        case SyneLin.DRDesign.StirrupEndType.DIAGONAL:
                        case SyneLin.DRDesign.StirrupEndType.DIAGONAL_45:
                        case SyneLin.DRDesign.StirrupEndType.HOOK_90:
                        case SyneLin.DRDesign.StirrupEndType.HOOK_135:
                        case SyneLin.DRDesign.StirrupEndType.HOOK_180:
                        case SyneLin.DRDesign.StirrupEndType.NOTCH_45:
                        case SyneLin.DRDesign.StirrupEndType.NONE:
                        case SyneLin.DRDesign.StirrupEndType.CLOSED:
                            return type;
                        case SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_90:
                            return SyneLin.DRDesign.StirrupEndType.HOOK_90; 
                        case SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_135:
                        case SyneLin.DRDesign.StirrupEndType.CLOSED_OVERLAPPED:
                            return SyneLin.DRDesign.StirrupEndType.DIAGONAL_45; 
                        default:
                            throw new NotImplementedException("CheckStirrupEndType");
                    }
                case SyneLin.WsLibCssService.CodeType.ACI3182014:
                    switch (type)
                    {
                        case SyneLin.DRDesign.StirrupEndType.DIAGONAL:
                            return SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_90;
                        case SyneLin.DRDesign.StirrupEndType.DIAGONAL_45:
                            return SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_135;
                        case SyneLin.DRDesign.StirrupEndType.HOOK_90:
                        case SyneLin.DRDesign.StirrupEndType.HOOK_135:
                        case SyneLin.DRDesign.StirrupEndType.HOOK_180:
                            return SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_90;
                        // NOTCH_45, NONE and CLOSED pass through unchanged under ACI, as do the
                        // seismic and overlapped types.
                        case SyneLin.DRDesign.StirrupEndType.NOTCH_45:
                        case SyneLin.DRDesign.StirrupEndType.NONE:
                        case SyneLin.DRDesign.StirrupEndType.CLOSED:
                        case SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_90:
                        case SyneLin.DRDesign.StirrupEndType.SEISMIC_HOOK_135:
                        case SyneLin.DRDesign.StirrupEndType.CLOSED_OVERLAPPED:
                            return type;
                        default:
                            throw new NotImplementedException("CheckStirrupEndType");
                    }
                default:
                    throw new NotImplementedException("CheckStirrupEndType");
            }
        }

        /// <summary>
        /// The scripting context is reset first so the rebuild does not run against state from the
        /// previous model.
        /// </summary>
        internal void FullRegenerateDRDesign()
        {
            ResetScriptingContext();
            // A null OperationCommandsFilter is passed, so every operation takes part in the
            // rebuild from myWsData.
            var createCommand = new CreateDRDesignModelCommandArg()
            {
                DRDesignOperations = DRDesignOperations,
                LibDataFactory = myOwner.LibDataFactory,
                DRDMaterialFactory = myOwner.DRDMaterialFactory,
                OperationCommandsFilter = null,
                WsData = myWsData,
            };

            var createModelCmd = new DRDModeler.DRDPlugIn.Service.Tools.CreateDRDesignModelCommand(this);
            createModelCmd.Execute(createCommand);

            // The model is read from the argument's DRDesignOperations after Execute. It is handed
            // to CalcController with ClearAction.None and false as the last argument.
            CalcController.ChangeModelProvider(createCommand.DRDesignOperations.DRDesignModel2D, SyneLin.DRDesign.ClearAction.None, false);
        }
    }
}

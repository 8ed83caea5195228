/*
 * Keeps named design parameters and the model data linked to them in step, in both directions, and
 * loads design templates into the model. UpdateParamsFromModel walks every parameter-to-model
 * link, finds the linked library item data (geometry, reinforcement, code setup, materials or load
 * impulses), and hands each pair to GetParamValue. GetParamValue copies the model value into the
 * parameter when they differ and adds an update record to the shared list. ApplyParams goes the
 * other way: it first stores the new parameter values, then pushes them into the model.
 * ApplyTemplate resolves a template file, and ApplyTemplateFromStream checks its version, replays
 * its operation sequences into the data records, and then regenerates the design.
 */
using SyneLin.WsBasicTypes;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using GALVENO;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.GeometricItems;
using SyneLin.Common.Parameters;
using DRDModeler.DRDPlugIn.Service.Tools;
using SyneLin.Controls;
using DRDModeler.Properties;
using DRDModeler.DRDPlugIn.Service;
using SyneLin.WsCommon;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Collects an update record for each parameter whose stored value no longer matches the
        /// linked model property. The caller's list is replaced by a new one, so records the caller
        /// had in it before are not kept; with no links at all the caller gets back an empty list.
        /// </summary>
        private void UpdateParamsFromModel(ref List<WsDataRecord> ret)
        {
            // The command parameter object is only used to hold the new record list and the data
            // set; no command is run on it here.
            ApplyParametersCmdParam commandParams = new ApplyParametersCmdParam();
            commandParams.DataRecords = new List<WsDataRecord>();
            commandParams.Data = DataWs;
            ret = commandParams.DataRecords;

            var dataWs = commandParams.Data;
            if (dataWs.ParamModelLinks == null)
                return;
            // Each link pairs a parameter id with a property id. The property id is decoded into
            // the object that owns the property and the property inside it.
            foreach (var paramLink in dataWs.ParamModelLinks.Values)
            {
                ModelPropDescriptor modelProp = ModelPropDescriptor.CreateFromPropId(paramLink.PropertyId);
                // The parameter is looked up by the id stored in the link, so the link's parameter
                // must exist in the parameter set.
                ParameterData param = dataWs.Parameters[paramLink.ParameterId];

                // The parameter type picks the path. Scalar types are read from library item data
                // through GetParamValue, while Diagram compares a whole polyline. Types not listed
                // here are skipped for this link.
                switch (param.ParameterType)
                {
                    case "String":
                    case "Float":
                    case "Int":
                    case "Bool":
                    case "Enum":
                        // The service checks below are tried in a fixed order. The first one that
                        // recognises the object id also returns the operation id, which is then
                        // used as the key into the matching collection of the data set.
                        int operationId;
                        if(DRDParametersService.IsGeometryDataObject(modelProp.ObjectId, out operationId))
                        {
                            // A link whose operation no longer exists in the geometry set is
                            // skipped, and the parameter keeps its value.
                            if (dataWs.Geometry.Any(g=>g.Key == operationId))
                            {
                                LibItemData operationLibItemData = dataWs.Geometry[operationId].Data;

                                // For geometry objects the property id must be a plain integer
                                // string; any other form makes int.Parse throw.
                                int propId = int.Parse(modelProp.PropertyId);
                                if(GetParamValue(operationLibItemData, param, propId, ret))
                                    continue;
                            }
                        }
                        else if(DRDParametersService.IsReinforcementDataObject(modelProp.ObjectId, out operationId))
                        {
                            int reinfOperationId = operationId;
                            if(dataWs.Reinforcements.Any(g=>g.Key == reinfOperationId))
                            {
                                ReinforData reinforData = dataWs.Reinforcements[reinfOperationId];
                                LibItemData operationLibItemData = reinforData.Data;
                                // The IsActive flag is read from the reinforcement record itself,
                                // not from its library item data, so it is handled here rather
                                // than in GetParamValue.
                                if (modelProp.PropertyId == "IsActive")
                                {
                                    // The stored value must parse as a boolean; bool.Parse accepts
                                    // "True" or "False" in any letter case.
                                    bool paramValue = bool.Parse(param.Value.ToString());
                                    bool isActive = reinforData.IsActive;
                                    if (paramValue == isActive)
                                        continue;

                                    // Written back with bool.ToString, so the stored form becomes
                                    // "True" or "False".
                                    param.Value = isActive.ToString();

                                    ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                                    
                                    continue;
                                }
                                else
                                {
                                    // Starts at -1 so that a composite id that does not split into
                                    // exactly two parts gives an id that the propId > 0 test below
                                    // rejects.
                                    int propId = -1;
                                    // Composite ids are a name prefix plus a numeric part, joined
                                    // by one of the command's separators. Only the numeric part
                                    // after the split becomes the property id; for example, a
                                    // split that yields the two parts "ReinfDiameterObj" and "12"
                                    // gives propId 12.
                                    if(modelProp.PropertyId.StartsWith("ReinfDiameterObj"))
                                    {
                                        var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                        propId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;
                                    }
                                    else if(modelProp.PropertyId.StartsWith("LongReinfEndTypeObj"))
                                    {
                                        var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                        propId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;
                                    }
                                    else if(modelProp.PropertyId.StartsWith("StirrupEndTypeObj"))
                                    {
                                        var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                        propId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;
                                    }
                                    else if(modelProp.PropertyId.StartsWith("StirrupCutNumberObj"))
                                    {
                                        var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                        propId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;
                                    }
                                    else if(modelProp.PropertyId.StartsWith("DiameterOfMandrelObj"))
                                    {
                                        var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                        propId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;
                                    }
                                    else
                                    {
                                        // Any other reinforcement property id must be a plain
                                        // integer string.
                                        propId = int.Parse(modelProp.PropertyId);
                                    }

                                    // An id of zero or below, which includes the -1 from a
                                    // malformed composite id, is skipped without reading the
                                    // model.
                                    if(propId > 0 && GetParamValue(operationLibItemData, param, propId, ret))
                                        continue;
                                }
                            }
                        }
                        else if(DRDParametersService.IsCodeSetupDataObject(modelProp.ObjectId, out operationId))
                        {
                            // Only the first code setup entry is used. The operation id returned
                            // for a code setup object is not used as a key here.
                            var codeSetupData = dataWs.CodeSetup.Count > 0  ? dataWs.CodeSetup.Values.FirstOrDefault() : null;
                            // With no code setup data there is nothing to compare, so the link is
                            // skipped.
                            if (codeSetupData == null)
                                continue;
                            
                            var operationLibItemData = codeSetupData.LibData;
                            int propId = int.Parse(modelProp.PropertyId, CultureInfo.InvariantCulture);
                            if(GetParamValue(operationLibItemData, param, propId, ret))
                                continue;
                        }
                        else if(DRDParametersService.IsDRDMaterialDataObject(modelProp.ObjectId, out operationId))
                        {
                            if(dataWs.DRDMaterialData.Any(g=>g.Key == operationId))
                            {
                                var operationLibItemData = dataWs.DRDMaterialData[operationId].LibData;
                                int propId = int.Parse(modelProp.PropertyId, CultureInfo.InvariantCulture);
                                if(GetParamValue(operationLibItemData, param, propId, ret))
                                    continue;
                            }
                        }
                        else if(DRDParametersService.IsMaterialDataObject(modelProp.ObjectId, out operationId))
                        {
                            if(dataWs.Materials.Any(g=>g.Key == operationId))
                            {
                                // Material library data is obtained through ReadData rather than
                                // read from a field, unlike the other collections.
                                var operationLibItemData = dataWs.Materials[operationId].ReadData();
                                int propId = int.Parse(modelProp.PropertyId, CultureInfo.InvariantCulture);
                                if(GetParamValue(operationLibItemData, param, propId, ret))
                                    continue;
                            }
                        }
                        else if(DRDParametersService.IsLoadImpulseDataObject(modelProp.ObjectId, out operationId))
                        {
                            if(dataWs.LoadImpulses.Any(g=>g.Key == operationId))
                            {
                                var operationLibItemData = dataWs.LoadImpulses[operationId].Data;
                                int propId = int.Parse(modelProp.PropertyId);
                                if(GetParamValue(operationLibItemData, param, propId, ret))
                                    continue;
                            }
                        }
                        // When no branch matched, or the value was already equal, control leaves
                        // the switch here and the loop moves on to the next link.
                        break;
                    case "Diagram":
                        {
                            // Diagram parameters are only resolved for DRD material objects; for
                            // any other object the case falls through to the break below and the
                            // link is skipped.
                            if(DRDParametersService.IsDRDMaterialDataObject(modelProp.ObjectId, out operationId))
                            {
                                if(dataWs.DRDMaterialData.Any(g => g.Key == operationId))
                                {
                                    // The parameter holds the polyline in its string form, so the
                                    // two polylines are compared as strings produced by
                                    // PolylineToString.
                                    string polylineParamStr = param.Value.ToString();
                                    var operationLibItemData = dataWs.DRDMaterialData[operationId].LibData;
                                    var valueStr = modelProp.PropertyId.Split(ApplyParametersCommand.objIdSeparators);
                                    // The diagram property id is always the numeric part of a
                                    // composite id; -1 when the split does not give exactly two
                                    // parts.
                                    int diagramPropId = (valueStr != null && valueStr.Length == 2) ? int.Parse(valueStr[1], CultureInfo.InvariantCulture) : -1;

                                    // The name prefix decides which stored object type the diagram
                                    // is read as: a concrete diagram here, a reinforcement diagram
                                    // in the next branch.
                                    if (modelProp.PropertyId.StartsWith("ConcreteDiagramTypeObj"))
                                    {
                                        GraphDataCmdProp graphData = operationLibItemData.ReadObject<GraphDataCmdProp>(diagramPropId);
                                        string polylineLibItemStr = graphData.Polyline.PolylineToString();
                                                                                
                                        if (polylineParamStr != polylineLibItemStr)
                                        {
                                            // Only a changed polyline string is written back, so
                                            // an unchanged diagram adds no record.
                                            param.Value = polylineLibItemStr;
                                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                                        }
                                    }
                                    else if (modelProp.PropertyId.StartsWith("ReinfDiagramTypeObj"))
                                    {
                                        UserDiagramReinforcementData diagramData = operationLibItemData.ReadObject<UserDiagramReinforcementData>(diagramPropId);
                                        string polylineLibItemStr = diagramData.Polyline.PolylineToString();
                                                                                
                                        if (polylineParamStr != polylineLibItemStr)
                                        {
                                            param.Value = polylineLibItemStr;
                                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                                        }
                                    }
                                    else
                                        throw new NotImplementedException("ApplyParameters");
                                }
                                // Reached whether or not the material operation exists, so a
                                // missing material silently skips the link.
                                continue;
                            }
                        }
                        
                        break;
                }
            }
        }

        #region Params implementation

        /// <summary>
        /// Copies one library property into the parameter when they differ and adds an update
        /// record. It returns false when the values already match, and true after an update. It
        /// also returns true when an Int or Float property id is absent from the library data; in
        /// that case nothing changes. Unsupported parameter types or stored property kinds throw
        /// NotImplementedException.
        /// </summary>
        private bool GetParamValue(LibItemData operationLibItemData, ParameterData param, int propId, List<WsDataRecord> ret)
        {
            DataRec dataRec;

            switch (param.ParameterType)
            {
                case "Int":
                    {
                        // The parameter's stored value is parsed invariantly, so a value that is
                        // not an integer string throws before the model is consulted.
                        int paramValue = int.Parse(param.Value.ToString(), CultureInfo.InvariantCulture);
                        
                        
                        // The raw record is checked first because ReadInt is only used when the
                        // stored kind is Integer; a property of another kind throws below instead
                        // of being converted.
                        if (operationLibItemData.Data.TryGetValue(propId, out dataRec))
                        {
                            
                            if (dataRec.TypeValue == TypeValue.Integer)
                            {
                                
                                int libPropValue = operationLibItemData.ReadInt(propId);

                                if (paramValue == libPropValue)
                                    return false;

                                param.Value = libPropValue.ToString();

                                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                            }
                            else
                            {
                                throw new NotImplementedException("GetParamValue");
                            }                            
                        }
                    }
                    
                    break;
                case "Float":
                    {
                        // Floats are stored and compared in invariant culture, so "0.5" keeps a
                        // dot whatever the user's locale is.
                        double paramValue = double.Parse(param.Value.ToString(), CultureInfo.InvariantCulture);
                        
                        if (operationLibItemData.Data.TryGetValue(propId, out dataRec))
                        {
                            if (dataRec.TypeValue == TypeValue.Double)
                            {
                                double libPropValue = operationLibItemData.ReadDouble(propId);
                                // Compared with a tolerance of 1e-10 rather than exactly, so
                                // rounding noise from serialisation does not produce update
                                // records. For example, 0.30000000000000004 against 0.3 counts as
                                // equal.
                                if (paramValue.IsEqual(libPropValue, 1e-10))
                                {
                                    return false;
                                }
                                
                                param.Value = libPropValue.ToString(CultureInfo.InvariantCulture);

                                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                            }
                            else if(dataRec.TypeValue == TypeValue.Object && dataRec.Type == "ReinfDiameterCmdProp")
                            {
                                ReinfDiameterCmdProp prop = operationLibItemData.ReadObject<ReinfDiameterCmdProp>(propId);
                                if (paramValue.IsEqual(prop.Diameter, 1e-10))
                                {
                                    return false;
                                }
                                param.Value = prop.Diameter.ToString(CultureInfo.InvariantCulture);
                                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                            }
                            else if (dataRec.TypeValue == TypeValue.Object && dataRec.Type == "DiameterOfMandrelCmdProp")
                            {
                                DiameterOfMandrelCmdProp prop = operationLibItemData.ReadObject<DiameterOfMandrelCmdProp>(propId);
                                if (paramValue.IsEqual(prop.Value, 1e-10))
                                {
                                    return false;
                                }
                                param.Value = prop.Value.ToString(CultureInfo.InvariantCulture);
                                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                            }
                            else
                            {
                                throw new NotImplementedException("GetParamValue");
                            }
                        }
                    }
                    
                    break;
                case "Bool":
                    {
                        // Bool properties are read without first checking whether the record
                        // exists or what kind it is, unlike the Int and Float cases.
                        bool paramValue = bool.Parse(param.Value.ToString());
                        bool libPropValue = operationLibItemData.ReadBool(propId);
                        if (paramValue == libPropValue)
                            return false;

                        param.Value = libPropValue.ToString();

                        ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                    }
                    break;
                case "String":
                    {
                        string paramValue = param.Value.ToString();
                        // Strings are compared with ordinal equality, so a difference only in case
                        // still counts as a change.
                        string libPropValue = operationLibItemData.ReadString(propId);

                        if (paramValue == libPropValue)
                            return false;

                        param.Value = libPropValue;

                        ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                    }
                    break;
                // Enum parameters store their value as "TypeName.MemberName", while the model
                // stores either a bare member name or a typed object, so each branch first builds
                // the qualified form before comparing.
                case "Enum":
                    if (operationLibItemData.Data.TryGetValue(propId, out dataRec))
                    {
                        string paramEnumVal = param.Value.ToString();
                        
                        if (dataRec.TypeValue == TypeValue.String)
                        {
                            // A plain string enum is stored in binary form in the record, so it is
                            // deserialised directly from the record data rather than read through
                            // a typed accessor.
                            StringParam libPropValue = DataSerializer<StringParam>.ReadBIN(dataRec.Data);

                            Dictionary<string, string> enumDictionary = GetEnumDictionary();
                            string newValue = string.Empty;
                            string lib;
                            // The enum type name comes from the member-name lookup. For example, a
                            // stored "Circle" becomes "WallShapeCode.Circle". A member name that
                            // is not in the lookup returns false and leaves the parameter
                            // unchanged.
                            if (enumDictionary.TryGetValue(libPropValue.Value, out lib))
                            {
                                newValue = $"{lib}.{libPropValue.Value}";
                                if (paramEnumVal == newValue)
                                    return false;
                            }
                            else
                                return false;

                            param.Value = newValue;

                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                        }
                        else if(dataRec.TypeValue == TypeValue.Object && dataRec.Type == "LongReinfEndTypeDataCmdProp")
                        {
                            LongReinfEndTypeDataCmdProp prop = operationLibItemData.ReadObject<LongReinfEndTypeDataCmdProp>(propId);
                            // Typed enum objects carry their own enum type, so the prefix is fixed
                            // per object type; for example, an end type of Hook would give
                            // "LongReinfEndType.Hook".
                            string newValue = $"LongReinfEndType.{prop.EndType}";
                            if (paramEnumVal == newValue)
                                return false;

                            param.Value = newValue;

                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                        }
                        else if (dataRec.TypeValue == TypeValue.Object && dataRec.Type == "StirrupEndTypeDataCmdProp")
                        {
                            StirrupEndTypeDataCmdProp prop = operationLibItemData.ReadObject<StirrupEndTypeDataCmdProp>(propId);
                            string newValue = $"StirrupEndType.{prop.EndTypeStirrup}";
                            if (paramEnumVal == newValue)
                                return false;

                            param.Value = newValue;

                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                        }
                        else if (dataRec.TypeValue == TypeValue.Object && dataRec.Type == "StirrupCutTypeDataCmdProp")
                        {
                            StirrupCutTypeDataCmdProp prop = operationLibItemData.ReadObject<StirrupCutTypeDataCmdProp>(propId);
                            string newValue = $"StirrupCutType.{prop.CutType}";
                            if (paramEnumVal == newValue)
                                return false;

                            param.Value = newValue;

                            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = param.Id, Value = param, Type = "drdParameters" });
                        }
                        else
                        {
                            throw new NotImplementedException("GetParamValue");
                        }

                        
                    }
                    break;
                // Parameter types other than the five handled above throw, so GetParamValue must
                // only be called for scalar types.
                default:
                    throw new NotImplementedException("GetParamValue");
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Maps a bare enum member name to the name of its enum type, for building qualified enum
        /// parameter values. A new dictionary is built on every call. Member names must be unique
        /// across all types, because a repeated key would make the collection initializer throw
        /// ArgumentException on each call.
        /// </summary>
        private Dictionary<string, string> GetEnumDictionary()
        {
            return new Dictionary<string, string>
            {
                { "General", "WallShapeCode" },
                { "Rectangular", "WallShapeCode" },
                { "Circle", "WallShapeCode" },
                { "No", "TrimMemberType" },
                { "Begin", "TrimMemberType" },
                { "End", "TrimMemberType" },
                { "Both", "TrimMemberType" },
                { "Bottom", "HaunchAlignment" },
                { "Axis", "HaunchAlignment" },
                { "Top", "HaunchAlignment" },
                { "None", "DappedEndHaunchType" },
                { "Left", "DappedEndHaunchType" },
                { "Right", "DappedEndHaunchType" },
                { "Point", "TypeLinePosition" },
                { "OnWallEdge", "TypeLinePosition" },
                { "FromBegin", "EdgeOrientationType" },
                { "FromEnd", "EdgeOrientationType" },
                { "New", "BearingPlateSelect" },
                { "Existing", "BearingPlateSelect" },
                { "InLcs", "LoadDirection" },
                { "InGcs", "LoadDirection" },
                { "Polyline", "TypeLinePosition" },
                { "WholeLength", "TypeEdgePosition" },
                { "PartEdge", "TypeEdgePosition" },
                { "PerpendicularFirstSegmentPlus", "TypeBarDistanceVector" },
                { "PerpendicularFirstSegmentMinus", "TypeBarDistanceVector" },
                { "Bilinear", "ConcDiagramType" },
                { "Parabolic", "ConcDiagramType" },
                { "BilinerWithAnInclinedTopBranch", "ReinfDiagramType" },
                { "BilinerWithOutAnInclinedTopBranch", "ReinfDiagramType" }
            };
        }

        /// <summary>
        /// Pushes new parameter values into the model in two steps, and the order matters. The
        /// update command first writes the new values into the data set's parameter collection, and
        /// then the apply command reads those stored values to change the model. The caller's list
        /// is replaced by the records the apply command produces.
        /// </summary>
        private void ApplyParams(List<ParameterData> parameters, ref List<WsDataRecord> ret)
        {
            UpdateParametersCmdParam updateParams = new UpdateParametersCmdParam();
            updateParams.Parameters = DataWs.Parameters;
            updateParams.NewParamValues = parameters;
            UpdateParametersCommand updateCommand = new UpdateParametersCommand();
            updateCommand.Execute(updateParams);

            ApplyParametersCmdParam commandParams = new ApplyParametersCmdParam();
            commandParams.DataRecords = new List<WsDataRecord>();
            commandParams.Data = DataWs;
            ret = commandParams.DataRecords;
            ApplyParametersCommand command = new ApplyParametersCommand();
            command.Execute(commandParams);
        }

        /// <summary>
        /// Returns null when no 2D design model is loaded; otherwise it returns the model's own
        /// nonconformity collection.
        /// </summary>
        public SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities GetModelNonconformities()
        {
            if (DRDesignModel2D == null)
                return null;

            return DRDesignModel2D.Nonconformities;
        }

        /// <summary>
        /// Applies the template.
        /// </summary>
        /// <param name="template">Template file name. If filename is not set and new template form is enabled, user could select a template from new template form</param>
        public List<SyneLin.Common.WsDataRecord> ApplyTemplate(string template, bool reinfTemplate)
        {
            // Returned empty when no template is chosen or found, so callers can always iterate
            // the result.
            List<WsDataRecord> ret = new List<WsDataRecord>();
            string applyTemplate = @template;

            // With no file name given, a template is looked up through the template provider.
            // Without a provider the method returns at once with no records.
            if (string.IsNullOrEmpty(applyTemplate))
            {
                TemplateService.ITemplateFileManagerProvider templateProvider = GetTemplateProvider();
                if (templateProvider == null)
                    return ret;

                var topFactory = new SyneLin.DRDesign.Topology.DRDesignTopologyFactory();
                var topology = topFactory.GetTopology(DRDesignModel2D);
                // The lookup key is built from the member model code of the current model's
                // topology, so each member model type has its own set of templates.
                string templatePath = "DRDMemberCode_" + topology.DRMemberModelCode.ToString();

                templateProvider.BeginGetTemplate(templatePath, (res) =>
                {
                    // The callback stores the chosen template's path only when the task ran to
                    // completion. Otherwise applyTemplate stays empty and the check below returns
                    // the empty list.
                    var task = templateProvider.EndGetTemplate(res);
                    if (task != null && task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                    {
                        applyTemplate = templateProvider.GetTemplatePath(task.Value);
                    }
                }, null);
            }

            if (string.IsNullOrEmpty(applyTemplate))
                return ret;

            // The file is opened read-only, and the using block closes it after the template has
            // been applied, even if applying it throws.
            using (FileStream fs = new FileStream(applyTemplate, FileMode.Open, FileAccess.Read))
            {
                ApplyTemplateFromStream(fs, ret, reinfTemplate);
            }
            
            return ret;
        }

        /// <summary>
        /// Applies a template stream to the current design. It adds a record for each replayed
        /// operation to the given list, pushes those records to the data recorder, and then
        /// regenerates the whole design. When reinfTemplate is true only the reinforcement
        /// operations are replayed. The stream must be seekable, because it is read twice from the
        /// start.
        /// </summary>
        public void ApplyTemplateFromStream(Stream templateStream, List<WsDataRecord> dataRecord, bool reinfTemplate)
        {
            SyneLin.DRDesign.Data.DRDesignData design = null;
            // Stays 0 when the template has no Version element or its text is not an integer, and
            // a version-0 template passes the check below.
            int templateVersion = 0;
            // Rewound first so that a stream already read by the caller is still loaded from the
            // start.
            templateStream.Seek(0, SeekOrigin.Begin);
            XmlDocument myData = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the template
            // refers to.
            myData.XmlResolver = null;
            myData.Load(templateStream);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(myData.NameTable);
            // Template files are serialised data contracts, so the Version element lives in the
            // data contract namespace and can only be found through this prefix.
            nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.DRDesign.Data");
            Int32.TryParse(myData.SelectSingleNode("//dc:Version", nsmgr)?.InnerText, out templateVersion);
            // Templates with a version above 36 are rejected with an exception before any model
            // data is changed.
            if (templateVersion > 36)
                throw new InvalidOperationException("I can not apply the Template created in later version.");
                


            // XmlDocument.Load consumed the stream, so it is rewound again before the design
            // operations deserialise it themselves.
            templateStream.Seek(0, SeekOrigin.Begin);
            design = myDRDesignOperations.ApplyTemplate(templateStream, reinfTemplate);
            
            // Only the wall sequence is checked. When it fails, the user has already seen an error
            // and the method returns before any record is added or the model is regenerated.
            if (!CheckTemplate(design.WallSequence, design.WallProperties))
                return;

            if (!reinfTemplate)
            {
                // Geometry sequences are replayed in this fixed order, starting with walls and
                // ending with line supports. Each call appends its records to the same list, so
                // the records keep this order.
                ApplyTemplateGeomCommand(dataRecord, design.WallSequence, design.WallProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.SegmentSequence, design.SegmentProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.DappedEndSequence, design.DappedEndProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.OpeningSequence, design.OpeningProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.BearingPlateSequence, design.BearingPlateProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.HangingSequence, design.HangingProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.FixingDeviceSequence, design.FixingDeviceProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.PointSupportSequence, design.PointSupportProperties, templateVersion);
                ApplyTemplateGeomCommand(dataRecord, design.LineSupportSequence, design.LineSupportProperties, templateVersion);
            }
            // Reinforcement is replayed for both template kinds, after any geometry, so it can
            // refer to geometry that the template has just created.
            ApplyTemplateReinforcementCommand(dataRecord, design.ReinforcementSequence, design.ReinforcementProperties, templateVersion);

            // The recorder is updated with all collected records at once, before the full
            // regeneration rebuilds the design from the updated data.
            myWsDataRecorderInfo.DataRecorderUpdate(dataRecord);
            
            FullRegenerateDRDesign();
        }

        /// <summary>
        /// Returns false and shows an error as soon as any operation's property data is 1D member
        /// or frame joint data while the current data set has no cross sections, since such
        /// elements cannot be applied without one. Operations whose parameter id has no property
        /// entry are ignored, and an empty sequence passes.
        /// </summary>
        private bool CheckTemplate(SyneLin.DRDesign.Data.DRDesignOperatingSequence sequences, SyneLin.DRDesign.Data.DRDesignPropData properties)
        {
            foreach (var item in sequences.Operations)
            {
                if (properties.Items.ContainsKey(item.ParameterId))
                {
                    var data = properties.Items[item.ParameterId];
                    if (data is SyneLin.DRDesign.Data.Member1DData || data is SyneLin.DRDesign.Data.FrameJointData)
                    {
                        if (this.DataWs.CrossSections.Count == 0)
                        {
                            MessageDialog.Error(Resources.NotApplyTemplateCssMissing, null);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}

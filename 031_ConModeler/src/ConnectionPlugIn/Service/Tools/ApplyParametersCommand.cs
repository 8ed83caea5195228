/*
 * Applies user-edited connection parameters to the connection data and turns each change into
 * WsDataRecord entries in the command parameter's DataRecords list. ApplyParameters walks the
 * parameter-to-model links three times. The first walk replaces changed materials. The second
 * writes cross-sections, beams and operation properties through SetCssParamValue, SetParamValue
 * and SetFastenerParamValue. The third runs only when some expression calls a model lookup
 * function or contains brackets: it regenerates the connection and evaluates those deferred
 * expressions against it. GetExpressionInstance builds the NCalc expressions and supplies the
 * custom functions for anchors, bolt grids, value counts, text joining and model queries. The
 * ModifiedMaterials, ModifiedBeams, ModifiedCss and NewBoltAssemblies dictionaries on
 * ApplyParametersCmdParam are shared state that the walks fill and the record-building steps read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MprlModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using NCalc;
using NCalc.Domain;
using Unity;
using AnchorType = SyneLin.OpenModel.Parameters.AnchorType;
using BoltShearType = SyneLin.OpenModel.Parameters.BoltShearType;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Command wrapper around ApplyParameters. GetExpressionInstance is public and static, so other
    /// code can build the same expressions with the same custom functions.
    /// </summary>
    public class ApplyParametersCommand : ICommand
    {
        /// <summary>
        /// Builder passed to the ConItemModel that ApplyParameters creates for the deferred,
        /// model-dependent expressions.
        /// </summary>
        private readonly IConnectionBuilder ConnectionBuilder;

        /// <summary>
        /// Only stores the builder. Nothing is built or regenerated until ApplyParameters finds a
        /// deferred expression.
        /// </summary>
        public ApplyParametersCommand(IConnectionBuilder connectionBuilder)
        {
            ConnectionBuilder = connectionBuilder;
        }

        /// <summary>
        /// Receives the debug messages logged when a cross-section expression fails to evaluate.
        /// Such failures are otherwise passed over, and processing continues with the next step.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.connectionplugin.service.tools.ApplyParametersCmdParam");

        /// <summary>
        /// Beam object ids have the form 'Beam~N'. Splitting on this character leaves the numeric
        /// beam id at index 1, so 'Beam~7' gives 7.
        /// </summary>
        private static readonly char[] beamObjIdSeparators = { '~' };

        /// <summary>
        /// The result never depends on the argument, so the command is never disabled by a bound
        /// control.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Raised after every Execute, with a null sender and null event args, so bound controls
        /// query CanExecute again.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The argument must be an ApplyParametersCmdParam. The 'as' cast turns anything else into
        /// null, and ApplyParameters dereferences it at once. The boolean result is discarded,
        /// because the output travels through the argument's DataRecords list.
        /// </summary>
        public void Execute(object arg)
        {
            var parameter = arg as ApplyParametersCmdParam;
            ApplyParameters(parameter);
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(null, null);
            }
        }

        /// <summary>
        /// Returns true on every path that doesn't throw, including when there are no links. The
        /// real output is the records appended to parameter.DataRecords plus the edits made to
        /// parameter.Data. Bad id text, missing dictionary keys, unresolved enum types and unknown
        /// weld types throw out of this method to the caller.
        /// </summary>
        internal bool ApplyParameters(ApplyParametersCmdParam parameter)
        {
            ConnectionDataContract connectionData = parameter.Data;
            CodeType designCode = connectionData.HeaderData.DesignCode;
            Dictionary<int, ParameterModelLink> ParamModelLinks = connectionData.ParamModelLinks;
            // Without links no parameter drives the model, so nothing is changed or recorded.
            if (ParamModelLinks == null)
                return true;
            //Contains OpCommandData of operations, which will be updated. Key - operation Id, Value - OpCommandData
            Dictionary<int, OpCommandData> modifiedOperations = new Dictionary<int, OpCommandData>();
            // Set when the second walk skips an expression that needs the regenerated model. It is
            // the only trigger for the third walk.
            bool modifiedSelfDependent = false;

            // Materials get their own walk before anything else. SetCssParamValue, called in the
            // next walk, checks ModifiedMaterials to decide whether a cross-section must take over
            // a changed material.
            foreach (var paraLinks in ParamModelLinks.Values)
            {
                var desc = ModelPropDescriptor.CreateFromPropId(paraLinks.PropertyId);
                // A link pointing to a parameter id that isn't in connectionData.Parameters throws
                // KeyNotFoundException here.
                var param = connectionData.Parameters[paraLinks.ParameterId];

                if (param.ParameterType == "Material")
                {
                    // The material id is the leading number of the object id, so '3_x' gives 3
                    // (see GetProjectItemId).
                    int materilaId = GetProjectItemId(desc.ObjectId);
                    MaterialData materialData = parameter.Data.Materials[materilaId];
                    // The parameter value is JSON for a MaterialParam that carries the chosen
                    // library table id, item id and name.
                    MaterialParam materialParam = JsonConvert.DeserializeObject<MaterialParam>(param.Value.ToString());

                    string materialName = materialData.ReadName();
                    // Only an empty current name or a different name causes a replacement. An
                    // identical name leaves the material untouched and unrecorded.
                    if (string.IsNullOrEmpty(materialName) || !materialName.Equals(materialParam.Name))
                    {
                        // update the material
                        var mprlMaterial = MprlSimpleService.GetMprlElement(materialParam.TableId, materialParam.ItemId) as SyneLin.MprlModel.Material.IMprlMaterial;
                        // The new library reference keeps the old material type and takes its
                        // country code from the library element, fetched by table and item id.
                        MaterialMprlData materialMprdData = new MaterialMprlData
                        {
                            CountryCode = CI.Common.CountryCodeExtensions.GetCodeType(mprlMaterial.CountryCode),
                            Type = materialData.IdMprl.Type,
                            Name = materialParam.Name,
                            TableId = materialParam.TableId,
                            Id = materilaId
                        };

                        materialMprdData.Id = materilaId; // it seems it is not set
                        materialData.IdMprl = materialMprdData;
                        // The material is both updated on the connection data and queued for a
                        // MaterialData update record near the end of this method.
                        parameter.ModifiedMaterials[materilaId] = materialData;
                    }
                }         
            }

            // Second walk: each non-material link is routed by parameter type and object id to a
            // cross-section, a beam or an operation.
            foreach (var paraLinks in ParamModelLinks.Values)
            {
                var desc = ModelPropDescriptor.CreateFromPropId(paraLinks.PropertyId);
                var param = connectionData.Parameters[paraLinks.ParameterId];
                // GetBoltDiameter, GetBeamPlateThickness and GetValue read the connection model
                // through conItemModel. That model is not passed in this walk, so evaluating them
                // here would dereference null. The same string test is repeated in the third walk
                // to pick up exactly these links.
                if (param.ParameterType == ParameterDataType.Expression.ToString() &&
                    (param.Value.ToString().Contains("GetBoltDiameter") || param.Value.ToString().Contains("GetBeamPlateThickness") || param.Value.ToString().Contains("GetValue") || param.Value.ToString().Contains("[") || param.Value.ToString().Contains("]")))
                {
                    // if expression contains GetBoltDiameter, GetBeamPlateThickness, GetValue or path query execute it later when values are regenerated.
                    modifiedSelfDependent = true;
                    continue;
                }

                // A cross-section link is either a Css parameter or an expression whose object id
                // contains '_Css'. For example, '12_Css' targets cross-section 12.
                if (param.ParameterType == ParameterDataType.Css.ToString() ||
                    (param.ParameterType == ParameterDataType.Expression.ToString() && desc.ObjectId.Contains("_Css")))
                {
                    //edit cross-section
                    int cssId = GetProjectItemId(desc.ObjectId);
                    // Css parameters go straight to SetCssParamValue. Expressions are evaluated
                    // first and reach it only if evaluation throws.
                    if (param.ParameterType == ParameterDataType.Expression.ToString())
                    {
                        try
                        {
                            // Passing parameter, param and desc turns on the ProfileBuilder
                            // dispatch at the end of the function handler. The functions called by
                            // the expression therefore edit the cross-section themselves.
                            NCalc.Expression e = GetExpressionInstance(param.Value.ToString(), connectionData.Parameters, parameter,  param, desc);
                            e.Evaluate(); // evaluation of this expression calls modification of CSS 
                            continue;
                        }
                        catch (Exception ex)
                        {
                            // After a failure the link falls through to SetCssParamValue, which
                            // reads the same value as CrossSectionParam JSON.
                            ideaLogger.LogDebug($"Get instance from expesion '{param.Value}' failed", ex);//ignore
                        }
                    }
                    // Reached for Css parameters and for expressions whose evaluation threw.
                    SetCssParamValue(parameter, param, cssId);
                }
                else if (param.ParameterType == ParameterDataType.Material.ToString())
                {
                    //update in Operation
                    continue;
                }
                else if (desc.ObjectId.StartsWith(PrimitiveType.Beam.ToString()))
                {
                    //edit beam
                    int beamId = int.Parse(desc.ObjectId.Split(beamObjIdSeparators)[1], CultureInfo.InvariantCulture);

                    // beamId is the number after '~' in the object id. The beam must exist in
                    // connectionData.Beams, or the indexer throws.
                    ConnectionPlugIn.BeamData modifiedBeam = connectionData.Beams[beamId];

                    LibItemData operationLibItemData = modifiedBeam.Data;

                    // The IsActive property id is the name 'IsActive', not a number, so it must be
                    // handled before the int.Parse below.
                    if (desc.PropertyId == CommonPrpStr.IsActive.ToString())
                    {
                        // The parameter states whether the beam is active while the beam stores
                        // the opposite flag, so 'True' clears Deactive. bool.Parse throws on any
                        // text other than true or false.
                        modifiedBeam.Deactive = !bool.Parse(param.Value.ToString());
                    }
                    else
                    {
                        // All other beam property ids must be numeric text.
                        int propId = int.Parse(desc.PropertyId, CultureInfo.InvariantCulture);
                        if (!SetParamValue(operationLibItemData, param, propId, designCode, connectionData, parameter))
                        {
                            // An unchanged or unsupported value keeps the beam out of
                            // ModifiedBeams.
                            continue;
                        }
                    }
                    // The IsActive path always records the beam, even when the flag keeps its
                    // value.
                    parameter.ModifiedBeams[beamId] = modifiedBeam;
                }
                else
                {
                    //edit operation
                    int opId = int.Parse(desc.ObjectId, CultureInfo.InvariantCulture);

                    // opId was parsed from the whole object id, so operation object ids must be
                    // plain integers such as '5'.
                    ConnectionPlugIn.OpCommandData modifiedOp = connectionData.OpCommands[opId];

                    LibItemData operationLibItemData = modifiedOp.Data;

                    if (desc.PropertyId == CommonPrpStr.IsActive.ToString())
                    {
                        // Operations store the active flag directly, without the inversion used
                        // for beams.
                        modifiedOp.IsActive = bool.Parse(param.Value.ToString());
                    }
                    else
                    {
                        int propId = int.Parse(desc.PropertyId, CultureInfo.InvariantCulture);
                        // Bolt and Anchor parameters share the AnchorParam JSON shape.
                        // SetFastenerParamValue always returns true, so these operations are
                        // always recorded.
                        if (param.ParameterType == ParameterDataType.Bolt.ToString() || param.ParameterType == ParameterDataType.Anchor.ToString())
                        {
                            if (!SetFastenerParamValue(connectionData, parameter.NewBoltAssemblies, operationLibItemData, param, propId))
                            {
                                continue;
                            }
                        }
                        else if (!SetParamValue(operationLibItemData, param, propId, designCode, connectionData, parameter))
                        {
                            continue;
                        }
                    }

                    // Keyed by id, so several links editing one operation produce a single update
                    // record.
                    modifiedOperations[opId] = modifiedOp;
                }
            }

            // New bolt assemblies are emitted first and use the Unknown action instead of Update.
            foreach (var newBound in parameter.NewBoltAssemblies) // we do not has new anchors yet
            {
                parameter.DataRecords.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Unknown,
                    Id = newBound.Key,
                    Type = TypeIdent.BoltAssemblyData.ToString(),
                    Value = newBound.Value
                });
            }

            // The order of records is: new bolt assemblies, then operations, beams, cross-sections
            // and materials.
            foreach (var oprndata in modifiedOperations)
            {
                parameter.DataRecords.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Update,
                    Id = oprndata.Key,
                    Type = TypeIdent.OpCommandData.ToString(),
                    Value = oprndata.Value
                });
            }

            // ModifiedBeams, ModifiedCss and ModifiedMaterials belong to the command parameter.
            // Entries already there before this call are emitted too.
            foreach (var modifiedbeamData in parameter.ModifiedBeams)
            {
                parameter.DataRecords.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Update,
                    Id = modifiedbeamData.Key,
                    Type = TypeIdent.BeamData.ToString(),
                    Value = modifiedbeamData.Value
                });
            }

            foreach (var modifiedCss in parameter.ModifiedCss)
            {
                parameter.DataRecords.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Update,
                    Id = modifiedCss.Key,
                    Type = TypeIdent.CrossSectionData.ToString(),
                    Value = modifiedCss.Value
                });
            }

            // Materials come last among the update records, even though they were changed in the
            // first walk.
            foreach (var modifiedMaterials in parameter.ModifiedMaterials)
            {
                parameter.DataRecords.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Update,
                    Id = modifiedMaterials.Key,
                    Type = TypeIdent.MaterialData.ToString(),
                    Value = modifiedMaterials.Value
                });
            }

            // Third walk, reached only when the second walk deferred at least one expression.
            if (modifiedSelfDependent)
            {
                // A fresh dictionary stops operations already recorded above from being emitted
                // again, unless the deferred expressions change them.
                modifiedOperations = new Dictionary<int, OpCommandData>();

                IConnectionBuilder connBuilder = parameter.ConnItemPersitence.Container.Resolve<IConnectionBuilder>();
                ConnEditorScriptContext scriptContext = new ConnEditorScriptContext(parameter.ConnItemPersitence,parameter.PreDesignService);
                // The model reads the connection through ConnItemPersitence and uses the builder
                // injected into this command. Its script context gives GetBoltDiameter its
                // connector lookup by name.
                ConItemModel conItemModel = new ConItemModel(parameter.ConnItemPersitence, ConnectionBuilder, scriptContext);

                // The connection is regenerated before any deferred expression runs, so the lookup
                // functions read the regenerated model.
                conItemModel.FullRegenerateConnection();

                foreach (var paraLinks in ParamModelLinks.Values)
                {
                    var desc = ModelPropDescriptor.CreateFromPropId(paraLinks.PropertyId);
                    var param = connectionData.Parameters[paraLinks.ParameterId];

                    // Selects exactly the links that the second walk skipped, using the same test.
                    if (param.ParameterType == ParameterDataType.Expression.ToString() &&
                        (param.Value.ToString().Contains("GetBoltDiameter") || param.Value.ToString().Contains("GetBeamPlateThickness") || param.Value.ToString().Contains("GetValue") || param.Value.ToString().Contains("[") || param.Value.ToString().Contains("]")))
                    {
                        // Only the '_Css' half of this test can hold here, because the parameter
                        // type is already known to be Expression.
                        if (param.ParameterType == ParameterDataType.Css.ToString() ||
                            (param.ParameterType == ParameterDataType.Expression.ToString() && desc.ObjectId.Contains("_Css")))
                        {
                            //edit cross-section
                            try
                            {
                                // conItemModel is passed together with parameter, param and desc,
                                // so both the model lookup functions and the ProfileBuilder
                                // dispatch are available.
                                NCalc.Expression e = GetExpressionInstance(param.Value.ToString(), connectionData.Parameters, parameter, param, desc, conItemModel);
                                e.Evaluate(); // evaluation of this expression calls modification of CSS 
                                continue;
                            }
                            catch (Exception ex)
                            {
                                ideaLogger.LogDebug($"Get instance from expesion '{param.Value}' failed", ex);//ignore
                            }
                            // Cross-section links end here whether or not evaluation succeeded.
                            // Unlike the second walk, there is no fallback to SetCssParamValue.
                            continue;
                        }

                        //edit operation
                        int opId = int.Parse(desc.ObjectId, CultureInfo.InvariantCulture);

                        // Every other deferred link is treated as an operation. Its object id must
                        // be a plain integer and its property id numeric, because this walk has no
                        // IsActive branch.
                        ConnectionPlugIn.OpCommandData modifiedOp = connectionData.OpCommands[opId];

                        LibItemData operationLibItemData = modifiedOp.Data;

                        int propId = int.Parse(desc.PropertyId, CultureInfo.InvariantCulture);
                        // Only a change reported by SetParamValue adds the operation to this
                        // walk's records.
                        if (SetParamValue(operationLibItemData, param, propId, designCode, connectionData, parameter, conItemModel))
                        {
                            modifiedOperations[opId] = modifiedOp;
                        }
                    }
                }

                // An operation changed in both the second and third walks gets an Update record
                // from each walk.
                foreach (var oprndata in modifiedOperations)
                {
                    parameter.DataRecords.Add(new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Update,
                        Id = oprndata.Key,
                        Type = TypeIdent.OpCommandData.ToString(),
                        Value = oprndata.Value
                    });
                }
            }
            return true;
        }

        /// <summary>
        /// Takes a CrossSectionParam JSON value and either replaces the cross-section with a new
        /// rolled section or refreshes its material, then registers the result in ModifiedCss. A
        /// cssId missing from CrossSections throws before the try. Any exception inside the try
        /// ends the method with nothing added to ModifiedCss.
        /// </summary>
        private static void SetCssParamValue(ApplyParametersCmdParam parameter, ParameterData param, int cssId)
        {
            CrossSectionData cssData = parameter.Data.CrossSections[cssId];
            try
            {
                CrossSectionParam cssParam = JsonConvert.DeserializeObject<CrossSectionParam>(param.Value.ToString());
                string cssName = cssData.ReadFullName();
                LibItemData cssLibItemData = cssData.ReadData();
                MaterialMprlData materilaMprl = null;
                int materialMprlId = -1;
                int materialId = -1;
                string materialMprlName = string.Empty;
                // Finds the first data record holding a MaterialMprlData object. Its key is reused
                // below, so an updated material lands in the same slot. If no such record exists,
                // both ids stay -1.
                foreach (var mprlRec in cssLibItemData.Data)
                {
                    if (mprlRec.Value.TypeValue == TypeValue.Object && mprlRec.Value.Type == nameof(MaterialMprlData))
                    {
                        materilaMprl = cssLibItemData.ReadObject<MaterialMprlData>(mprlRec.Key);
                        materialMprlId = mprlRec.Key;
                        materialMprlName = materilaMprl.MprlName;
                        materialId = materilaMprl.Id;
                        break;
                    }
                }

                MaterialData materialData = null;
                // The order of the || terms matters. TryGetValue runs only when the name is kept
                // and a material record exists, so materialData is set only in that case. A kept
                // name with material 4 in ModifiedMaterials rewrites the material slot. A changed
                // name builds a new section and leaves materialData null.
                if (string.IsNullOrEmpty(cssName) || !cssName.Equals(cssParam.Name) || materilaMprl == null || parameter.ModifiedMaterials.TryGetValue(materialId, out materialData))
                {
                    materialData?.ReadMprlName();

                    //then create css
                    CrossSectionData newCss = cssData;
                    // A new rolled section is built only for a real name change. An empty current
                    // name keeps the existing section data and still records it.
                    if (!string.IsNullOrEmpty(cssName) && !cssName.Equals(cssParam.Name))
                    {
                        var cssMprlElemnt = MprlSimpleService.GetMprlElement(cssParam.TableId, cssParam.ItemId);
                        // The new section takes the library reference of the material found in the
                        // old section's data. If no material record was found, the id is -1 and
                        // the lookup throws inside the try.
                        MaterialData material = parameter.Data.Materials[materialId];
                        var mprlCross = cssMprlElemnt as SyneLin.MprlModel.CrossSections.IMprlCrossSection;
                        newCss = CrossSectionData.SimpleRolled(cssParam.TableId, cssParam.Name, mprlCross.CrossSectionType.ToString(), material.IdMprl, null);
                        // Keeps the id of the replaced section, so records and later lookups still
                        // address the same cross-section.
                        newCss.Id = cssId;
                    }

                    if (materialData != null)
                    {
                        // Writes the changed material's library reference into the slot found
                        // above, then stores the data back on the section.
                        cssLibItemData = newCss.ReadData();
                        cssLibItemData.WriteObject(materialMprlId, materialData.IdMprl);
                        newCss.WriteData(cssLibItemData);
                    }

                    // Stored in the connection data so later links see the new section, and in
                    // ModifiedCss so a CrossSectionData record is emitted.
                    parameter.Data.CrossSections[cssId] = newCss;
                    parameter.ModifiedCss[cssId] = newCss;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the integer before the first '_', or the whole string parsed when there is no
        /// '_'. For example, '12_Css' gives 12 and '7' gives 7. A string that starts with '_', or
        /// has a non-numeric prefix, throws FormatException.
        /// </summary>
        private static int GetProjectItemId(string objIdString)
        {
            var objItemSepPos = objIdString.IndexOf('_');
            if (objItemSepPos > 0) // everything after _
            {
                // Keeps only the text before the separator and drops the separator and everything
                // after it.
                objIdString = objIdString.Substring(0, objItemSepPos);
            }

            return int.Parse(objIdString, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Updates the operationLibItemData
        /// </summary>
        /// <param name="connectionData"></param>
        /// <param name="newBoltAssemblies"></param>
        /// <param name="operationLibItemData"></param> out changed operatoin
        /// <param name="param"></param>
        /// <param name="propId"></param>
        /// <returns> True if the parameter value had changed</returns>
        private static bool SetFastenerParamValue(ConnectionDataContract connectionData, Dictionary<int, BoltAssemblyData> newBoltAssemblies, LibItemData operationLibItemData, ParameterData param, int propId)
        {
            // Bolt and Anchor parameters are both read as AnchorParam.
            AnchorParam anchorParam = JsonConvert.DeserializeObject<AnchorParam>(param.Value.ToString());

            int boltAssemblyId = -1;
            if (!string.IsNullOrEmpty(anchorParam.Name))
            {
                // Looks for an existing bolt assembly by library name. FirstOrDefault on a
                // dictionary yields a pair with a null Value when nothing matches, so the check is
                // on Value rather than on the pair.
                var anchorBoltAssembly = connectionData.BoltAssembly.FirstOrDefault(p => p.Value.MprlId.Name == anchorParam.Name);
                if (anchorBoltAssembly.Value != null)
                {
                    boltAssemblyId = anchorBoltAssembly.Key;
                }
            }

            // Only a positive id is written. With no match, the operation keeps whatever assembly
            // reference it already had.
            if (boltAssemblyId > 0)
            {
                operationLibItemData.WriteObject<BoltAssemblyOpCmdProp>(401, new BoltAssemblyOpCmdProp { Id = boltAssemblyId });
            }

            // The values below are written unconditionally, without comparing them to the old
            // ones, which is why the method always returns true.
            operationLibItemData.WriteEnum(403, anchorParam.CoordinateSystem);
            // Null grids are skipped rather than cleared. A JSON value that omits rows or columns
            // leaves the stored grid as it was.
            WriteObjectIfNotNull(404, anchorParam.Rows, operationLibItemData);//"Rows"
            WriteObjectIfNotNull(409, anchorParam.Cols, operationLibItemData);//"Cols"
            WriteObjectIfNotNull(425, anchorParam.RowsNegative, operationLibItemData);//"RowsNegative
            WriteObjectIfNotNull(426, anchorParam.ColsNegative, operationLibItemData);//"ColsNegative
            operationLibItemData.WriteEnum(406, anchorParam.RowsSymmetry);
            operationLibItemData.WriteEnum(411, anchorParam.ColsSymmetry);
            operationLibItemData.WriteEnum(407, anchorParam.RowsPosition);
            operationLibItemData.WriteEnum(412, anchorParam.ColsPosition);
            operationLibItemData.WriteEnum(414, anchorParam.PolarInput);
            WriteObjectIfNotNull(415, anchorParam.Radii, operationLibItemData);//"Radii"
            // Counts is converted to the library's integer list. Null counts leave the stored
            // property untouched.
            IList<int> counts = anchorParam.Counts?.ToList();
            WriteObjectIfNotNull(416, counts != null ? new CI.Common.Integers(counts) : null, operationLibItemData);
            WriteObjectIfNotNull(417, anchorParam.Angles, operationLibItemData);//"Angles"
            operationLibItemData.WriteEnum(418, anchorParam.PolarPosition);
            operationLibItemData.WriteEnum(408, anchorParam.RowsGridType);
            operationLibItemData.WriteEnum(413, anchorParam.ColsGridType);
            operationLibItemData.WriteBool(422, anchorParam.ShearInThread);
            // Enums are mapped by member name between the parameter enum types and the data enum
            // types (see ConvertEnum).
            operationLibItemData.WriteEnum(423, ConvertEnum<SyneLin.OpenModel.Parameters.BoltShearType, SyneLin.Connections.Data.BoltShearType>(anchorParam.BoltInteraction));
            operationLibItemData.WriteDouble(419, anchorParam.Length);
            operationLibItemData.WriteEnum(420, ConvertEnum<SyneLin.OpenModel.Parameters.AnchorType, SyneLin.Connections.Data.AnchorType>(anchorParam.AnchorTypeData));
            operationLibItemData.WriteDouble(421, anchorParam.AnchorTypeSize);
            operationLibItemData.WriteBool(424, true);
            return true;
        }

        /// <summary>
        /// Writes the value only when it is non-null. A null never overwrites or removes an
        /// existing record.
        /// </summary>
        private static void WriteObjectIfNotNull<T>(int id, T value, LibItemData libItemData) where T : class, new()
        {
            if (value != null)
            {
                libItemData.WriteObject<T>(id, value);
            }
        }

        /// <summary>
        /// Converts by member name, so a member named Block becomes the member named Block in the
        /// target enum. If TTo has no member of that name, TryParse fails and the zero value of TTo
        /// is returned without any error.
        /// </summary>
        private static TTo ConvertEnum<TFrom, TTo>(TFrom from)
            where TFrom : struct
            where TTo : struct
        {
            TTo to;
            Enum.TryParse(from.ToString(), out to);

            return to;
        }

        /// <summary>
        /// Updates the operationLibItemData
        /// </summary>
        /// <param name="connectionData"></param>
        /// <param name="operationLibItemData"></param> out changed operatoin
        /// <param name="param"></param>
        /// <param name="propId"></param>
        /// <returns> True if the parameter value had changed</returns>
        private static bool SetParamValue(LibItemData operationLibItemData, ParameterData param, int propId, CodeType designCode, ConnectionDataContract connectionData, ApplyParametersCmdParam parameter, ConItemModel conItemModel = null)
        {
            // Each branch parses the stored text for its type, compares it with the current value
            // and writes only when they differ. False means nothing was written, so callers leave
            // the item out of the update records.
            var parameters = connectionData.Parameters;
            if (param.ParameterType == ParameterDataType.Int.ToString())
            {
                // get the value from operation by propId
                // must be number                
                int valueNumber = int.Parse(param.Value.ToString(), CultureInfo.InvariantCulture);
                // Parsing uses invariant culture and accepts integers only. '12' works, but '12.0'
                // throws FormatException out of this method.
                int oldValue = operationLibItemData.ReadInt(propId);
                if (valueNumber == oldValue)
                {
                    return false;// continue with next parameter
                }

                operationLibItemData.WriteInt(propId, valueNumber);
            }
            else if (param.ParameterType == ParameterDataType.Float.ToString())
            {
                // must be number                
                var valueNumber = double.Parse(param.Value.ToString(), CultureInfo.InvariantCulture);
                // The text must use '.' as its decimal separator, for example '2.5', whatever the
                // UI culture is.
                DataRec oldValuet;
                // A float only updates a property that already has a record. The stored record's
                // type decides how the number is applied.
                if (operationLibItemData.Data.TryGetValue(propId, out oldValuet))
                {

                    if (oldValuet.TypeValue == TypeValue.Double)
                    {
                        //except weld length set as welddata
                        if (propId == 103)
                        {
                            // Property id 103 is kept equal to the Size of the WeldDataCmdProp
                            // stored at id 105. The change is detected against that Size and
                            // written to both places.
                            WeldDataCmdProp weldData = operationLibItemData.ReadObject<WeldDataCmdProp>(105);
                            // The comparison uses GALVENO.Extension.IsEqual, whereas the Expression
                            // branch below compares with exact ==.
                            if (GALVENO.Extension.IsEqual(valueNumber, weldData.Size))
                            {
                                return false;// continue with next parameter
                            }

                            weldData.Size = valueNumber;
                            operationLibItemData.WriteObject<WeldDataCmdProp>(105, weldData);
                            operationLibItemData.WriteDouble(propId, valueNumber);
                        }
                        else
                        {
                            var oldValue = operationLibItemData.ReadDouble(propId);
                            if (GALVENO.Extension.IsEqual(valueNumber, oldValue))
                            {
                                return false;// continue with next parameter
                            }
                            operationLibItemData.WriteDouble(propId, valueNumber);
                        }
                    }
                    else if (operationLibItemData.Data[propId].Type == nameof(SyneLin.OpenModel.Parameters.NumberGroups))
                    {

                        // must be number                
                        SyneLin.OpenModel.Parameters.NumberGroups oldValue = operationLibItemData.ReadObject<SyneLin.OpenModel.Parameters.NumberGroups>(propId);
                        // The old value counts as equal only if it has capacity one at both levels
                        // and its single value equals the new number. Anything else is replaced by
                        // one group holding the new value.
                        if (oldValue.Capacity == 1 && oldValue[0].Capacity == 1 && oldValue[0][0].Value == valueNumber)
                        {
                            return false;// continue with next parameter
                        }
                        operationLibItemData.WriteObject<SyneLin.OpenModel.Parameters.NumberGroups>(propId, SyneLin.OpenModel.Parameters.NumberGroups.Create(valueNumber));
                    }
                    else
                    {
                        // Any other record type is read as a plate, and the number becomes its
                        // thickness, compared exactly.
                        PlateMprlData oldPlateMprl = operationLibItemData.ReadObject<PlateMprlData>(propId);
                        if (valueNumber == oldPlateMprl.Thickness)
                        {
                            return false;// continue with next parameter
                        }
                        oldPlateMprl.Thickness = valueNumber;
                        operationLibItemData.WriteObject<PlateMprlData>(propId, oldPlateMprl);
                    }
                }
            }
            else if (param.ParameterType == ParameterDataType.Bool.ToString())
            {
                // must be on/off
                bool value = bool.Parse(param.Value.ToString());
                // bool.Parse accepts 'true' or 'false' in any letter case and throws for other
                // text such as '1'.
                bool oldValue = operationLibItemData.ReadBool(propId);
                if (value == oldValue)
                {
                    return false;// continue with next parameter
                }

                operationLibItemData.WriteBool(propId, value);
            }
            else if (param.ParameterType == ParameterDataType.String.ToString())
            {
                // must be string               
                string value = param.Value.ToString();
                string oldValue = operationLibItemData.ReadString(propId);
                // The comparison is ordinal and case-sensitive, so 'abc' and 'ABC' count as
                // different and get written.
                if (value == oldValue)
                {
                    return false;// continue with next parameter
                }
                operationLibItemData.WriteString(propId, value);
            }
            else if (param.ParameterType == ParameterDataType.Expression.ToString())
            {

                // No cmd parameter, param or descriptor is passed, so the ProfileBuilder dispatch
                // stays off. conItemModel is null on the second walk and set on the third.
                NCalc.Expression e = GetExpressionInstance(param.Value.ToString(), parameters, null,  null, null, conItemModel);

                try
                {
                    // Evaluation and every cast below sit inside the try. A failing expression or
                    // a result of the wrong type shows an error dialog and reports no change.
                    object valueObject = e.Evaluate();

                    // The stored record's type, not the parameter's type, decides how the result
                    // is converted. A propId with no record throws here and ends in the catch.
                    switch (operationLibItemData.Data[propId].TypeValue)
                    {

                        case TypeValue.Double:
                            // The result is converted to double, so an expression that NCalc
                            // evaluates as an integer is accepted too.
                            // Comparison here is exact ==, unlike the tolerance check in the Float
                            // branch.
                            double valueD = Convert.ToDouble(valueObject, CultureInfo.InvariantCulture);
                            if (propId == 103)
                            {
                                WeldDataCmdProp weldData = operationLibItemData.ReadObject<WeldDataCmdProp>(105);
                                if (valueD == weldData.Size)
                                {
                                    return false;// continue with next parameter
                                }

                                weldData.Size = valueD;
                                operationLibItemData.WriteObject<WeldDataCmdProp>(105, weldData);
                                operationLibItemData.WriteDouble(propId, valueD);
                            }
                            else
                            {
                                var oldValue = operationLibItemData.ReadDouble(propId);
                                if (valueD == oldValue)
                                {
                                    return false;// continue with next parameter
                                }
                                operationLibItemData.WriteDouble(propId, valueD);
                            }
                            break;
                        case TypeValue.Int:
                            int valueI;
                            // A double result is rounded to nearest with ties to even, so 2.5
                            // gives 2 and 3.5 gives 4. Any other result must be a boxed int, or
                            // the unboxing cast throws into the catch.
                            if (valueObject.GetType() == typeof(double))
                            {
                                valueI = (int)Math.Round((double)valueObject);
                            }
                            else
                            {
                                valueI = (int)valueObject;
                            }
                            int oldValue = operationLibItemData.ReadInt(propId);
                            if (valueI == oldValue)
                            {
                                return false;// continue with next parameter
                            }
                            operationLibItemData.WriteInt(propId, valueI);
                            break;
                        case TypeValue.String:
                            string oldValueS = operationLibItemData.ReadString(propId);
                            // object.Equals compares without casting. Only the write below
                            // requires the result to be a string.
                            if (object.Equals(valueObject, oldValueS))
                            {
                                return false;// continue with next parameter
                            }
                            operationLibItemData.WriteString(propId, (string)valueObject);
                            break;
                        case TypeValue.Bool:
                            // A non-bool result throws on this cast and ends in the catch.
                            bool bvalu = (bool)valueObject;
                            bool oldValueB = operationLibItemData.ReadBool(propId);
                            if (bvalu == oldValueB)
                            {
                                return false;// continue with next parameter
                            }
                            operationLibItemData.WriteBool(propId, bvalu);
                            break;
                        case TypeValue.Object:
                            // An anchor result comes from AnchorPolar, AnchorOrthogonal or Bolts.
                            // It is serialised to JSON so SetFastenerParamValue can read it like
                            // an Anchor parameter, and it is always treated as a change.
                            if (operationLibItemData.Data[propId].Type == nameof(BoltAssemblyOpCmdProp))
                            {
                                AnchorParam anchorParam = (AnchorParam)valueObject;
                                var param1 = new ParameterData();
                                param1.Value = JsonConvert.SerializeObject(anchorParam);
                                SetFastenerParamValue(connectionData, parameter.NewBoltAssemblies, operationLibItemData, param1, propId);
                            }
                            else if (operationLibItemData.Data[propId].Type == nameof(PlateMprlData))
                            {
                                var oldValuePlateData = operationLibItemData.ReadObject<PlateMprlData>(propId);
                                // The result must be a boxed double. An expression such as 10
                                // evaluates to an integer and fails this cast.
                                double value = (double)valueObject;
                                if (value == oldValuePlateData.Thickness)
                                {
                                    return false;// continue with next parameter
                                }
                                oldValuePlateData.Thickness = value;
                                operationLibItemData.WriteObject<PlateMprlData>(propId, oldValuePlateData);
                            }
                            else if (operationLibItemData.Data[propId].Type == nameof(SyneLin.OpenModel.Parameters.NumberGroups))
                            {
                                // must be number                
                                SyneLin.OpenModel.Parameters.NumberGroups oldValue = operationLibItemData.ReadObject<SyneLin.OpenModel.Parameters.NumberGroups>(propId);
                                double newValue = 0.0;
                                // The result is round-tripped through text in the current culture,
                                // so integer and double results both work. Non-numeric text
                                // returns false.
                                if (double.TryParse(valueObject.ToString(),out double test))
                                {
                                    newValue = test;
                                }
                                else
                                {
                                    return false;
                                }
                                if (oldValue.Capacity == 1 && oldValue[0].Capacity == 1 && oldValue[0][0].Value == newValue)
                                {
                                    return false;// continue with next parameter
                                }
                                operationLibItemData.WriteObject<SyneLin.OpenModel.Parameters.NumberGroups>(propId, SyneLin.OpenModel.Parameters.NumberGroups.Create(newValue));
                            }
                            
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The message is shown to the user and the item is reported unchanged. The
                    // caller goes on with the remaining links.
                    SyneLin.Controls.MessageDialog.Error(ex.Message);
                    return false;
                }
            }
            else if (param.ParameterType == ParameterDataType.Weld.ToString())
            {
                // Weld values are written without comparing them to the old value, so this branch
                // always reports a change.
                WeldParam valueWeld = JsonConvert.DeserializeObject<WeldParam>(param.Value.ToString());
                // The weld material is included only when the weld names both a library table and
                // a material name. Otherwise the written weld has size and type only, and any
                // earlier material is replaced.
                if (valueWeld.TableId != Guid.Empty && !string.IsNullOrEmpty(valueWeld.Name))
                {
                    var materialWeldMprlData = new MaterialMprlData()
                    {
                        Type = MaterialType.Welded,
                        TableId = valueWeld.TableId,
                        Name = valueWeld.Name
                    };
                    var weldDataToCmd = new WeldDataCmdProp()
                    {
                        Size = valueWeld.Size,
                        WeldType = ConvertWeldType(valueWeld.WeldType),
                        Material = materialWeldMprlData
                    };
                    operationLibItemData.WriteObject(propId, weldDataToCmd);
                }
                else
                {
                    var weldDataToCmd = new WeldDataCmdProp()
                    {
                        Size = valueWeld.Size,
                        WeldType = ConvertWeldType(valueWeld.WeldType)
                    };
                    operationLibItemData.WriteObject(propId, weldDataToCmd);
                }

            }
            else if (param.ParameterType == ParameterDataType.Enum.ToString())
            {
                // The value has the form '<integer> <type name>', for example '2 BoltShearType'.
                // Text without a space fails when values[1] is read.
                string[] values = param.Value.ToString().Split(' ');
                int valueInt = GetEnumValue(values[0]);
                Type enumType = GetEnumType(values[1]);

                // Enum values are compared as integers. The resolved type is needed only so
                // ReadEnum and WriteEnum can interpret the stored value.
                int oldValueInt = Convert.ToInt32(operationLibItemData.ReadEnum(propId, enumType));
                if (valueInt == oldValueInt)
                {
                    return false;// continue with next parameter
                }
                operationLibItemData.WriteEnum(propId, valueInt, enumType);
            }
            else
            {
                // Parameter types without a branch here, such as Css, Material, Bolt or Anchor,
                // are never written by this method.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formats a double with invariant culture so joined text uses '.'. On a comma-decimal
        /// culture, 2.5 becomes '2.5' rather than '2,5'. Other values use their own ToString.
        /// </summary>
        private static string GetStringValue(object value)
        {
            if (value.GetType().Name == nameof(Double))
            {
                double valueStr;
                // The current-culture ToString and TryParse round-trip recovers the number before
                // it is formatted again.
                if (double.TryParse(value.ToString(), out valueStr))
                {
                    return valueStr.ToString(CultureInfo.InvariantCulture);
                }
                return value.ToString();
            }
            return value.ToString();
        }

        // this evaluates the function from prc
        public static NCalc.Expression GetExpressionInstance(string expr, Dictionary<int, ParameterData> Parameters, ApplyParametersCmdParam parameter = null, ParameterData paramValue = null, ModelPropDescriptor desc = null, IConItemModel conItemModel = null)
        {
            // Only builds the expression; nothing runs until the caller calls Evaluate. The
            // handler below is called for each function in the expression and receives the
            // arguments as unevaluated expressions. The ProfileBuilder dispatch needs parameter,
            // paramValue and desc to all be set, and the model lookup functions need conItemModel.
            NCalc.Expression e = new NCalc.Expression(expr);
            // The if blocks are independent rather than else-if. A call can pass through a named
            // handler and then reach the ProfileBuilder dispatch at the end, which sets Result to
            // true.
            e.EvaluateFunction += delegate (string name, FunctionArgs args)
            {
                // AnchorPolar(name, length, count, type, radii..., '#', angles...): numbers before
                // '#' are radii and numbers after it are angles. AnchorPolar('A', 300, 4,
                // 'Standard', 100, '#', 0, 90) gives length 300, count 4, radii [100] and angles
                // [0, 90].
                if (name == nameof(ProfileBuilder.AnchorPolar))
                {
                    var anchorName = (string)args.Parameters[0].Evaluate();
                    // Length is parsed from text in the current culture, and unparsable text
                    // leaves it at 0.
                    double.TryParse(args.Parameters[1].Evaluate().ToString(), out var length);
                    var angles = new List<double>();
                    var radii = new List<double>();
                    bool pushBack = false;
                    // Arguments 0 to 3 are fixed, so the scan starts at index 4. Non-numeric text
                    // other than '#' is not added to either list.
                    for (int i = 4; i < args.Parameters.Count(); i++)
                    {
                        var parameterValue = args.Parameters[i].Evaluate();
                        double parsedValue;
                        if (double.TryParse(parameterValue.ToString(), out parsedValue))
                        {
                            if (pushBack)
                            {
                                angles.Add(parsedValue);
                            }
                            else
                            {
                                radii.Add(parsedValue);
                            }
                        }
                        else if ((string)parameterValue == "#")
                        {
                            pushBack = true;
                        }
                    }

                    var anchorParam = new AnchorParam() { Name = anchorName, Length = length };

                    // search for anchor
                    var mprlFilter = new MprlFilter();
                    mprlFilter.ContainerType = TableContainerType.Bolt;
                    // The anchor name is searched in the bolt tables of the library. When it is
                    // found, the item and table ids are filled in; otherwise only the name is set.
                    IMprlElementHeader mprlBolt = MprlSimpleService.MprlStorage.SearchElement(mprlFilter, anchorName, null);
                    if (mprlBolt != null)
                    {
                        anchorParam.ItemId = mprlBolt.UniqueElementId;
                        anchorParam.TableId = mprlBolt.DatabaseTableUniqueId;
                    }

                    // Any type text other than the two washer-plate names falls back to Standard.
                    var type = (string)args.Parameters[3].Evaluate();
                    switch (type)
                    {
                        case nameof(AnchorType.WasherPlateCircular):
                            anchorParam.AnchorTypeData = AnchorType.WasherPlateCircular;
                            break;
                        case nameof(AnchorType.WasherPlateRectangular):
                            anchorParam.AnchorTypeData = AnchorType.WasherPlateRectangular;
                            break;
                        default:
                            anchorParam.AnchorTypeData = AnchorType.Standard;
                            break;
                    }

                    // Every polar anchor gets polar coordinates, shear in thread, Block
                    // interaction and a position relative to the hole.
                    anchorParam.ShearInThread = true;
                    anchorParam.CoordinateSystem = CoordinateSystemMethod.Polar;
                    anchorParam.BoltInteraction = BoltShearType.Block;
                    anchorParam.PolarPosition = PositionRelatedTo.Hole;
                    anchorParam.Angles = SyneLin.OpenModel.Parameters.NumberGroups.Create(angles);
                    anchorParam.Radii = SyneLin.OpenModel.Parameters.NumberGroups.Create(radii);
                    int test;
                    // The count is set only if its text parses as an integer. A count such as 4.5
                    // leaves Counts null, and SetFastenerParamValue then skips it.
                    if (int.TryParse(args.Parameters[2].Evaluate().ToString(), out test))
                    {
                        anchorParam.Counts = new List<int> { test };
                    }

                    args.Result = anchorParam;
                }

                // ToString(x) returns x as text. ToString(x, sep, y, ...) joins every value after
                // the separator, so ToString(12.5, 'x', 3) gives '12.5x3'. With exactly two
                // arguments, the second is ignored.
                if (name == nameof(ProfileBuilder.ToString))
                {
                    var result = GetStringValue(args.Parameters[0].Evaluate());
                    if (args.Parameters.Length > 2)
                    {
                        var separator = args.Parameters[1].Evaluate().ToString();
                        for (int i = 2; i < args.Parameters.Length; i++)
                        {
                            result += separator + GetStringValue(args.Parameters[i].Evaluate());
                        }
                    }
                    
                    args.Result = result;
                }

                // AnchorOrthogonal(name, symmetric, rows..., '#', cols...): each entry is either a
                // ValueCount or a plain number, which becomes a single value.
                // AnchorOrthogonal('A', true, 50, '#', 80, 80) gives rows [50] and cols [80, 80].
                if (name == nameof(ProfileBuilder.AnchorOrthogonal))
                {
                    var anchorName = (string)args.Parameters[0].Evaluate();
                    var symetry = (bool)args.Parameters[1].Evaluate();
                    var rows = new List<ValueCount>();
                    var cols = new List<ValueCount>();
                    bool pushBack = false;
                    for (int i = 2; i < args.Parameters.Length; i++)
                    {
                        var valueCount = args.Parameters[i].Evaluate();
                        // Null entries, such as the result of ValueCount with a count of 0, are
                        // skipped.
                        if (valueCount != null)
                        {
                            var valueCountHelper = valueCount as ValueCount;
                            if (valueCountHelper != null)
                            {
                                if (pushBack)
                                {
                                    cols.Add(valueCountHelper);
                                }
                                else
                                {
                                    rows.Add(valueCountHelper);
                                }

                            }
                            else
                            {
                                double newValue;
                                if (double.TryParse(valueCount.ToString(), out newValue))
                                {
                                    if (pushBack)
                                    {
                                        cols.Add(ValueCount.Create(newValue));
                                    }
                                    else
                                    {
                                        rows.Add(ValueCount.Create(newValue));
                                    }

                                }
                                else if ((string)valueCount == "#")
                                {
                                    pushBack = true;
                                }
                            }

                        }
                            
                    }

                    // This layout sets no length or counts, so SetFastenerParamValue writes the
                    // defaults of AnchorParam for them.
                    var anchorParam = new AnchorParam() { Name = anchorName };

                    // search for anchor
                    var mprlFilter = new MprlFilter();
                    mprlFilter.ContainerType = TableContainerType.Bolt;
                    IMprlElementHeader mprlBolt = MprlSimpleService.MprlStorage.SearchElement(mprlFilter, anchorName, null);
                    if (mprlBolt != null)
                    {
                        anchorParam.ItemId = mprlBolt.UniqueElementId;
                        anchorParam.TableId = mprlBolt.DatabaseTableUniqueId;
                    }


                    // The symmetric flag sets only the rows. Column symmetry keeps its default.
                    if (symetry)
                    {
                        anchorParam.RowsSymmetry = Symmetry.Line;
                    }
                    else
                    {
                        anchorParam.RowsSymmetry = Symmetry.None;
                    }

                    anchorParam.ShearInThread = true;
                    anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                    anchorParam.BoltInteraction = BoltShearType.Block;
                    anchorParam.PolarPosition = PositionRelatedTo.Hole;
                    anchorParam.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(rows);
                    anchorParam.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(cols);

                    args.Result = anchorParam;
                }

                // Bolts(name, orientation, groups...): '#' markers split the values into positive
                // rows, positive columns, negative rows and negative columns, in that order.
                // Values after a fourth '#' are dropped. Bolts('A', 'Rectangle', 40, '#', 60, '#',
                // 40) fills rows [40], cols [60] and negative rows [40].
                if (name == nameof(ProfileBuilder.Bolts))
                {
                    var anchorName = (string)args.Parameters[0].Evaluate();
                    var orientationString = (string)args.Parameters[1].Evaluate();
                    var rowsPos = new List<ValueCount>();
                    var colsPos = new List<ValueCount>();
                    var rowsNeg = new List<ValueCount>();
                    var colsNeg = new List<ValueCount>();
                    int pushBack = 0;
                    for (int i = 2; i < args.Parameters.Length; i++)
                    {
                        var valueCount = args.Parameters[i].Evaluate();

                        if (valueCount != null)
                        {
                            var valueCountHelper = valueCount as ValueCount;
                            if (valueCountHelper != null)
                            {
                                switch (pushBack)
                                {
                                    case 0:
                                        rowsPos.Add(valueCountHelper);
                                        break;
                                    case 1:
                                        colsPos.Add(valueCountHelper);
                                        break;
                                    case 2:
                                        rowsNeg.Add(valueCountHelper);
                                        break;
                                    case 3:
                                        colsNeg.Add(valueCountHelper);
                                        break;
                                }

                            }
                            else
                            {
                                double newValue;
                                if (double.TryParse(valueCount.ToString(), out newValue))
                                {
                                    switch (pushBack)
                                    {
                                        case 0:
                                            rowsPos.Add(ValueCount.Create(newValue));
                                            break;
                                        case 1:
                                            colsPos.Add(ValueCount.Create(newValue));
                                            break;
                                        case 2:
                                            rowsNeg.Add(ValueCount.Create(newValue));
                                            break;
                                        case 3:
                                            colsNeg.Add(ValueCount.Create(newValue));
                                            break;
                                    }

                                }
                                else if ((string)valueCount == "#")
                                {
                                    pushBack++;
                                }
                            }

                        }

                    }

                    var anchorParam = new AnchorParam() { Name = anchorName };

                    // search for anchor
                    var mprlFilter = new MprlFilter();
                    mprlFilter.ContainerType = TableContainerType.Bolt;
                    IMprlElementHeader mprlBolt = MprlSimpleService.MprlStorage.SearchElement(mprlFilter, anchorName, null);
                    if (mprlBolt != null)
                    {
                        anchorParam.ItemId = mprlBolt.UniqueElementId;
                        anchorParam.TableId = mprlBolt.DatabaseTableUniqueId;
                    }

                    // The orientation text chooses the positions and symmetry. Unknown text gets
                    // the same settings as Rectangle.
                    switch (orientationString)
                    {
                        case nameof(BoltsOrientationType.ToProfileSymmetrical):
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.MainProfile;
                            anchorParam.ColsPosition = PositionRelatedTo.MainProfile;
                            anchorParam.RowsSymmetry = Symmetry.Line;
                            anchorParam.ColsSymmetry = Symmetry.Line;
                            break;
                        case nameof(BoltsOrientationType.ToProfile):
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.MainProfile;
                            anchorParam.ColsPosition = PositionRelatedTo.MainProfile;
                            anchorParam.RowsSymmetry = Symmetry.None;
                            anchorParam.ColsSymmetry = Symmetry.None;
                            break;
                        case nameof(BoltsOrientationType.RectangleSymmetrical):
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.Connection;
                            anchorParam.ColsPosition = PositionRelatedTo.Connection;
                            anchorParam.RowsSymmetry = Symmetry.Line;
                            anchorParam.ColsSymmetry = Symmetry.Line;
                            break;
                        case nameof(BoltsOrientationType.Rectangle):
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.Connection;
                            anchorParam.ColsPosition = PositionRelatedTo.Connection;
                            anchorParam.RowsSymmetry = Symmetry.None;
                            anchorParam.ColsSymmetry = Symmetry.None;
                            break;
                        case nameof(BoltsOrientationType.TopOfSteel):
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.Operation;
                            anchorParam.ColsPosition = PositionRelatedTo.Connection;
                            anchorParam.RowsSymmetry = Symmetry.None;
                            anchorParam.ColsSymmetry = Symmetry.Line;
                            break;
                        default:
                            anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                            anchorParam.RowsPosition = PositionRelatedTo.Connection;
                            anchorParam.ColsPosition = PositionRelatedTo.Connection;
                            anchorParam.RowsSymmetry = Symmetry.None;
                            anchorParam.ColsSymmetry = Symmetry.None;
                            break;

                    }

                    // These settings apply to every orientation and are set after the switch.
                    anchorParam.ShearInThread = true;
                    anchorParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
                    anchorParam.BoltInteraction = BoltShearType.Block;
                    anchorParam.PolarPosition = PositionRelatedTo.Hole;
                    anchorParam.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(rowsPos);
                    anchorParam.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(colsPos);
                    anchorParam.RowsNegative = SyneLin.OpenModel.Parameters.NumberGroups.Create(rowsNeg);
                    anchorParam.ColsNegative = SyneLin.OpenModel.Parameters.NumberGroups.Create(colsNeg);

                    args.Result = anchorParam;
                }

                // ValueCount(value, count) rounds count half away from zero, so 2.5 gives 3. A
                // count of 0 or less yields null, which the grid functions skip. Unparsable
                // arguments leave Result unset.
                if (name == nameof(ProfileBuilder.ValueCount))
                {
                    if (double.TryParse(args.Parameters[0].Evaluate().ToString(), out var value) 
                        && double.TryParse(args.Parameters[1].Evaluate().ToString(), out var count))
                    {
                        if (count > 0)
                            args.Result = ValueCount.Create(value, (int)Math.Round(count, MidpointRounding.AwayFromZero));
                        else
                            args.Result = null;
                    }
                }

                // Returns the diameter of the connector named by the last operation in Items order
                // that has a Fastening with a FastenerName. With fasteners in operations 1 and 3,
                // operation 3's is used. The result is 0 if none resolves. conItemModel must be
                // set.
                if (name == nameof(ProfileBuilder.GetBoltDiameter))
                {
                    args.Result = 0;
                    var operation = conItemModel.ConnectionOperations.ConnectionData.Properties.Items.AsEnumerable().Reverse();
                    foreach (var op in operation)
                    {
                        // The properties are read by reflection, so any operation type that
                        // exposes these property names takes part.
                        var fast = op.Value.GetType()?.GetProperty("Fastening")?.GetValue(op.Value);
                        if (fast != null)
                        {
                            var fastName = fast.GetType()?.GetProperty("FastenerName")
                                ?.GetValue(fast);
                            if (fastName != null)
                            {
                                IConnectorProperties prop = conItemModel.ScriptContext.GetConnectorByName(fastName.ToString());
                                if (prop != null)
                                {
                                    args.Result = prop.Diameter;
                                    break;
                                }
                            }
                        }
                    }

                }

                // GetBeamPlateThickness(beam, plateType): the beam is found by name, or by
                // operation id when the name has the operation-argument form. The result is the
                // first plate whose PartType matches plateType, ignoring case. Otherwise it is the
                // first plate's thickness, or 0.
                if (name == nameof(ProfileBuilder.GetBeamPlateThickness))
                {
                    bool wasCssFound = false;
                    var name1 = (string)args.Parameters[0].Evaluate();
                    var plateType = (string)args.Parameters[1].Evaluate();
                    IConnectedBeam beam = conItemModel.ConnectionModel.GetBeamByName(name1);
                    if (beam == null && ConnectionTemplatesTools.IsBeamByOperationArg(name1))
                    {
                        beam = conItemModel.ConnectionModel.BeamByOperationId(ConnectionTemplatesTools.ParseBeamOperationId(name1));
                        if (beam == null)
                        {
                            wasCssFound = true;
                            args.Result = null;
                            // An operation-form name whose beam is missing throws, which aborts
                            // the whole evaluation. The callers catch it.
                            throw new InvalidOperationException("BeamByOperationID not found");
                        }
                    }

                    if (beam != null)
                    {
                        foreach (var plate in beam.Plates)
                        {
                            if (plate.Value.PartType.ToString().Equals(plateType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                wasCssFound = true;
                                args.Result = plate.Value.Thickness;
                                break;
                            }
                        }

                        if (!wasCssFound && beam.Plates.Count > 0)
                        {
                            args.Result = beam.Plates.First().Value.Thickness;
                        }
                        else if (!wasCssFound)
                        {
                            args.Result = 0;
                        }
                    }
                    else
                        args.Result = 0;
                }

                // GetValue(name, path): the path is split on '.' and resolved one property at a
                // time by FindProperty, for example 'Plates.Count' on a beam. If no source
                // resolves the path, Result ends as null.
                if (name == nameof(ProfileBuilder.GetValue))
                {
                    bool wasObjectFound = false;
                    var name1 = (string)args.Parameters[0].Evaluate();
                    string[] properties = ((string)args.Parameters[1].Evaluate()).Split('.');
                    IConnectedBeam beam = conItemModel.ConnectionModel.GetBeamByName(name1);
                    if (beam != null)
                    {
                        // Each attempt gets a fresh Queue because FindProperty consumes the queue
                        // it is given.
                        wasObjectFound = FindProperty(args, new Queue(properties), beam);
                    }

                    // This check runs even after a name match. For an operation-form name, the
                    // beam found by operation id therefore wins, and a missing beam throws.
                    if (ConnectionTemplatesTools.IsBeamByOperationArg(name1))
                    {
                        beam = conItemModel.ConnectionModel.BeamByOperationId(ConnectionTemplatesTools.ParseBeamOperationId(name1));
                        if (beam != null)
                        {
                            wasObjectFound = FindProperty(args, new Queue(properties), beam);
                        }
                        else
                        {
                            wasObjectFound = true;
                            args.Result = null;
                            throw new InvalidOperationException("BeamByOperationID not found");
                        }
                    }

                    // Parts are tried only if neither beam lookup resolved the path.
                    if (!wasObjectFound)
                    {
                        IConnectionPart part = conItemModel.ConnectionModel.GetPartByName(name1);
                        if (part != null)
                        {
                            wasObjectFound = FindProperty(args, new Queue(properties), part);
                        }
                    }

                    if (!wasObjectFound)
                    {
                        foreach (var param in conItemModel.ConnectionModel.Parameters)
                        {
                            // Parameter objects are matched through a reflected Name property, so
                            // each entry must expose one.
                            var pname = param.Value.GetType().GetProperty(@"Name").GetValue(param.Value);
                            if (name1.Equals(pname.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (FindProperty(args, new Queue(properties), param.Value))
                                {
                                    wasObjectFound = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!wasObjectFound)
                    {
                        // Beam properties are the last source, matched by Name ignoring case.
                        foreach (var beamProperty in conItemModel.ConnectionOperations.ConnectionData.BeamProperties
                            .Items)
                        {
                            if (name1.Equals(beamProperty.Value.Name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (FindProperty(args, new Queue(properties), beamProperty.Value))
                                {
                                    wasObjectFound = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!wasObjectFound)
                    {
                        args.Result = null;
                    }
                }
                // Only the cross-section paths of ApplyParameters pass all three arguments. In
                // that case a public ProfileBuilder method with the function's name is invoked
                // with the raw argument expressions, and Result is set to true.
                if (desc != null && paramValue != null && parameter != null)
                {
                    var message = new ProfileBuilder() { desc = desc, paramValue = paramValue, parameter = parameter };

                    var method = typeof(ProfileBuilder).GetMethod(name);
                    if (method != null)
                    {
                        method.Invoke(message, new object[] { args.Parameters });
                        args.Result = true;
                    }
                }
            };
            // Binds the connection's parameters by identifier. Types not listed here, such as Css,
            // Material, Weld or Enum, are not bound, so an expression that refers to them cannot
            // resolve them.
            foreach (var param in Parameters)
            {
                switch (param.Value.ParameterType)
                {
                    case nameof(ParameterDataType.Expression):
                        // Expression parameters are bound as nested expressions that are evaluated
                        // only when referenced.
                        e.Parameters[param.Value.Identifier] = new NCalc.Expression(param.Value.Value.ToString());
                        break;
                    case nameof(ParameterDataType.Bool):
                        bool b;
                        // Bool, Int and Float values are bound only when they parse. An unparsable
                        // value leaves its identifier unbound.
                        if (!bool.TryParse(param.Value.Value.ToString(), out b))
                        {
                            continue;
                        }
                        e.Parameters[param.Value.Identifier] = b;
                        break;
                    case nameof(ParameterDataType.Int):
                        int intValue;
                        // Int is parsed in the current culture, while Float below is parsed in
                        // invariant culture, so '2.5' always reads as 2.5.
                        if (!int.TryParse(param.Value.Value.ToString(), out intValue))
                        {
                            continue;
                        }
                        e.Parameters[param.Value.Identifier] = intValue;
                        break;
                    case nameof(ParameterDataType.Float):
                        double doubleValue;
                        if (!double.TryParse(param.Value.Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                        {
                            continue;
                        }
                        e.Parameters[param.Value.Identifier] = doubleValue;
                        break;
                    case nameof(ParameterDataType.String):
                        var valueS = param.Value.Value.ToString();
                        // Strings are bound as they are, without parsing.
                        e.Parameters[param.Value.Identifier] = valueS;
                        break;

                }
            }

            return e;

        }

        /// <summary>
        /// Resolves one property name per level, ignoring case, on the runtime type of item. The
        /// queue ['Plates', 'Count'] on a beam reads beam.Plates, then its Count, and stores the
        /// value in args.Result. Returns false when the queue starts empty or a name has no public
        /// property; the first matching property wins.
        /// </summary>
        private static bool FindProperty(FunctionArgs args, Queue findProperty, Object item)
        {
            if (findProperty.Count == 0)
            {
                return false;
            }
            var name = (string)findProperty.Dequeue();
            var properties = item.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (findProperty.Count == 0)
                    {
                        args.Result = property.GetValue(item);
                        return true;
                    }
                    return FindProperty(args, findProperty, property.GetValue(item));
                }
            }

            return false;
        }

        private static int GetEnumValue(string s)
        {
            // Parsed in the current culture, so the value must be an integer.
            return int.Parse(s);
        }

        /// <summary>
        /// A name containing '.' is resolved with Type.GetType, which returns null when the type is
        /// not found. A simple name is looked up in the namespace of ConnectionCmdData inside its
        /// assembly, and a miss throws NotImplementedException out of SetParamValue.
        /// </summary>
        private static Type GetEnumType(string typeName)
        {
            Type type;
            if (typeName.Contains('.')) // full name
            {
                type = Type.GetType(typeName);
            }
            else
            {
                Type typeTemplate = typeof(ConnectionCmdData);
                Type genericType = typeTemplate.Assembly.GetType($"{typeTemplate.Namespace}.{typeName}", false);
                type = genericType;
                if (type == null)
                {
                    throw new NotImplementedException("Can't find enum type");
                }

            }

            return type;
        }

        /// <summary>
        /// Maps the parameter weld type to the command weld code. Any other value throws
        /// NotImplementedException, which leaves SetParamValue because its Weld branch is not
        /// inside a try.
        /// </summary>
        private static WeldDataCmdProp.WeldTypeCode ConvertWeldType(WeldType weldType)
        {
            switch (weldType)
            {
                case WeldType.DoubleFillet:
                    return WeldDataCmdProp.WeldTypeCode.DoubleFillet;
                case WeldType.ButtWJOpt:
                    return WeldDataCmdProp.WeldTypeCode.ButtWefOpt;
                case WeldType.ButtWJPartial:
                    return WeldDataCmdProp.WeldTypeCode.ButtWefPartialOpt;
                case WeldType.ButtWJTotal:
                    return WeldDataCmdProp.WeldTypeCode.ButtWefTotalOpt;
                case WeldType.SingleFillet:
                    return WeldDataCmdProp.WeldTypeCode.DoubleFilletFix;
                default:
                    throw new NotImplementedException();
            }
        }


    }
}

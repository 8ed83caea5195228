/*
 * Exposes the DRD editor's design data to a parameterization framework. It lists the supported
 * parameter types and the objects that can be parameterized, and builds one property descriptor
 * per modifiable property of each geometry item, reinforcement, code setup, DRD material,
 * user-edited material and load impulse. Every object is addressed by an ObjectId string of the
 * form "Type_Id", built by GetOjectIdStr and parsed back by the Is...DataObject helpers, so the
 * descriptor list and the object list must use the same prefixes, ids and filters. Property ids
 * come from one counter passed by ref through the helpers. SaveParams writes the values of linked
 * parameters to a user-chosen JSON file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.SyneLinCommand;
using SyneLin.Controls;
using DRDModeler.Applic;
using DRDModeler.Properties;
using SyneLin.WsOMClientLib.Wrapper;
using SyneLin.WsLibCssService.Mat;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Implementace IParametersService
    /// </summary>
    public partial class DRDParametersService : IParametersService, IWsDataRecorder
    {
        #region Fields

        /// <summary>
        /// Odkaz na activni drd editor
        /// </summary>
        IDRDEditorItem myDRDItem;

        #endregion

        #region Ctor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public DRDParametersService(IDRDEditorItem drdItem)
        {
            // The item is only stored; every method reads its DataWs and Owner again on each call,
            // so results always reflect the editor's current data.
            myDRDItem = drdItem;
        }

        #endregion

        #region Implementation IParametersService

        /// <summary>
        /// Vraci data reprezentujici podporovane datove typy
        /// </summary>
        /// <returns></returns>
        public ParameterTypes GetAllParamTypes()
        {
            // CreateDefaultParam builds defaults for the TypeId strings Int, Float, Bool, String,
            // Enum and Diagram; any other TypeId falls to its String default.
            return new ParameterTypes() { Types = {ParameterTypeData.CreateIntParamType (), 
                                                   ParameterTypeData.CreateFloatParamType (),
                                                   ParameterTypeData.CreateBooleanParamType (), 
                                                   ParameterTypeData.CreateStringParamType (), 
                                                   ParameterTypeData.CreateEnumParamType (),
                                                   ParameterTypeData.CreateDiagramParamType()}    
            };
        }

        /// <summary>
        /// Vraci data reprezentujici jednotlive modelove modifikovatelne properties.
        /// </summary>
        /// <returns></returns>
        public ModelPropDescriptor[] GetModelProperties()
        {
            // Descriptors are appended in a fixed category order: geometry, reinforcements, code
            // setup, DRD materials, user-edited materials, load impulses. GetObjectsWithParams
            // lists the objects in the same order.
            List<ModelPropDescriptor> propDescriptors = new List<ModelPropDescriptor>();

            // The editor item must also implement IDRDesignDataRepository; otherwise the as-cast
            // yields null and reading DataWs throws.
            DRDDataContract drdDataContract = (myDRDItem as IDRDesignDataRepository).DataWs;

            // Owner must be a DRDEditor, because its DRDMaterialFactory is read further down.
            DRDEditor drdEditor = myDRDItem.Owner as DRDEditor;

            // The counter starts at 1 and passes by ref through every helper, so ids are unique
            // and consecutive across all categories within one call. For example, if the first
            // geometry item has three non-TNone properties, it takes Ids 1 (IsActive) to 4 and the
            // next object starts at 5. Ids are recomputed on every call and depend on the number
            // and order of objects.
            int propId = 1;

            foreach (KeyValuePair<int, GeomData> opData in drdDataContract.Geometry)
            {
                // ObjectId is built from the item's own Id, not from the dictionary key.
                int operationId = opData.Value.Id;
                // Geometry goes through SetModelProperties, which adds an IsActive descriptor
                // before the item's own properties.
                SetModelProperties(propDescriptors, opData.Value.CommandId, geomData, operationId, ref propId);
            }

            foreach (KeyValuePair<int, ReinforData> opData in drdDataContract.Reinforcements)
            {
                int operationId = opData.Value.Id;
                SetModelProperties(propDescriptors, opData.Value.CommandId, reinforData, operationId, ref propId);
            }

            CodeSetupItem setupItem = myDRDItem.CodeSetupItem;
            // The code setup has properties here only when the item exists, yet
            // GetObjectsWithParams always lists "CodeSetupData_1".
            if (setupItem != null)
            {
                // The code setup is a single object with the fixed operation id 1, matching the
                // ObjectId "CodeSetupData_1" in GetObjectsWithParams. It gets no IsActive
                // descriptor.
                int operationId = 1;
                List<DefineRec> operationProperties = setupItem.CreateDefine().Define;
                SetProperties(propDescriptors, operationProperties, codeSetupData, operationId, ref propId);
            }

            DRDMaterialFactory factory = drdEditor.DRDMaterialFactory;
            foreach (KeyValuePair<int, DRDMaterialData> opData in drdDataContract.DRDMaterialData)
            {
                int operationId = opData.Value.Id;
                // DRD material definitions come from the editor's DRDMaterialFactory by TypeId,
                // not from LibDataFactory. No IsActive descriptor is added for them.
                List<DefineRec> operationProperties = factory.CreateType(opData.Value.TypeId).CreateDefine().Define;
                SetProperties(propDescriptors, operationProperties, drdMaterialData, operationId, ref propId);
            }

            // Only materials whose IdMprl is non-null and marked UserEdit are offered. The same
            // filter is used in GetObjectsWithParams, so both lists agree.
            foreach (KeyValuePair<int, MaterialData> opData in
                     drdDataContract.Materials.Where(c => c.Value.IdMprl != null && c.Value.IdMprl.UserEdit))
            {
                int operationId = opData.Value.Id;
                var domMIdea = opData.Value.IdMprl;
                List<DefineRec> operationProperties = MaterialItemFactory.Create(domMIdea, Guid.Empty).Define().Define;
                SetProperties(propDescriptors, operationProperties, materialData, operationId, ref propId);
            }

            foreach (KeyValuePair<int, LoadImpulseData> opData in drdDataContract.LoadImpulses)
            {
                int operationId = opData.Value.Id;
                // Load impulses, like geometry and reinforcements, get an IsActive descriptor
                // through SetModelProperties.
                SetModelProperties(propDescriptors, opData.Value.CommandId, loadImpulseData, operationId, ref propId);
            }

            return propDescriptors.ToArray();
        }

        /// <summary>
        /// Resolves the command's property definitions through the owning DRDEditor's
        /// LibDataFactory by commandId. It first emits a Bool descriptor with PropertyId
        /// "IsActive", then one descriptor per definition record through SetProperties, all sharing
        /// the same ObjectId.
        /// </summary>
        private void SetModelProperties(IList<ModelPropDescriptor> propDescriptors, Guid commandId,
                                        string objectType, int operationId, ref int propId)
        {
            List<DefineRec> operationProperties = 
                (myDRDItem.Owner as DRDEditor).LibDataFactory.CreateType(commandId).CreateDefine().Define;
            ModelPropDescriptor descriptor = new ModelPropDescriptor()
            {
                Id = propId++,
                ObjectId = GetOjectIdStr(objectType, operationId),
                PropertyId = "IsActive",
                Name = "Is Active",
                Description = "Is Active",
                PropertyType = "Bool"
            };
            propDescriptors.Add(descriptor);

            SetProperties(propDescriptors, operationProperties, objectType, operationId, ref propId);
        }

        /// <summary>
        /// Builds the "Type_Id" key that ties descriptors to objects, e.g. ("ReinforData", 7) gives
        /// "ReinforData_7". IsDataObject performs the reverse parse.
        /// </summary>
        internal static string GetOjectIdStr(string objectType, int operationId)
        {
            return string.Format("{0}_{1}", objectType, operationId.ToString());
        }
        
        /// <summary>
        /// Emits descriptors for one object's definition records. TNone records are skipped.
        /// DiagramList records produce a descriptor only when TypeOf is one of seven known types,
        /// with PropertyId "Prefix~recId"; other DiagramList records are skipped without using an
        /// id. All other records use the plain record id and the type from GetParamType.
        /// </summary>
        private void SetProperties(IList<ModelPropDescriptor> propDescriptors, List<DefineRec> operationProperties,
                                   string objectType, int operationId, ref int propId)
        {
            foreach (DefineRec rec in operationProperties)
            {
                if (rec.TypeValue == TypeValue.TNone)
                    continue;
                ModelPropDescriptor descriptor = null;
                // DiagramList records must be handled here, because GetParamType throws for them.
                if (rec.TypeValue == TypeValue.DiagramList)
                {
                    // For example, a ReinfDiameterCmdProp record with Id 12 yields PropertyId
                    // "ReinfDiameterObj~12" of type Float.
                    if (rec.TypeOf == typeof(ReinfDiameterCmdProp))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "ReinfDiameterObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Float"
                        };
                        propDescriptors.Add(descriptor);

                    }
                    else if (rec.TypeOf == typeof(LongReinfEndTypeDataCmdProp))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "LongReinfEndTypeObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Enum"
                        };
                        propDescriptors.Add(descriptor);
                    }
                    else if (rec.TypeOf == typeof(StirrupEndTypeDataCmdProp))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "StirrupEndTypeObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Enum"
                        };
                        propDescriptors.Add(descriptor);
                    }
                    else if (rec.TypeOf == typeof(StirrupCutTypeDataCmdProp))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", " StirrupCutNumberObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Enum"
                        };
                        propDescriptors.Add(descriptor);
                    }
                    else if (rec.TypeOf == typeof(DiameterOfMandrelCmdProp))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "DiameterOfMandrelObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Float"
                        };
                        propDescriptors.Add(descriptor);
                    }
                    else if (rec.TypeOf == typeof(GraphDataCmdProp))
                    {
                        // Graph data and user reinforcement diagrams are exposed as Diagram
                        // parameters, whose values are polyline strings (see CreateDefaultParam).
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "ConcreteDiagramTypeObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Diagram"
                        };
                        propDescriptors.Add(descriptor);
                    }
                    else if (rec.TypeOf == typeof(UserDiagramReinforcementData))
                    {
                        descriptor = new ModelPropDescriptor()
                        {
                            Id = propId++,
                            ObjectId = GetOjectIdStr(objectType, operationId),
                            PropertyId = string.Format("{0}~{1}", "ReinfDiagramTypeObj", rec.Id.ToString()),
                            Name = rec.Header,
                            Description = rec.Description,
                            PropertyType = "Diagram"
                        };
                        propDescriptors.Add(descriptor);
                    }

                }
                else
                {
                    // For example, a TReal record with Id 5 yields PropertyId "5" of type "Float".
                    // A TypeValue that GetParamType does not map makes it throw here.
                    descriptor = new ModelPropDescriptor()
                    {
                        Id = propId++,
                        ObjectId = GetOjectIdStr(objectType, operationId),
                        PropertyId = rec.Id.ToString(),
                        Name = rec.Header,
                        Description = rec.Description,
                        PropertyType = GetParamType(rec)
                    };
                    propDescriptors.Add(descriptor);
                }
            }
        }

        /// <summary>
        /// Vraci data reprezentujici dostupne parametrizovatelne objekty, 
        /// ty jsou zobrezeny v tabulce TreeGrid v dialogu Parameterization
        /// </summary>
        /// <returns></returns>
        public ObjectWithParamsDesc[] GetObjectsWithParams()
        {
            // Lists the same objects, in the same category order and with the same ObjectIds as
            // GetModelProperties, so that descriptors can be matched to the rows shown for each
            // object.
            DRDDataContract dataContract = (myDRDItem as IDRDesignDataRepository).DataWs;

            var owner = myDRDItem.Owner;
            List<ObjectWithParamsDesc> obJwithParams = dataContract.Geometry.Select(op => new ObjectWithParamsDesc()
            {
                ObjectId = GetOjectIdStr(geomData, op.Value.Id),
                Name = op.Value.Name
            }).ToList();

            List<ObjectWithParamsDesc> geomObjParams = dataContract.Reinforcements.Select(op => new ObjectWithParamsDesc()
            {
                ObjectId = GetOjectIdStr(reinforData, op.Value.Id),
                Name = op.Value.Name
            }).ToList();

            obJwithParams.AddRange(geomObjParams);

            // The code setup row is added unconditionally with operation id 1 and the resource
            // name, even when CodeSetupItem is null.
            var codeSetupObj = new ObjectWithParamsDesc()
            {
                ObjectId = GetOjectIdStr(codeSetupData, 1),
                Name = Resources.CodeSetup
            };
            obJwithParams.Add(codeSetupObj);

            List<ObjectWithParamsDesc> drdMaterialObjParams = dataContract.DRDMaterialData.Select(
                op => new ObjectWithParamsDesc()
                {
                    ObjectId = GetOjectIdStr(drdMaterialData, op.Value.Id),
                    Name = op.Value.Name
                }).ToList();

            obJwithParams.AddRange(drdMaterialObjParams);

            // Same UserEdit filter as in GetModelProperties; the display name comes from
            // IdMprl.UserName rather than from the material's Name.
            List<ObjectWithParamsDesc> materialObjParams = dataContract.Materials
                .Where(c => c.Value.IdMprl != null && c.Value.IdMprl.UserEdit)
                .Select(
                    op => new ObjectWithParamsDesc()
                    {
                        ObjectId = GetOjectIdStr(materialData, op.Value.Id),
                        Name = op.Value.IdMprl.UserName
                    }).ToList();

            obJwithParams.AddRange(materialObjParams);

            List<ObjectWithParamsDesc> loadImpulseObjParams = dataContract.LoadImpulses.Select(
                op => new ObjectWithParamsDesc()
                {
                    ObjectId = GetOjectIdStr(loadImpulseData, op.Value.Id),
                    Name = op.Value.Name
                }).ToList();

            obJwithParams.AddRange(loadImpulseObjParams);

            return obJwithParams.ToArray();
        }

        /// <summary>
        /// Vytvari objekt data reprezentujici konkretni instanci datoveho typu objektu Parameter. 
        /// Je volano v pripade, kdy je zadavana tato parametrizovatelna data uzivatelem rucne v dialogu Parameterization.
        /// </summary>
        /// <param name="paramType"></param>
        /// <returns></returns>
        public ParameterData CreateDefaultParam(ParameterTypeData paramType)
        {
            ParameterData data;
            // Dispatches on the TypeId string; each branch pairs a description with a value of the
            // matching CLR type (int, double, bool, string).
            switch (paramType.TypeId)
            {
                case "Int":
                    data = new ParameterData()
                    {
                        Description = "Param Int",
                        ParameterType = "Int",
                        Value = 1
                    };
                    break;
                case "Float":
                    data = new ParameterData()
                    {
                        Description = "Param Float",
                        ParameterType = "Float",
                        Value = (double)1
                    };
                    break;
                case "Bool":
                    data = new ParameterData()
                    {
                        Description = "Param Bool",
                        ParameterType = "Bool",
                        Value = (bool)true
                    };
                    break;
                case "String":
                    data = new ParameterData()
                    {
                        Description = "Param String",
                        ParameterType = "String",
                        Value = "xxxxx"
                    };
                    break;
                // ParameterType copies paramType.TypeId, which in this branch is always "Enum".
                case "Enum":
                    data = new ParameterData()
                    {
                        Description = "Enum",
                        ParameterType = paramType.TypeId,
                        Value = "Name.ItemName"
                    };
                    break;
                case "Diagram":
                    // The default diagram is a polyline from (-1,-1) through (0,0) to (1,1),
                    // converted to the library's geometry and serialized to a string by
                    // PolylineHelper, so Diagram values are stored as strings.
                    string polylineString = PolylineHelper.PolylineToString(
                        Geometry2DConvertor.Convert(
                            new CI.Geometry2D.PolyLine2D()
                            {
                                StartPoint = new System.Windows.Point(-1, -1),
                                Segments =
                        {
                            new CI.Geometry2D.LineSegment2D(new System.Windows.Point(0d, 0d)),
                            new CI.Geometry2D.LineSegment2D(new System.Windows.Point(1d, 1d))
                        }
                            })
                        );
                    data = new ParameterData()
                    {
                        Description = "Diagram",
                        ParameterType = "Diagram",
                        Value = polylineString
                    };
                    break;
                // An unrecognized TypeId still yields a usable String parameter instead of
                // throwing.
                default:
                    data = new ParameterData()
                    {
                        Description = "Param Unknown",
                        ParameterType = "String",
                        Value = "???"
                    };
                    break;
            }

            return data;
        }

        /// <summary>
        /// Metoda pro uložení parametrů. Parametry se ukládají do souboru ve formátu JSON.
        /// 
        /// </summary>
        /// <returns></returns>
        public BoolParam SaveParams()
        {
            // Builds a map from parameter Identifier to value for every parameter linked to the
            // model, asks the user for a file, then writes the map as JSON. Any validation failure
            // shows a message and returns false before the dialog opens, so no file is written.
            DRDDataContract dataContract = (myDRDItem as IDRDesignDataRepository).DataWs;
            Dictionary<int, ParameterModelLink> paramModelLinks = dataContract.ParamModelLinks;
            // Without any links there is nothing to save; the user is informed and false is
            // returned.
            if (paramModelLinks == null || paramModelLinks.Count == 0)
            {
                MessageDialog.MessageTreadSafe(Resources.ParamsSave, Resources.ParamsNoLink, MessageDesign.Information);
                return new BoolParam() { Value = false };
            }
            // vytvorime prazdny slovnik pro ulozeni parametru ve formatu JSON
            Dictionary<string, object> jsonDictionary = new Dictionary<string, object>();

            // projdeme vsechny propojene parametry
            foreach(var linkedParam in paramModelLinks.Values)
            {
                // ziskame data parametru podle identifikatoru v ParameterModelLink
                ParameterData paramData = dataContract.Parameters[linkedParam.ParameterId];
                // The Identifier becomes the JSON key, so every linked parameter needs one. The
                // first parameter without one aborts the whole save.
                if (string.IsNullOrEmpty(paramData.Identifier))
                {
                    MessageDialog.MessageTreadSafe(Resources.ParamsSave, Resources.ParamsNoId);
                    return new BoolParam() { Value = false };
                }
                // Keys must be unique, so a repeated Identifier aborts the save. This also happens
                // when two links point to the same parameter.
                if (jsonDictionary.ContainsKey(paramData.Identifier))
                {
                    MessageDialog.MessageTreadSafe(Resources.ParamsSave, Resources.ParamsDiffId);
                    return new BoolParam() { Value = false };
                }
                // Diagram values are written as their string form; other values are handed to
                // Json.NET as they are, so numbers and booleans keep their JSON types.
                if (paramData.ParameterType == "Diagram")
                {
                    jsonDictionary.Add(paramData.Identifier, paramData.Value.ToString());
                    continue;
                }
                jsonDictionary.Add(paramData.Identifier, paramData.Value);
            }
            
            // vytvorime dialog pro vyber souboru
            var dialog = new SaveFileDialog();
            // The dialog proposes this file name and shows only .json files.
            dialog.FileName = "DRDParameters.json";
            dialog.Filter = "Json files (*.json)|*.json";
            // pokud uzivatel dialog zrusil, ukoncime metodu
            if (dialog.ShowDialog() == false)
            {
                return new BoolParam() { Value = false };
            }

            //Serialize the dictionary and write it to the file
            var serilized = JsonConvert.SerializeObject(jsonDictionary);
            // WriteAllText replaces an existing file. A result looks like
            // {"Width":0.3,"Active":true}. I/O exceptions are not caught here and reach the
            // caller.
            File.WriteAllText(dialog.FileName, serilized);
            return new BoolParam() { Value = true };
        }

        #endregion

        /// <summary>
        /// Vrati typ parametru pro vstupni DefineRec useku, je = jaky typ uzel typu Parameter ocekava.
        /// Viz ParameterTypeData.
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public static string GetParamType(DefineRec rec)
        {
            // Maps TInt, TBool, TString, TReal and TEnum to the type names used by
            // ParameterTypeData. DiagramList and every other value throw. SetProperties only calls
            // this for records that are neither TNone nor DiagramList.
            switch (rec.TypeValue)
            {
                case TypeValue.DiagramList:
                    throw new NotImplementedException("GetParamType");
                case TypeValue.TInt:
                    return "Int";
                case TypeValue.TBool:
                    return "Bool";
                case TypeValue.TString:
                    return "String";
                case TypeValue.TReal:
                    return "Float";
                case TypeValue.TEnum:
                    return "Enum";
                default:
                    throw new NotImplementedException("GetParamType");
            }
        }

        /// <summary>
        /// Parses an object id built by GetOjectIdStr back into its operation id. Returns true only
        /// when the id starts with dataType followed by '_', splits on '_' into exactly two non-empty parts, and the
        /// second part is a positive integer. For example, "ReinforData_7" with dataType
        /// "ReinforData" gives operationId 7 and true. operationId stays -1 whenever the first two
        /// checks fail.
        /// </summary>
        private static bool IsDataObject(string objectId, string dataType, out int operationId)
        {
            operationId = -1;
            // Ordinal comparison makes the prefix match case-sensitive, so "geomdata_3" is not a
            // geometry id.
            if (objectId.StartsWith(dataType + "_", StringComparison.Ordinal))
            {
                // RemoveEmptyEntries lets "GeomData__4" still split into two parts and parse as 4.
                string[] strArray = objectId.Split(new char[1] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length == 2)
                {
                    // A non-numeric suffix such as "GeomData_x" makes int.Parse throw
                    // FormatException instead of returning false. A zero or negative number is
                    // left in operationId while the result is false.
                    operationId = int.Parse(strArray[1], System.Globalization.CultureInfo.InvariantCulture);
                    return (operationId > 0);
                }
            }

            return false;
        }

        /// <summary>
        /// Each wrapper binds IsDataObject to one of the prefix constants below, so callers can
        /// tell which category an ObjectId belongs to and recover its operation id.
        /// </summary>
        internal static bool IsGeometryDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, geomData, out operationId);
        }

        internal static bool IsReinforcementDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, reinforData, out operationId);
        }

        internal static bool IsCodeSetupDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, codeSetupData, out operationId);
        }

        internal static bool IsDRDMaterialDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, drdMaterialData, out operationId);
        }

        internal static bool IsMaterialDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, materialData, out operationId);
        }

        internal static bool IsLoadImpulseDataObject(string objectId, out int operationId)
        {
            return IsDataObject(objectId, loadImpulseData, out operationId);
        }

        /// <summary>
        /// These prefixes are shared by GetOjectIdStr and the Is...DataObject parsers. None
        /// contains '_', which the split into exactly two parts depends on. Changing a value
        /// changes every ObjectId produced and recognized.
        /// </summary>
        private const string geomData = "GeomData";
        private const string reinforData = "ReinforData";
        private const string codeSetupData = "CodeSetupData";
        private const string drdMaterialData = "DRDMaterialData";
        private const string materialData = "MaterialData";
        private const string loadImpulseData = "LoadImpulseData";
    }
}

/*
 * Exposes a connection's operations, beams, cross-sections and materials as parameterizable model
 * properties, and supplies default values for each parameter type. GetModelProperties casts the
 * connection to IConnectionDataRepository to read its data contract, and uses the owning
 * ConnectionEditor's LibCmdFactory to rebuild each operation's definition records. Each record is
 * then turned into a descriptor whose type name comes from GetParamType. One running counter
 * numbers every descriptor across all sections. CreateDefaultParam returns plain values for simple
 * types, and indented camel-case JSON strings built with the shared static serializer settings for
 * composite ones. Every IWsDataRecorder member throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsBase;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{  

    public class ConParametersService : IParametersService, IWsDataRecorder
    {

        /// <summary>
        /// The connection being described. GetModelProperties and GetObjectsWithParams cast it to
        /// IConnectionDataRepository, so it must implement that interface. GetModelProperties also
        /// needs its Owner to be a ConnectionEditor.
        /// </summary>
        private IConnEditorItem myConnection;
        /// <summary>
        /// Shared by every CreateDefaultParam branch that serializes, so all JSON values carry
        /// camel-case property names.
        /// </summary>
        static private Newtonsoft.Json.JsonSerializerSettings JsonSetting = new Newtonsoft.Json.JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };
        static private Formatting JsonFormating = Formatting.Indented;
        /// <summary>
        /// Upper end of the define Id range skipped for non-object records, sized by the larger of
        /// two enums. Example: if those enums have 10 and 12 values, this is 212, so Ids 201 to 212
        /// are skipped.
        /// </summary>
        private static readonly int ConnectorSubLibMaxId = 200 + Math.Max(Enum.GetValues(typeof(ConnectorsSubLibCmd.myID)).Length, Enum.GetValues(typeof(ConnectorsSubLibCmd2.myID)).Length);

        /// <summary>
        /// Only stores the reference; it is first used when a query method casts or dereferences
        /// it.
        /// </summary>
        public ConParametersService(IConnEditorItem myConnection)
        {
            this.myConnection = myConnection;
        }

        /// <summary>
        /// Builds a new list of eleven type descriptors on each call.
        /// </summary>
        public ParameterTypes GetAllParamTypes()
        {
            return new ParameterTypes()
            {
                Types =
                {
                    ParameterTypeData.CreateIntParamType(),
                    ParameterTypeData.CreateFloatParamType(),
                    ParameterTypeData.CreateBooleanParamType(),
                    ParameterTypeData.CreateStringParamType(),
                    ParameterTypeData.CrossSectionParamType(),
                    ParameterTypeData.CreateMaterialParamType(),
                    ParameterTypeData.CreateWeldParamType(),
                    ParameterTypeData.CreateAnchorParamType(),
                    ParameterTypeData.CreateEnumParamType(),
                    ParameterTypeData.CreateExpressionParamType(),
                    ParameterTypeData.CreateNumberGroupsType()
                }
            };
        }

        /// <summary>
        /// Builds descriptors in a fixed order: operations with their definition records, then
        /// beams, then cross-sections, then materials. Nothing is cached, so each call rebuilds the
        /// definitions and renumbers from 1.
        /// </summary>
        public ModelPropDescriptor[] GetModelProperties()
        {
            List<ModelPropDescriptor> list = new List<ModelPropDescriptor>();
            // An 'as' cast, so if the owner is not a ConnectionEditor, connEditor is null. The
            // factory access below then fails as soon as the contract has any operation.
            ConnectionEditor connEditor = this.myConnection.Owner as ConnectionEditor;
            ConnectionDataContract contract = ((IConnectionDataRepository)myConnection).DataWs;
            // One counter shared by every loop in this method, so descriptor Ids are consecutive
            // and unique across the whole returned array.
            int i = 1;
            foreach (KeyValuePair<int, OpCommandData> value in contract.OpCommands)
            {
                int objectId = value.Value.Id;
                // Creates a command instance from the operation's CommandId only to read its
                // definition list. The instance itself is then dropped.
                List<DefineRec> defines = ((ILibCmdItem)connEditor.LibCmdFactory.CreateType(value.Value.CommandId)).CreateDefine().Define;

                // Each operation gets an IsActive flag before its own properties, keyed by the
                // operation Id as text.
                ModelPropDescriptor isActive = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId.ToString(),
                    PropertyId = "IsActive",
                    Name = "Is Active",
                    Description = "Is Active",
                    PropertyType = "Bool" // Bool or "String"
                };
                list.Add(isActive);

                foreach (DefineRec define in defines)
                {
                    // NotUsed records are skipped before an Id is taken, so they leave no gap in
                    // the numbering.
                    if (define.TypeValue == TypeValue.NotUsed)
                        continue;
                    ModelPropDescriptor modelPropDescriptor = null;
                    // Object-typed records produce a descriptor only for weld, bolt assembly,
                    // plate and number-group types; any other object type is skipped.
                    if (define.TypeValue == TypeValue.TObject)
                    {
                        // "složené" vlastnosti WeldData, BoltAssemblyOpCmdProp

                        if (define.TypeOf == typeof(WeldDataCmdProp)
                            || define.TypeOf == typeof(BoltAssemblyOpCmdProp))
                        {
                            // GetParamType turns these into "Weld" for weld data and "Anchor" for
                            // bolt assemblies.
                            modelPropDescriptor = new ModelPropDescriptor
                            {
                                Id = i++,
                                ObjectId = objectId.ToString(),
                                PropertyId = define.Id.ToString(),
                                Name = define.Header,
                                Description = define.Description,
                                PropertyType = GetParamType(define)
                            };
                        }
                        else if (define.TypeOf == typeof(SyneLin.WsLibCssService.PlateMprlData))
                        {
                            // Plate data is exposed as a single Float property rather than as a
                            // composite value.
                            modelPropDescriptor = new ModelPropDescriptor
                            {
                                Id = i++,
                                ObjectId = objectId.ToString(),
                                PropertyId = define.Id.ToString(),
                                Name = define.Header,
                                Description = define.Description,
                                PropertyType = "Float"
                            };
                        }
                        else if (define.TypeOf == typeof(SyneLin.OpenModel.Parameters.NumberGroups))
                        {
                            // jen float uzivatelske vlastnosti
                            modelPropDescriptor = new ModelPropDescriptor
                            {
                                Id = i++,
                                ObjectId = objectId.ToString(),
                                PropertyId = define.Id.ToString(),
                                Name = define.Header,
                                Description = define.Description,
                                PropertyType = "Float"
                            };
                        }
                        else
                            continue;
                        // Reached only by the three recognized object branches, because the final
                        // else continues the loop.
                        list.Add(modelPropDescriptor);
                    }
                    else
                    {
                        // Skips Ids above 200 up to ConnectorSubLibMaxId. Example: Id 200 is kept,
                        // and Id 201 is skipped whenever the bound is at least 201.
                        if (define.Id > 200 && define.Id <= ConnectorSubLibMaxId)
                            continue;
                        // definiční vlastnosti "tabulkových" příkazů
                        modelPropDescriptor = new ModelPropDescriptor
                        {
                            Id = i++,
                            ObjectId = objectId.ToString(),
                            PropertyId = define.Id.ToString(),
                            Name = define.Header,
                            Description = define.Description,
                            PropertyType = GetParamType(define)
                        };
                        // Every other non-object record is exposed with the type name from
                        // GetParamType.
                        list.Add(modelPropDescriptor);
                    }                    
                }
            }

            // treba procist ConnectionDataContract.Beams a CrossSections

            SegmentLibCmd segmentCmd = new SegmentLibCmd(null);
            // The segment definition is built once here and reused for every beam below.
            LibItemDefine MyDefine = LibItemDefine.Empty;
            segmentCmd.CreateMyDefine(MyDefine);
            // Each beam yields seven descriptors: IsActive, then the segment properties with
            // define Ids 2, 3, 4, 9, 5 and 6, in that order.
            foreach (var kvp in contract.Beams)
            {

                // '~' separates the parts of the beam ObjectId built below. A single beam name
                // with '-' or '~' aborts the whole call, so no descriptors are returned at all.
                if (kvp.Value.Name.Contains("-") || kvp.Value.Name.Contains("~"))
                    throw new Exception("Invalid name of beam - it can not contains '-' or '~'");

                // Example: key 4 with name "B1" gives "Beam~4~B1".
                string objectId = $"{"Beam"}~{kvp.Key}~{kvp.Value.Name}";
                ModelPropDescriptor isActive = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = "IsActive",
                    Name = "Is Active",
                    Description = "Is Active",
                    PropertyType = "Bool" // Bool or "String"
                };
                list.Add(isActive);

                // FirstOrDefault returns null when no segment record has this Id, and the property
                // reads that follow would then throw.
                DefineRec propDef = MyDefine.Define.FirstOrDefault(p => p.Id == 2);
                ModelPropDescriptor p2 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef.Id.ToString(),
                    Name = propDef.Header,
                    Description = propDef.Description,
                    PropertyType = GetParamType(propDef)
                };
                list.Add(p2);

                DefineRec propDef1 = MyDefine.Define.FirstOrDefault(p => p.Id == 3);
                ModelPropDescriptor p3 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef1.Id.ToString(),
                    Name = propDef1.Header,
                    Description = propDef1.Description,
                    PropertyType = GetParamType(propDef1)
                };
                list.Add(p3);

                DefineRec propDef2 = MyDefine.Define.FirstOrDefault(p => p.Id == 4);
                ModelPropDescriptor p4 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef2.Id.ToString(),
                    Name = propDef2.Header,
                    Description = propDef2.Description,
                    PropertyType = GetParamType(propDef2)
                };
                list.Add(p4);

                DefineRec propDef3 = MyDefine.Define.FirstOrDefault(p => p.Id == 9);
                ModelPropDescriptor p5 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef3.Id.ToString(),
                    Name = propDef3.Header,
                    Description = propDef3.Description,
                    PropertyType = GetParamType(propDef3)
                };
                list.Add(p5);

                DefineRec propDef4 = MyDefine.Define.FirstOrDefault(p => p.Id == 5);
                ModelPropDescriptor p6 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef4.Id.ToString(),
                    Name = propDef4.Header,
                    Description = propDef4.Description,
                    PropertyType = GetParamType(propDef4)
                };
                list.Add(p6);

                DefineRec propDef5 = MyDefine.Define.FirstOrDefault(p => p.Id == 6);
                ModelPropDescriptor p7 = new ModelPropDescriptor
                {
                    Id = i++,
                    ObjectId = objectId,
                    PropertyId = propDef5.Id.ToString(),
                    Name = propDef5.Header,
                    Description = propDef5.Description,
                    PropertyType = GetParamType(propDef5)
                };
                list.Add(p7);
            }

            // One descriptor per cross-section, keyed "{key}_Css"; for example, key 7 gives
            // "7_Css".
            foreach (KeyValuePair<int, SyneLin.WsLibCssService.CrossSectionData> kvp in contract.CrossSections)
            {
                ModelPropDescriptor beamCssDescr = new ModelPropDescriptor
                {
                    Id = i++,
                    // definice  beamCss ref. je ${Id}_Css
                    ObjectId = $"{kvp.Key.ToString()}_Css",
                    PropertyId = "BeamCss",
                    Name = Properties.Resources.Css,
                    Description = Properties.Resources.Css,
                    PropertyType = "Css"
                };
                list.Add(beamCssDescr);
            }

            // One descriptor per material, keyed "{key}_Material"; for example, key 3 gives
            // "3_Material".
            foreach (KeyValuePair<int, SyneLin.WsLibCssService.MaterialData> kvp in contract.Materials)
            {
                ModelPropDescriptor beamMatDescr = new ModelPropDescriptor
                {
                    Id = i++,
                    // reference pro material v part-u je: $"{Id}_Material"
                    ObjectId = $"{kvp.Key.ToString()}_Material",
                    PropertyId = "MaterialSteel",
                    Name = Properties.Resources.MaterialCaption,
                    Description = Properties.Resources.MaterialCaption,
                    PropertyType = "Material"
                };
                list.Add(beamMatDescr);
            }
            // Example: one operation with two usable records, one beam, one cross-section and one
            // material gives 3 + 7 + 1 + 1 = 12 descriptors, with Ids 1 to 12.
            return list.ToArray();

        }

        /// <summary>
        /// One entry per operation, carrying its Id as text and its Name. The ObjectId values match
        /// those used for operation descriptors in GetModelProperties.
        /// </summary>
        public ObjectWithParamsDesc[] GetObjectsWithParams()
        {
            var contract = ((IConnectionDataRepository)myConnection).DataWs;
            var control = myConnection.Owner;
            return contract.OpCommands.Select(op => new ObjectWithParamsDesc
            {
                ObjectId = op.Value.Id.ToString(),
                Name = op.Value.Name
            }).ToArray();
        }

        /// <summary>
        /// Chooses by the TypeId string. Composite types (material, cross-section, bolt, anchor,
        /// weld) get their value as a JSON string built with the shared settings, not as an object.
        /// </summary>
        public ParameterData CreateDefaultParam(ParameterTypeData paramType)
        {
            switch (paramType.TypeId)
            {
                    case "Int":
                        return new ParameterData
                        {
                            Description = "Param Int",
                            ParameterType = "Int",
                            Value = 1
                        };
                    case "Float":
                        return new ParameterData
                        {
                            Description = "Param Float",
                            ParameterType = "Float",
                            Value = 1.0
                        };
                    case "Bool":
                        return new ParameterData
                        {
                            Description = "Param Bool",
                            ParameterType = "Bool",
                            Value = true
                        };
                    case "String":
                        return new ParameterData
                        {
                            Description = "Param String",
                            ParameterType = "String",
                            Value = "xxxxx"
                        };
                    case "Expression":
                        return new ParameterData
                        {
                            Description = "Param Expression",
                            ParameterType = "Expression",
                            Value = "xxxxx"
                        };

                    // Fixed table and item GUIDs with a preset name form the default material
                    // reference.
                    case "Material":
                        SyneLin.OpenModel.Parameters.MaterialParam matPar = new SyneLin.OpenModel.Parameters.MaterialParam();
                        matPar.TableId = Guid.Parse("66c895a7-1f25-456e-a6f9-9701faba6a74");
                        matPar.Name = "S 235";
                        matPar.ItemId = Guid.Parse("7303e311-9e42-40b2-96af-ddeddb62babd");
                        string serializedValueMaterial = Newtonsoft.Json.JsonConvert.SerializeObject(matPar, JsonFormating, JsonSetting);
                        return new ParameterData
                        {
                            Description = "Material",
                            ParameterType = "Material",
                            Value = serializedValueMaterial
                        };

                    // Same pattern as the material default, with a preset cross-section name and
                    // fixed GUIDs.
                    case "Css":
                        SyneLin.OpenModel.Parameters.CrossSectionParam cssPar = new SyneLin.OpenModel.Parameters.CrossSectionParam();
                        cssPar.TableId = Guid.Parse("59d64b59-ad95-4723-b56a-f940e16b80c8");
                        cssPar.Name = "HEA300";
                        cssPar.ItemId = Guid.Parse("81f4b413-1520-4fcb-b18f-2c3937617aec");
                        string serializedValue = Newtonsoft.Json.JsonConvert.SerializeObject(cssPar, JsonFormating, JsonSetting);
                        return new ParameterData
                        {
                            Description = "Cross-section",
                            ParameterType = "Css",
                            Value = serializedValue
                        };
                    // Rows and columns each start as a single-value group, with the same symmetry
                    // on both axes.
                    case "Bolt":
                        SyneLin.OpenModel.Parameters.BoltParam boltPar = new SyneLin.OpenModel.Parameters.BoltParam();
                        boltPar.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(-0.04);
                        boltPar.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(-0.01);
                        boltPar.TableId = Guid.Parse("1f37540f-605f-4d95-b5c5-16d9d47d90cc");
                        boltPar.Name = "M16 8.8";
                        boltPar.ItemId = Guid.Parse("8d5b4b8d-ad80-4b67-a8ec-43d708d1ad12");
                        boltPar.RowsSymmetry = boltPar.ColsSymmetry = SyneLin.OpenModel.Symmetry.SymmetryId;
                        boltPar.ShearInThread = true;

                        string serializedValueBoltPar = Newtonsoft.Json.JsonConvert.SerializeObject(boltPar, JsonFormating, JsonSetting);
                        return new ParameterData
                        {
                            Description = "Bolt",
                            ParameterType = "Bolt",
                            Value = serializedValueBoltPar
                        };

                    // Uses the same table and item GUIDs and the same name as the bolt default,
                    // and adds the circular layout data below.
                    case "Anchor":

                        SyneLin.OpenModel.Parameters.AnchorParam anchPar = new SyneLin.OpenModel.Parameters.AnchorParam();
                        anchPar.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(0.03);
                        anchPar.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(0.01);

                        Guid tableId = Guid.Parse("1f37540f-605f-4d95-b5c5-16d9d47d90cc");
                        anchPar.TableId = tableId;
                        anchPar.Name = "M16 8.8";
                        Guid itemId = Guid.Parse("8d5b4b8d-ad80-4b67-a8ec-43d708d1ad12");
                        anchPar.ItemId = itemId;
                        anchPar.RowsSymmetry = anchPar.ColsSymmetry = SyneLin.OpenModel.Symmetry.SymmetryId;

                        // Two count entries, 6 and 8, alongside the two-value Radii group set
                        // below.
                        IList<int> counts = new List<int>();
                        counts.Add(6);
                        counts.Add(8);
                        anchPar.Counts = counts;
                        anchPar.Angles = SyneLin.OpenModel.Parameters.NumberGroups.Create(0.0, 8);
                        anchPar.Radii = SyneLin.OpenModel.Parameters.NumberGroups.Create(0.08, 0.04);
                        anchPar.ShearInThread = true;

                        string serializedValueAnchorPar = Newtonsoft.Json.JsonConvert.SerializeObject(anchPar, JsonFormating, JsonSetting);
                        return new ParameterData
                        {
                            Description = "Anchor",
                            ParameterType = "Anchor",
                            Value = serializedValueAnchorPar
                        };
                    // Serializes a default-constructed WeldData, so the JSON holds whatever that
                    // constructor sets.
                    case "Weld":
                        SyneLin.Connections.Data.WeldData weldPar = new SyneLin.Connections.Data.WeldData();
                        string serializedValueWeldPar = Newtonsoft.Json.JsonConvert.SerializeObject(weldPar, JsonFormating, JsonSetting);
                        return new ParameterData
                        {
                            Description = "Weld",
                            ParameterType = "Weld",
                            Value = serializedValueWeldPar
                        };
                    // ParameterType is copied from the request's TypeId, which in this branch is
                    // always "Enum".
                    case "Enum":
                        return new ParameterData
                        {
                            Description = "Enum",
                            ParameterType = paramType.TypeId,
                            Value = "0 PositionCode",
                        };                  
                    // An unrecognized TypeId does not throw; it yields a String parameter with a
                    // placeholder value.
                    default:
                        return new ParameterData
                        {
                            Description = "Param Unknown",
                            ParameterType = "String",
                            Value = "???"
                        };
            }
        }


        #region Obsolete interface function (IWsDataRecorder)

        /// <summary>
        /// Every member in this region throws NotImplementedException, so any caller going through
        /// IWsDataRecorder gets that exception.
        /// </summary>
        public List<WsDataRecord> Read(StringParam idContract)
        {
            throw new NotImplementedException();
        }

        public StringParam Validate(StringParam idContract, List<WsDataRecord> data)
        {
            throw new NotImplementedException();
        }

        public WsDataRecorderCorrectResult Correct(StringParam idContract, List<WsDataRecord> data)
        {
            throw new NotImplementedException();
        }

        public void Write(StringParam idContract, StringParam writeType, List<WsDataRecord> data)
        {
            throw new NotImplementedException();
        }

        public List<WsDataRecord> SelfModif(StringParam idContract, byte[] dataModif)
        {
            throw new NotImplementedException();
        }

        public BoolParam SaveParams()
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Maps a definition record to a parameter type name. In its operation loop,
        /// GetModelProperties calls this for object records only with weld and bolt-assembly types,
        /// and hard-codes "Float" for the others.
        /// </summary>
        public static string GetParamType(DefineRec rec)
        {
            switch (rec.TypeValue)
            {
                case TypeValue.TObject:
                    if (rec.TypeOf == typeof(WeldDataCmdProp))
                        return "Weld";
                    if (rec.TypeOf == typeof(BoltAssemblyOpCmdProp))
                        return "Anchor";
                    if (rec.TypeOf == typeof(SyneLin.WsLibCssService.PlateMprlData))
                        return "Float";
                    // Object types outside the three checked above reach this throw, including the
                    // number-group type.
                    throw new NotImplementedException("???");
                case TypeValue.TInt:
                    return "Int";
                case TypeValue.TBool:
                    return "Bool";
                case TypeValue.TString:
                    return "String";
                case TypeValue.TDouble:
                    return "Float";
                case TypeValue.TEnum:
                    return "Enum";
                case TypeValue.TExpression:
                    return "Expression";
                // Value kinds not listed above return "???" instead of throwing.
                default:
                    return "???";
            }
        }

    }

}

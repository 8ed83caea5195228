/*
 * Stores a results package in Revit extensible storage and answers measurement and envelope
 * queries on it. FlushToESStorage checks the target elements, then loads or creates the package
 * entity. It gives each element an entity that maps load-case ids to load-case entities, with one
 * sub-entity of values per measurement. It then writes the package-level fields to a DataStorage
 * element, empties measurements and sets state to NotLoaded, so later lookups reload lazily.
 * Envelope queries turn load cases and combinations into per-case min/max factors and scale bar
 * node results by them. The extremes methods fold those envelopes into a single min/max pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;
using System.Globalization;

using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    public partial class ResultsPackage
    {
        /// <summary>
        /// Erases every entity of the per-measurement value schemas, the element, load-case and
        /// measurement-description schemas, then deletes the package's storage element. The value
        /// schemas are found by index over measurements, so only indexes present in the list at
        /// call time are erased; an empty list skips them all.
        /// </summary>
        internal void RemoveFromES()
        {
            //Remove schemes related to the package.
            Schema schemaSpan;
            for (int idx = 0; idx < measurements.Count; ++idx)
            {
                schemaSpan = BuildSchemaForValues(idx);
                EraseAllEntities(schemaSpan);
            }

            schemaSpan = BuildSchemaForElement();
            EraseAllEntities(schemaSpan);

            schemaSpan = BuildSchemaForLoadCase();
            EraseAllEntities(schemaSpan);
            Schema sch = BuildMesurementsSubSchema();
            EraseAllEntities(sch);

            if (resultsAccess != null)
            {
                // The delete runs only when the id resolves to a DataStorage, so a package kept on
                // another element such as ProjectInfo does not delete that element.
                Element el =  resultsAccess.doc.GetElement(dataStorageId);
                if (el is DataStorage)
                {
                    resultsAccess.doc.Delete(dataStorageId);
                }
            }
        }
        /// <summary>
        /// Copies every field of oldEntity into newEntity by field name, then clears the field on
        /// oldEntity. Only int arrays, XYZ and Entity simple fields, and ElementId-to-Entity maps
        /// are handled; any other type throws NotImplementedException, which leaves earlier fields
        /// already moved and cleared. The map case assumes newEntity's schema lists its fields in
        /// the same order as oldEntity's, because it reads the target sub-schema by the same index.
        /// </summary>
        internal void MoveFields(Entity oldEntity, Entity newEntity)
        {
            IList<Field> fields = oldEntity.Schema.ListFields();
            int nFields = fields.Count;
            for (int idx = 0; idx < nFields; ++idx)
            {
                Field field = fields[idx];
                switch (field.ContainerType)
                {
                    case ContainerType.Array:
                        if (field.ValueType == typeof(int))
                        {
                            newEntity.Set(field.FieldName, oldEntity.Get<IList<int>>(field));
                        }
                        else
                        {
                            throw new NotImplementedException("Unsupported field type while modifying package.");
                        }
                        break;
                    case ContainerType.Simple:
                        if (field.ValueType == typeof(XYZ))
                        {
                            // Reading and writing with the same DUT_CUSTOM unit keeps the stored
                            // coordinates in matching units on both sides.
                            newEntity.Set(field.FieldName, oldEntity.Get<XYZ>(field, DisplayUnitType.DUT_CUSTOM), DisplayUnitType.DUT_CUSTOM);
                        }

                        else if (field.ValueType == typeof(Entity))
                        {
                            newEntity.Set(field.FieldName, oldEntity.Get<Entity>(field));
                        }
                        else
                        {
                            throw new NotImplementedException("Unsupported field type while modifying package.");
                        }
                        break;
                    case ContainerType.Map:
                        IDictionary<ElementId, Entity> myEntityMap = oldEntity.Get<IDictionary<ElementId, Entity>>(field);
                        IDictionary<ElementId, Entity> newEntityMap = new Dictionary<ElementId, Entity>();
                        foreach (KeyValuePair<ElementId, Entity> kPair in myEntityMap)
                        {
                            // newEnt starts as the same sub-entity and is rebuilt only when its
                            // schema differs from the sub-schema the new field expects.
                            Entity entityToMove = kPair.Value, newEnt = entityToMove;
                            if (entityToMove.SchemaGUID != newEntity.Schema.ListFields()[idx].SubSchemaGUID)
                            {
                                newEnt = new Entity(newEntity.Schema.ListFields()[idx].SubSchemaGUID);
                                // The recursive call migrates nested entities, for example
                                // load-case entities inside an element's map, to the new
                                // sub-schema field by field.
                                MoveFields(entityToMove, newEnt);
                            }
                            newEntityMap.Add(kPair.Key, newEnt);
                        }
                        newEntity.Set(field.FieldName, newEntityMap);
                        break;
                    default:
                        throw new NotImplementedException("Unsupported container type while modifying package.");
                }
                // The field is cleared only after its value has been copied, so the source is
                // emptied one field at a time.
                oldEntity.Clear(field);
            }
        }
        /// <summary>
        /// Migrates element entities to a fresh element schema when the measurement layout changes.
        /// elementSchema is built with the current GUIDs so existing entities can still be read.
        /// The two GUIDs are then cleared before building newElementSchema, and FlushToESStorage
        /// later writes the GUIDs back into the package entity.
        /// </summary>
        internal void RecreateSchemas(Dictionary<int, int> allElements)
        {
            Schema elementSchema = BuildSchemaForElement();
            Schema loadCaseSchema = BuildSchemaForLoadCase();

            ElementPackageSchemaGuid = null;
            LoadsMapSchemaGuid = null;
            Schema newElementSchema = BuildSchemaForElement();

            // allElements is used as a set of integer element ids; its values are ignored. Deleted
            // elements and elements without a valid entity under the old schema are skipped.
            foreach (KeyValuePair<int, int> element in allElements)
            {
                Element el = resultsAccess.doc.GetElement(new ElementId(element.Key));
                if (el != null)
                {
                    Entity oldElementEntity = el.GetEntity(elementSchema);
                    if (oldElementEntity != null)
                    {
                            // IsValid filters out elements that return an empty entity for the old
                            // schema, such as elements added in the current flush.
                            if (oldElementEntity.IsValid())
                            {
                                Entity newElementEntity = new Entity(newElementSchema);

                                MoveFields(oldElementEntity, newElementEntity);
                                el.SetEntity(newElementEntity);
                            }
                    }
                }
            }
        }//RecreateSchemas(Dictionary<int, int> allElements)

        /// <summary>
        /// resultsTree maps element id to load-case id to ESData, whose data maps a measurement
        /// index to its list of values. In modeUpdate, existing element and load-case entities are
        /// merged with the new data. In any other mode, fresh entities are written and the package
        /// identity fields are set.
        /// </summary>
        internal void FlushToESStorage(Dictionary<int, Dictionary<int, ESData>> resultsTree, CreationMode creationMode, ResultsStatus? resultsStatus)
        {
            // Every element is checked before anything is written, so a missing element throws
            // before the document is changed.
            foreach (KeyValuePair<int, Dictionary<int, ESData>> pair in resultsTree)
            {
                Element el = resultsAccess.doc.GetElement(new ElementId(pair.Key));
                if (el == null)
                {
                    throw new ArgumentException("Element of Id=" + pair.Key.ToString(CultureInfo.InvariantCulture) +
                        " does not longer exist in the structure." +
                          "Probably it has been removed after the analysis was performed.");
                }
            }
            RevitDocumentsManager.EnableSave(resultsAccess.doc, true);

            Schema aSchema = BuildAnalysisSchema();

            Element dataStorage = resultsAccess.doc.GetElement(dataStorageId);

            //----------------------------------------------------------------------
            Entity pkgEntity = null;

            // Both dictionaries act as sets of integer ids, with the value always 0, so repeated
            // ids are stored once.
            Dictionary<int, int> allLoadCases = new Dictionary<int, int>(),
                allElements = new Dictionary<int, int>();

            switch (creationMode)
            {
                // Update requires a valid existing package entity. It seeds the element and
                // load-case sets from the stored lists, skipping InvalidElementId, so the
                // rewritten lists keep ids not present in this flush.
                case CreationMode.modeUpdate:
                    {
                        pkgEntity = dataStorage.GetEntity(aSchema);
                        if (pkgEntity == null || !pkgEntity.IsValid())
                        {
                            throw new ArgumentException("Package with GUID=" + guid.ToString() + " is not valid and cannot be updated.");
                        }
                        IList<ElementId> ilist = pkgEntity.Get<IList<ElementId>>(fieldElementsId);
                        foreach (ElementId id in ilist)
                        {
                            if (id != ElementId.InvalidElementId)
                            {
                                if (!allElements.ContainsKey(id.IntegerValue))
                                {
                                    allElements.Add(id.IntegerValue, 0);
                                }
                            }
                        }

                        IList<ElementId> idllist = pkgEntity.Get<IList<ElementId>>(fieldLoadsId);
                        foreach (ElementId id in idllist)
                        {
                            if (id != ElementId.InvalidElementId)
                            {
                                if (!allLoadCases.ContainsKey(id.IntegerValue))
                                {
                                    allLoadCases.Add(id.IntegerValue, 0);
                                }
                            }
                        }

                        break;
                    }
                default:
                    {
                        // Any mode other than modeUpdate starts from an empty package entity.
                        pkgEntity = new Entity(aSchema);
                        break;
                    }
            }//switch

            // A package with no storage element yet, or one held on ProjectInfo, gets a new
            // DataStorage. In update mode the package entity was already read from the old element
            // above and is written to this new one at the end.
            if (dataStorageId == ElementId.InvalidElementId || dataStorage is ProjectInfo)
            {
                dataStorage = resultsAccess.CreateDataStorage(aSchema);
                dataStorageId = dataStorage.Id;
            }
            


            foreach (KeyValuePair<int, Dictionary<int, ESData>> pair in resultsTree)
            {
                if (!allElements.ContainsKey(pair.Key))
                {
                    allElements.Add(pair.Key, 0);
                }
            }//foreach
            
            

            // When the stored number of measurement-description entities differs from the current
            // measurements list, element entities are moved to a new schema before any values are
            // written.
            if (creationMode == CreationMode.modeUpdate)
            {
                {
                    Entity pack = pkgEntity;
                    if( pack!=null && pack.IsValid())
                    {
                        IList<Entity> oldEntitiesForMeasurements = pack.Get<IList<Entity>>(fieldMeasurements);
                    if (oldEntitiesForMeasurements.Count != measurements.Count)
                    {
                        RecreateSchemas(allElements);                       
                    }
                    }
                }

            }

            Schema measurementsSubSchema = BuildMesurementsSubSchema();

            IList<Entity> measurementEntities = new List<Entity>(measurements.Count);

            // These schemas are built after the possible RecreateSchemas call, so new entities use
            // the schemas that call produced.
            Schema elementSchema = BuildSchemaForElement();
            Schema loadCaseSchema = BuildSchemaForLoadCase();

            // A rough byte count of the stored data: 4 per element key, 4 per load-case key, 4 per
            // measurement mode and 8 per stored double. Measurements whose values are all zero add
            // no array bytes.
            long storageMaxSize = 0;
            
            foreach (KeyValuePair<int, Dictionary<int, ESData>> pair in resultsTree)
            {
                storageMaxSize += 4; //key
                // Cannot be null here, because the first loop already threw for any missing
                // element.
                Element el = resultsAccess.doc.GetElement(new ElementId(pair.Key));

                Entity entity1 = null;
                // In update mode, the element's current entity and load-case map are reused, so
                // load cases not in this flush stay stored.
                if (creationMode == CreationMode.modeUpdate)
                {
                    entity1 =  el.GetEntity(elementSchema);
                }//if
                
                Dictionary<ElementId, Entity> lcMapDict = new Dictionary<ElementId, Entity>();
                if (entity1 == null || !entity1.IsValid())
                {
                    entity1 = new Entity(elementSchema);
                }
                else
                {
                    if (creationMode == CreationMode.modeUpdate)
                    {
                        IDictionary<ElementId, Entity> retrivedLcMapDict = entity1.Get<IDictionary<ElementId, Entity>>(fieldLoadCasesMap);
                        if (retrivedLcMapDict != null)
                        {
                            // A new Dictionary copy of the retrieved map is made and modified
                            // here, then written back whole.
                            lcMapDict = new Dictionary<ElementId, Entity>(retrivedLcMapDict);
                        }
                    }
                }

                foreach (KeyValuePair<int, ESData> pair2 in pair.Value)
                {
                    storageMaxSize += 4; //key
                    int myKeyInPair2 = pair2.Key;

                    Entity lcEnt = null;
                    if (creationMode == CreationMode.modeUpdate)
                    {
                    // In update mode, reusing the stored load-case entity keeps sub-entities of
                    // measurements that this flush does not touch.
                    if (lcMapDict.ContainsKey(new ElementId(pair2.Key)))
                        {
                            lcEnt = lcMapDict[new ElementId(pair2.Key)];
                        }
                    }

                    if (lcEnt == null || !lcEnt.IsValid())
                    {
                        lcEnt = new Entity(loadCaseSchema);
                    }

                    foreach (KeyValuePair<int, List<double>> pair3 in pair2.Value.data)
                    {
                        // pair3.Key is an index into measurements; marking HasResults here feeds
                        // the fieldNameHasResults value written later.
                        measurements[pair3.Key].HasResults = true;

                        Schema subSchema = BuildSchemaForValues(pair3.Key);
                        Field arrayField = subSchema.GetField(fieldNameValuesArray);
                        Field modeField = subSchema.GetField(fieldNameValuesMode);

                        storageMaxSize += 4; //mode

                        Entity subEntity = new Entity(subSchema);

                        // A list of only zeros is stored as the allZeros mode with no array,
                        // saving space, except for Domain measurements, which always store their
                        // values.
                        if (AllZeros(pair3.Value) && (measurements[pair3.Key].ResultType != MeasurementResultType.Domain))
                        {
                            subEntity.Set(modeField, (int)StructuralAnalysisResultsMode.allZeros);
                        }
                        else
                        {
                            storageMaxSize += pair3.Value.Count * 8; //size of the array * sizeof(double)

                            // The values are stored with the measurement's own DisplayUnitType.
                            subEntity.Set<IList<double>>(arrayField, pair3.Value, measurements[pair3.Key].DisplayUnitType);

                            subEntity.Set(modeField, (int)StructuralAnalysisResultsMode.hasElements);
                        }
                        // Each measurement's sub-entity goes into its own field, named from the
                        // measurement index, so writing the same index again replaces the earlier
                        // sub-entity.
                        lcEnt.Set(MeasurementDescriptionFieldName(pair3.Key), subEntity);
                    }

                    {
                        // The direction vectors are written with DUT_CUSTOM, the same unit
                        // MoveFields uses for XYZ fields.
                        lcEnt.Set(fieldNameDirectionX, pair2.Value.directionX, DisplayUnitType.DUT_CUSTOM);
                        lcEnt.Set(fieldNameDirectionZ, pair2.Value.directionZ, DisplayUnitType.DUT_CUSTOM);
                        ResultsAccess.StorageVersionType prevSVT = 
                            (resultsPackageTypes == ResultsPackageTypes.Static ? ResultsAccess.StorageVersionType.PreVersion3 : ResultsAccess.StorageVersionType.PreVersion2);

                        if (prevSVT == ResultsAccess.StorageVersionType.LatestVersion)
                        {
                            lcEnt.Set<IList<int>>(fieldNameLinesLengths, pair2.Value.loadsLengths);
                            lcEnt.Set<IList<int>>(fieldNameReacsLengths, pair2.Value.reacsLengths);
                        }//if

                    }
                    // Entries under loadCaseIndependentId are not a load case. They are kept out
                    // of the load-case list and stored in fieldLoadCase instead of the map.
                    if (myKeyInPair2 != loadCaseIndependentId)
                    {
                        if (!allLoadCases.ContainsKey(pair2.Key))
                        {
                            allLoadCases.Add(pair2.Key, 0);
                        }
                    }

                    // Removing the key first lets a re-flushed load case replace its map entry,
                    // since Dictionary.Add throws on a duplicate key.
                    if (lcMapDict.ContainsKey(new ElementId(pair2.Key)))
                    {
                        lcMapDict.Remove(new ElementId(pair2.Key));
                    }

                    if (myKeyInPair2 != loadCaseIndependentId)
                    {
                        lcMapDict.Add(new ElementId(pair2.Key), lcEnt);
                    }
                    else
                    {
                        entity1.Set(fieldLoadCase, lcEnt);
                    }
                }

                // The full map is written back and the element entity is replaced on every element
                // in resultsTree.
                entity1.Set<IDictionary<ElementId, Entity>>(fieldLoadCasesMap, lcMapDict);
                el.SetEntity(entity1);
            }//foreach (KeyValuePair<int, Dictionary<int, ESData>> pair in resultsTree)

            // package size is estimated by means of data volume.
            storageMaxSize >>= 10;
            // Kilobytes rounded down, plus one, are added to the running packageSize. Example: one
            // element, one load case, one measurement with 10 values and one all-zero measurement
            // gives 4+4+(4+80)+4 = 96 bytes, so 96>>10 = 0 and packageSize grows by 1.
            packageSize += (int)storageMaxSize + 1;
            // Description entities are added in the order of measurements, so their positions
            // match the measurement indexes used as keys above.
            foreach (MeasurementDescription md in measurements)
            {
                Entity measurementDescriptionEntity = new Entity(measurementsSubSchema);

                measurementDescriptionEntity.Set(fieldNameMeasurementName, md.Name);
                measurementDescriptionEntity.Set(fieldNameUnitType, (int)md.DisplayUnitType);
                measurementDescriptionEntity.Set(fieldNameUnit, (int)md.UnitType);
                measurementDescriptionEntity.Set(fieldNameMeasurementGuid, new Guid(md.GetSchemaGuid()));
                measurementDescriptionEntity.Set(fieldNameResultType, (int)md.ResultType);
                measurementDescriptionEntity.Set(fieldNameDependencyType, (int)md.DependencyType);
                measurementDescriptionEntity.Set(fieldNameHasResults, md.hasResults);
                measurementEntities.Add(measurementDescriptionEntity);

            }//foreach (MeasurementDescription md in measurements)

            // elements and loads are rebuilt from the sets. In update mode this is the union of
            // the stored ids and the ids written now.
            elements.Clear();
            
            foreach (KeyValuePair<int, int> pair in allElements)
            {
                 elements.Add(new ElementId(pair.Key));
            }

            loads.Clear();

            foreach (KeyValuePair<int, int> pair in allLoadCases)
            {
                loads.Add(new ElementId(pair.Key));
            }

            // Identity fields are set only when the package is not being updated, so an update
            // keeps the stored GUID, name, creation time, phase, design option and password.
            switch (creationMode)
            {
                case CreationMode.modeUpdate:
                    break;
                default:
                    {
                        //Set guid, pkgName, description, creationTime fields(the creation time may not be set)
                        pkgEntity.Set(fieldGuid, ResultsPackageSchemaGuid);

                        pkgEntity.Set(fieldNameName, name == null ? "" : name);
                        pkgEntity.Set(fieldNameCreationTime, creationTime.ToString(CultureInfo.InvariantCulture));
                        pkgEntity.Set(fieldNamePhaseId, phaseId);
                        pkgEntity.Set(fieldNameDesignOptionId, designOptionId);
                        pkgEntity.Set(fieldNameMeasurementsGuid, new Guid( MeasurementDescriptionSchemaGuid));
                        pkgEntity.Set(fieldNamePackageGuid, guid);
                        pkgEntity.Set(fieldNamePass, password == null ? "" : password);
                        pkgEntity.Set(fieldNameResultsPackageType, (int)resultsPackageTypes);
                        // A new package without an explicit status is marked Final. An update
                        // without a status leaves the stored status as it is.
                        if (!resultsStatus.HasValue)
                        {
                            pkgEntity.Set(fieldNameResultsStatus, (int)ResultsStatus.Final);
                        }
                        break;
                    }

            }//switch (creationMode)

            // The descriptive fields are rewritten in every mode, and null strings are stored as
            // empty strings.
            pkgEntity.Set(fieldNameModelId, modelId);
            pkgEntity.Set(fieldNameVendorId, vendorId == null ? "" : vendorId);
            pkgEntity.Set(fieldNameVendorDescription, vendorDescription == null ? "" : vendorDescription);
            pkgEntity.Set(fieldNameModelName, modelName == null ? "" : modelName);
            pkgEntity.Set(fieldNameModelInfo, modelInfo == null ? "" : modelInfo);
            pkgEntity.Set(fieldNameAnalysisInfo, analysisInfo == null ? "" : analysisInfo);
            pkgEntity.Set(fieldNameProviderName, providerName == null ? "" : providerName);
            pkgEntity.Set(fieldNameAnalysisName, analysisName == null ? "" : analysisName);
            pkgEntity.Set(fieldNameDescription, description == null ? "" : description);
            // An explicit status is written in every mode. While the application instance exists,
            // the storage id is also recorded once in skipModificationOfStatus; ContainsKey
            // prevents a duplicate-key exception on repeated flushes.
            if(resultsStatus.HasValue)
            {
                pkgEntity.Set(fieldNameResultsStatus, (int)resultsStatus.Value);
                if (ResultsBuilderApplication.theResultsBuilderApplication != null)
                {
                    if (!ResultsBuilderApplication.skipModificationOfStatus.ContainsKey(dataStorageId))
                    {
                        ResultsBuilderApplication.skipModificationOfStatus.Add(dataStorageId, true);
                    }
                }
            }

            // These GUIDs are read after any RecreateSchemas and schema builds above, so they name
            // the schemas the element and load-case entities were written with.
            pkgEntity.Set(fieldNameResultsGuid, new Guid( ElementPackageSchemaGuid));
            pkgEntity.Set(fieldNameLoadsGuid, new Guid(LoadsMapSchemaGuid));

            pkgEntity.Set<IList<ElementId>>(fieldElementsId, elements);
            pkgEntity.Set<IList<ElementId>>(fieldLoadsId, loads);

            pkgEntity.Set(fieldMeasurements, measurementEntities);
            pkgEntity.Set(fieldNamePackageSize, packageSize);
            dataStorage.SetEntity(pkgEntity);
            
            // The in-memory measurements are dropped and state becomes NotLoaded, so the next
            // lookup reloads the descriptions through LoadFromESStorage.
            measurements = new List<MeasurementDescription>();

            // Creation raises PackagesAdded and update raises PackagesModified, each with this
            // package's GUID; other modes raise neither.
            if (creationMode == CreationMode.modeCreate)
            {
                List<Guid> ids = new List<Guid>();
                ids.Add(guid);
                resultsAccess.RaisePackagesAdded(ids);
            }
            if (creationMode == CreationMode.modeUpdate)
            {
                List<Guid> ids = new List<Guid>();
                ids.Add(guid);
                resultsAccess.RaisePackagesModified(ids);
            }

            state = ResultsPackage.State.NotLoaded;
        }//FlushToESStorage()

        
        
        /// <summary>
        /// Loads the package from storage first if needed, then does a linear search and returns
        /// the first index whose name and result type both match, or -1.
        /// </summary>
        internal int FindMeasurementIndex(string name, MeasurementResultType measurementResultType)
        {
            if (state == ResultsPackage.State.NotLoaded)
            {
                LoadFromESStorage();
            }//if
            for (int i = 0; i < measurements.Count; ++i)
            {
                MeasurementDescription mdesc = measurements[i];
                if (mdesc.Name == name && mdesc.ResultType == measurementResultType)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same lookup as FindMeasurementIndex, but a missing measurement throws ArgumentException
        /// instead of returning -1.
        /// </summary>
        internal int GetMeasurementIndex(string name, MeasurementResultType measurementResultType)
        {
            int index = FindMeasurementIndex(name, measurementResultType);
            if (index < 0) throw new ArgumentException("Mesurement of name '" + name + "' and type '" + measurementResultType.ToString() + "' is not defined.");
            return index;
        }

        /// <summary>
        /// Matches on name only, so when a name exists under several result types the earliest one
        /// in measurements wins.
        /// </summary>
        internal int FindMeasurementIndex(string name)
        {
            if (state == ResultsPackage.State.NotLoaded)
            {
                LoadFromESStorage();
            }//if
            for (int i = 0; i < measurements.Count; ++i)
            {
                MeasurementDescription mdesc = measurements[i];
                if (mdesc.Name == name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes the status straight into the stored package entity, without a full flush. Nothing
        /// happens when there is no storage element, when the schema version is below Version5, or
        /// when the stored entity is not valid.
        /// </summary>
        internal void SetResultsStatus(ResultsStatus value)
        {
            if (state == ResultsPackage.State.NotLoaded)
            {
                LoadFromESStorage();
            }//if

            if (dataStorageId != ElementId.InvalidElementId)
            {
                Element dataStorage = resultsAccess.doc.GetElement(dataStorageId);
                if (dataStorage != null)
                {
                    Schema aSchema = BuildAnalysisSchema();
                    int svt = ResultsAccess.ParseExtensibleStorageVersion(aSchema);
                    if (svt >= (int)ResultsAccess.StorageVersionType.Version5)
                    {
                        Entity pkgEntity = dataStorage.GetEntity(aSchema);
                        if (pkgEntity.IsValid())
                        {
                            pkgEntity.Set(fieldNameResultsStatus, (int)value);
                            dataStorage.SetEntity(pkgEntity);
                        }//if (pkgEntity.IsValid())
                    }//if
                }//if
            }//if
        
        }//SetResultsStatus(ResultsStatus value)

        /// <summary>
        /// Uses a default LineGraphParameters for the full overload.
        /// </summary>
        public IList<LineGraph> GetLineGraphs(ICollection<ElementId> elementIds,
            ICollection<ElementId> loadCases, ICollection<LinearResultType> resultsTypes)
        {
            return GetLineGraphs(elementIds, loadCases, resultsTypes, new LineGraphParameters());
        }

        /// <summary>
        /// Splits the requested types into Bar and VectorBar by the measurement found under each
        /// type's name, ignoring types with no measurement. It then folds line-graph envelopes and
        /// bar-node envelopes into one range over the package's elements. It returns false, with
        /// min and max both 0, when neither source yields anything.
        /// </summary>
        public bool GetLineGraphsExtremes(
            ICollection<ElementId> loadCases,
            ICollection<LinearResultType> resultsTypes_,
            out double min,
            out double max)
        {

            List<LinearResultType> resultsLinearValues = new List<LinearResultType>();
            List<LinearResultType> resultsVectorBarValues = new List<LinearResultType>();
            foreach (LinearResultType lrt in resultsTypes_)
            {
                // Looks up by name only, so the result type comes from the first measurement with
                // that name.
                int measureIndex = FindMeasurementIndex(lrt.ToString());
                if (measureIndex >= 0 && measureIndex < measurements.Count)
                {
                    if (measurements[measureIndex].ResultType == MeasurementResultType.Bar)
                    {
                        resultsLinearValues.Add(lrt);
                    }
                    if (measurements[measureIndex].ResultType == MeasurementResultType.VectorBar)
                    {
                        resultsVectorBarValues.Add(lrt);
                    }
                }
            }
            min = 0;
            max = 0;
            // bFirstOnly turns true once min and max hold real values, telling the bar-node pass
            // to merge rather than overwrite.
            bool bFirstOnly = false;

            // get extremes only from linear values
            IList<LineGraphEnvelope> graphEnvelopes = GetLineGraphsEnvelopes(elements, loadCases, resultsLinearValues);

            int count = graphEnvelopes.Count;
            if (count > 0)
            {
                // Seeding from the first envelope keeps the fold correct when every value is
                // positive or every value is negative. Starting from 0 would wrongly include zero
                // in the range.
                max = graphEnvelopes[0].GetTopMaxValue();
                min = graphEnvelopes[0].GetBottomMinValue();

                for (int i = 1; i < count; ++i)
                {
                    max = Math.Max(max, graphEnvelopes[i].GetTopMaxValue());
                    min = Math.Min(min, graphEnvelopes[i].GetBottomMinValue());
                }

                bFirstOnly = true;
            }
            
            {
                IList<BarNodeResultEnvelope> barNodeResults = GetBarNodeResultsEnvelopes(
                    elements, loadCases, resultsVectorBarValues);
                count = barNodeResults.Count;
                if (count > 0)
                {
                    // Example: line envelopes gave max 5 and min -2, and the first bar node has
                    // max 7 and min -1; merging gives max 7 and min -2. Without line envelopes,
                    // the bar node's 7 and -1 are used directly.
                    max = bFirstOnly ? Math.Max(max, barNodeResults[0].MaxValue) : barNodeResults[0].MaxValue;
                    min = bFirstOnly ? Math.Min(min, barNodeResults[0].MinValue) : barNodeResults[0].MinValue;

                    bFirstOnly = true;


                    for (int i = 1; i < count; ++i)
                     {
                        max = Math.Max(max, barNodeResults[i].MaxValue);
                        min = Math.Min(min, barNodeResults[i].MinValue);
                     }
                }
            }
            return bFirstOnly;
        }

        /// <summary>
        /// Folds the bar-node envelopes of the package's elements for the given cases into one
        /// min/max pair. It returns false, with both values 0, when there are no envelopes.
        /// </summary>
        public bool GetBarNodeResultsExtremes(
            ICollection<ElementId> loadCases,
            ICollection<LinearResultType> resultsTypes,out double min,
            out double max)
        {
            // The package's elements field is passed first and loadCases second, matching the
            // order in which GetBarNodeResultsEnvelopes decomposes its second collection.
            IList<BarNodeResultEnvelope> results = GetBarNodeResultsEnvelopes(
                elements, loadCases, resultsTypes);

            min = 0;
            max = 0;
            int count = results.Count;
            if (count > 0)
            {
                max = results[0].MaxValue;
                min = results[0].MinValue;

                for (int i = 1; i < count; ++i)
                {
                    max = Math.Max(max, results[i].MaxValue);
                    min = Math.Min(min, results[i].MinValue);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The second collection is decomposed into per-case factors, and bar node results are
        /// fetched for the package's elements and those cases. Each result is scaled by its case's
        /// min factor, and also by its max factor when the two differ. Scaled values are grouped
        /// into one envelope per element and X position. Example: a value of 10 from an envelope
        /// combination with factors 0.9 and 1.35 contributes 9 and 13.5.
        /// </summary>
        public IList<BarNodeResultEnvelope> GetBarNodeResultsEnvelopes(
            ICollection<ElementId> loadCases,
            ICollection<ElementId> resultsReactionTypes,
            ICollection<LinearResultType> resultsTypes)
        {
            Dictionary<ElementId, EnvelopeCoefficients> components;
            DecompositeListOfLoadCasesForEnvelopes(resultsReactionTypes, out components);
            Dictionary<ElementId, Dictionary<Double, BarNodeResultEnvelope>> barNodeResultEnvelopeMapId = new Dictionary<ElementId, Dictionary<double, BarNodeResultEnvelope>>();
            IList<BarNodeResult> barNodeResults = GetBarNodeResults
                (elements, components.Keys, resultsTypes);

            foreach (BarNodeResult bnr in barNodeResults)
            {
                // The result's LoadId selects the factor range of the case that produced it.
                EnvelopeCoefficients envelopeCoefficients = components[bnr.LoadId];

                if (!barNodeResultEnvelopeMapId.ContainsKey(bnr.ElementId))
                {
                    double d = bnr.Value * envelopeCoefficients.min;
                    barNodeResultEnvelopeMapId.Add(bnr.ElementId, new Dictionary<double, BarNodeResultEnvelope>());
                    
                    BarNodeResultEnvelope barNRE = new BarNodeResultEnvelope(bnr.ElementId,bnr.LoadId,bnr.X, d, d, bnr.ResultType);
                    if (envelopeCoefficients.max != envelopeCoefficients.min)
                    {
                        Double v2 = bnr.Value * envelopeCoefficients.max;
                        barNRE.AddComponenet(v2);
                    }
                    // Envelopes are keyed by the exact double X, so only positions that compare
                    // equal share an envelope.
                    barNodeResultEnvelopeMapId[bnr.ElementId].Add(bnr.X, barNRE);

                }
                else
                {
                    Double v1 = bnr.Value * envelopeCoefficients.min;
                    double dx = bnr.X;
                    BarNodeResultEnvelope bnre;
                    bool isBarNodeResultContained = barNodeResultEnvelopeMapId[bnr.ElementId].ContainsKey(dx);
                    // Reuses the envelope already kept for this element and position, or starts
                    // one from the scaled value.
                    if( isBarNodeResultContained)
                        bnre = barNodeResultEnvelopeMapId[bnr.ElementId][dx];
                    else bnre = new BarNodeResultEnvelope(bnr.ElementId,bnr.LoadId,bnr.X, v1, v1, bnr.ResultType);

                    bnre.AddComponenet(v1);

                    if (envelopeCoefficients.max != envelopeCoefficients.min)
                    {
                        Double v2 = bnr.Value * envelopeCoefficients.max;
                        bnre.AddComponenet(v2);
                    }
                    if(!isBarNodeResultContained)
                        barNodeResultEnvelopeMapId[bnr.ElementId].Add(dx, bnre);

                }


            }//foreach (BarNodeResult bnr in barNodeResults)

            // Flattens the per-element maps into one list, in the order the dictionaries
            // enumerate.
            List<BarNodeResultEnvelope> barNodeResultEvelopes = new List<BarNodeResultEnvelope>();
            foreach (Dictionary<Double, BarNodeResultEnvelope> barNodeResultEvelopeMap  in barNodeResultEnvelopeMapId.Values)
            {
                // == per-element results:
                barNodeResultEvelopes.AddRange(barNodeResultEvelopeMap.Values);

            }




            return barNodeResultEvelopes;
        }

        /// <summary>
        /// Resolves a load case or combination name to an element id, checking the cache first.
        /// Otherwise it scans LoadCase elements, then LoadCombination elements, and takes the first
        /// name match, so a case shadows a combination of the same name. Successful results are
        /// cached; a miss returns InvalidElementId and is not cached.
        /// </summary>
        private ElementId FindCaseByName(string name, Dictionary<string,ElementId> mapCaseName2ElementId)
        {
            if (mapCaseName2ElementId.ContainsKey(name))
            {
                return mapCaseName2ElementId[name];
            }
            else
            {
                FilteredElementCollector Collector = new FilteredElementCollector(resultsAccess.doc);
                FilteredElementCollector Loads = Collector.OfClass(typeof(LoadCase));

                foreach (Element loadCase in Loads)
                {
                    if ((loadCase as Autodesk.Revit.DB.Structure.LoadCase).Name == name)
                    {
                        mapCaseName2ElementId[name]= loadCase.Id;
                        return loadCase.Id;
                    }
                }

                Collector = new FilteredElementCollector(resultsAccess.doc);
                Loads = Collector.OfClass(typeof(LoadCombination));

                foreach (Element loadCombination in Loads)
                {
                    if ((loadCombination as Autodesk.Revit.DB.Structure.LoadCombination).Name == name)
                    {
                        mapCaseName2ElementId[name] = loadCombination.Id;
                        return loadCombination.Id;
                    }
                }

                // no loads found
                return ElementId.InvalidElementId;
            }//else
        }//FindCaseByName

        /// <summary>
        /// Builds a map from load case or combination id to the range of factors it is used with.
        /// An envelope combination adds each of its components, resolved by name, with the
        /// component factor. A plain combination or a load case adds itself with factor 1. Null ids
        /// and other element kinds are skipped. Repeated ids widen the stored range: a component at
        /// 1.35, another at 1.0, and the case itself requested directly give min 1.0 and max 1.35.
        /// </summary>
        internal void DecompositeListOfLoadCasesForEnvelopes(
            ICollection<ElementId> loadCases,
            out Dictionary<ElementId, EnvelopeCoefficients> components)
        {

            // The name cache lives only for this call, so components shared by several envelopes
            // are scanned for once.
            Dictionary<string, ElementId> mapCaseName2ElementId = new Dictionary<string, ElementId>();

            components = new Dictionary<ElementId, EnvelopeCoefficients>();

            foreach (ElementId loadCaseId in loadCases)
            {
                if (loadCaseId != null)
                {
                    Element loadCaseOrCombination = resultsAccess.doc.GetElement(loadCaseId);
                    if (loadCaseOrCombination is Autodesk.Revit.DB.Structure.LoadCombination)
                    {
                        Autodesk.Revit.DB.Structure.LoadCombination loadCombination = loadCaseOrCombination as Autodesk.Revit.DB.Structure.LoadCombination;


                        if (loadCombination.Type == LoadCombinationType.Envelope)
                        {
                            IList<LoadComponent> loadComponents = loadCombination.GetComponents();
                            int loadComponentsSize = loadComponents.Count;
                            for (int i = 0; i < loadComponentsSize; ++i)
                            {
                                double thefactor = loadComponents[i].Factor;
                                // Components are matched by name rather than by the stored id.
                                string loadCompName = loadCombination.Document.GetElement(loadComponents[i].LoadCaseOrCombinationId).Name;
                                //retrieve load case element from model
                                ElementId loadCaseOrCombinationElement = FindCaseByName(loadCompName, mapCaseName2ElementId);
                                if (loadCaseOrCombinationElement != null && loadCaseOrCombinationElement != ElementId.InvalidElementId)//this should always pass.
                                {
                                    if (components.ContainsKey(loadCaseOrCombinationElement))
                                    {
                                        EnvelopeCoefficients val = components[loadCaseOrCombinationElement];
                                        if (val.min > thefactor)
                                            val.min = thefactor;
                                        if (val.max < thefactor)
                                            val.max = thefactor;
                                        // The widened range is written back so the dictionary
                                        // entry holds it.
                                        components[loadCaseOrCombinationElement] = val;
                                    }
                                    else
                                    {
                                        components.Add(loadCaseOrCombinationElement, new EnvelopeCoefficients(thefactor, thefactor));
                                    }
                                }//if (loadCaseOrCombinationElement != null && loadCaseOrCombinationElement != ElementId.InvalidElementId)

                            }//for
                        }
                        else if (loadCombination.Type == LoadCombinationType.Combination)
                        {
                            // A regular combination is looked up as a whole with factor 1, so its
                            // own stored results are used. Example: a stored range of 0.9 to 1.35
                            // stays unchanged, because 1 is already inside it.
                            if (components.ContainsKey(loadCaseId))
                            {
                                EnvelopeCoefficients val = components[loadCaseId];
                                if (val.min > 1)
                                    val.min = 1;
                                if (val.max < 1)
                                    val.max = 1;
                                components[loadCaseId] = val;
                            }
                            else
                            {
                                components.Add(loadCaseId, new EnvelopeCoefficients(1, 1));
                            }
                        }
                    }//if (loadCombination != null)
                    else if (loadCaseOrCombination is Autodesk.Revit.DB.Structure.LoadCase)
                    {
                        // A load case adds factor 1. If an envelope already recorded it at 0.9,
                        // the range becomes 0.9 to 1.
                        if (components.ContainsKey(loadCaseId))
                        {
                            EnvelopeCoefficients val = components[loadCaseId];
                            if (val.min > 1)
                                val.min = 1;
                            if (val.max < 1)
                                val.max = 1;
                            components[loadCaseId] = val;
                        }
                        else
                        {
                            components.Add(loadCaseId, new EnvelopeCoefficients(1, 1));
                        }
                    }
                }
            }//foreach (ElementId loadCaseId in loadCases)

        }//DecompositeListOfLoadCasesForEnvelopes(

        /// <summary>
        /// Maps each LinearResultType to the name of a Bar-type measurement with the same name,
        /// skipping types that have none. It then uses the name-based overload with default
        /// LineGraphParameters.
        /// </summary>
        public IList<LineGraphEnvelope> GetLineGraphsEnvelopes(
            ICollection<ElementId> elementIds,
            ICollection<ElementId> loadCases,
            ICollection<LinearResultType> resultsTypes)
        {

            List<string> resultsLinearValues = new List<string>(resultsTypes.Count);
            foreach (LinearResultType lrt in resultsTypes)
            {
                int measureIndex = FindMeasurementIndex(lrt.ToString(), MeasurementResultType.Bar);
                if (measureIndex != -1)
                {
                    resultsLinearValues.Add(measurements[measureIndex].Name);
                }
            }

            return GetLineGraphsEnvelopes(elementIds, loadCases, resultsLinearValues, new LineGraphParameters());
        }
    }//class
}//namespace

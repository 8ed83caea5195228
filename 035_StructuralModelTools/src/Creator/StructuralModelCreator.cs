/*
 * Converts an OpenModel, which holds typed lists of open objects, into the structural model given
 * to the constructor. CreateFromSimpleModel gathers those lists by type name and passes every
 * object to GetSmObject. GetSmObject resolves references recursively, reuses objects already
 * converted through one ReferenceElementMap shared by the whole run, and copies properties by
 * reflection unless the ObjectsFactory does the work itself. When all lists are done,
 * PostCheckData reports imperfections with no deviation. PostCreatingAction then builds design
 * members with reinforcement zones, replaces general rebars with single rebars or merged stirrups,
 * and removes some connected members from connection points. Finally, version entries are set and
 * the model is refreshed.
 */
using CI.ProjectData;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Concrete;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// class that transforms OpenModel to StructuralModel
    /// </summary>
    public class StructuralModelCreator
    {
        /// <summary>
        /// structural model thet is created - result
        /// </summary>
        private IStructuralModel structuralModel;

        /// <summary>
        /// Objects that are not OpenAttributes
        /// </summary>
        protected ObjectsFactory objectFactory;

        /// <summary>
        /// Logger under the category "StructuralModel". LogIOMData checks its debug and trace
        /// levels before building any text, and GetSmObject reports through it each property or
        /// reference that could not be converted.
        /// </summary>
        private readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.LoggerFactory.CreateLogger("StructuralModel", PrideZa.Diagnostics.LoggerCreationOptions.None);

        /// <summary>
        /// constructor
        /// </summary>
        public StructuralModelCreator(IStructuralModel sm)
        {
            // One factory serves every conversion this creator runs. GetSmObject asks it first for
            // a ready-made structural object, and later gives it two chances to do extra
            // conversion work on the result.
            objectFactory = new ObjectsFactory();
            // The model may be null for GetSmObject, which then skips every container lookup and
            // only fills the reference map. Create and CreateFromSimpleModel need a non-null
            // model, because the post-processing steps and the version setting dereference it
            // directly.
            this.structuralModel = sm;
        }

        /// <summary>
        /// created CI.StructModel.IStructuralModel object from SyneLin.OpenModel.OpenModel
        /// </summary>
        /// <param name="ssm">simplified structural model from which the structural model is created</param>
        public void Create(OpenModel ssm, ref OpenMessages messages)
        {
            // messages is passed by ref so that a null list replaced inside CreateFromSimpleModel
            // reaches the caller.
            this.CreateFromSimpleModel(ssm, ref messages);
        }

        /// <summary>
        /// the created structural model
        /// </summary>
        internal IStructuralModel StructuralModel { get => structuralModel; }

        #region methods for CreateModel

        /// <summary>
        /// returns a CI.StructModel.Object object corresponding to obj.
        /// The <paramref name="obj"/> must be some OpenModel's class.
        /// </summary>
        public object GetSmObjectFromIomObject(object obj, OpenModel opModel)
        {
            // A single-object conversion gets a fresh message list and reference map, so its
            // messages are not returned and nothing it converts is shared with other calls.
            OpenMessages messages = new OpenMessages();
            ReferenceElementMap refMap = new ReferenceElementMap();

            // toContainer is false, so the requested object itself is not stored in a container.
            // Objects reached through its ReferenceElement properties are still converted with
            // toContainer set, because GetSmObject passes true for them.
            return this.GetSmObject(obj, opModel, false, refMap, messages);
        }

        /// <summary>
        /// The factory's name for <see cref="GetSmObject"/>: the open object converted (or found
        /// converted already).
        /// </summary>
        internal object ConvertOpenObject(object anyObj, OpenModel openModel, bool toContainer, ReferenceElementMap refMap, OpenMessages messages) => this.GetSmObject(anyObj, openModel, toContainer, refMap, messages);

        /// <summary>
        /// The factory's other name for <see cref="GetSmObject"/>.
        /// </summary>
        internal object CreateObject(object anyObj, OpenModel openModel, bool toContainer, ReferenceElementMap refMap, OpenMessages messages) => this.GetSmObject(anyObj, openModel, toContainer, refMap, messages);

        /// <summary>
        /// Logs collected OpenModel data using the PrideZa logging system.
        /// </summary>
        /// <param name="data">Dictionary containing collected data structures grouped by type.</param>
        private void LogIOMData(IDictionary<string, IList> data)
        {
            // The whole method is skipped unless debug logging is on. For example, a list of three
            // points logs "Point3D: 3 objects" at debug level and, only if trace is also on, the
            // three ToString texts.
            if (ideaLogger.IsDebugEnabled)
            {
                foreach (var kvp in data)
                {
                    IList iomObjectList = kvp.Value;

                    // A null list logs "no objects", while an empty list logs "0 objects".
                    if (iomObjectList != null)
                    {
                        ideaLogger.LogDebug(string.Format("{0}: {1} objects", kvp.Key, iomObjectList.Count), null);

                        if (ideaLogger.IsTraceEnabled)
                        {
                            foreach (object iomObj in iomObjectList)
                            {
                                if (iomObj != null)
                                {
                                    ideaLogger.LogTrace(iomObj.ToString(), null);
                                }
                                else
                                {
                                    ideaLogger.LogTrace("null object", null);
                                }
                            }
                        }
                    }
                    else
                    {
                        ideaLogger.LogDebug(string.Concat(kvp.Key, ": no objects"), null);
                    }
                }
            }
        }

        /// <summary>
        /// Collects data from the provided <see cref="OpenModel"/> object and organizes it into a dictionary,  where each key-value pair contains specific types and their corresponding lists of OpenModel objects.
        /// </summary>
        /// <param name="openModel">The <see cref="OpenModel"/> instance containing model data.</param>
        /// <returns>A dictionary containing collected and categorized data objects.</returns>
        private IDictionary<string, IList> GetData(OpenModel openModel)
        {
            // Dictionary.Add throws on a duplicate key, so each type name may be added only once.
            // CreateFromSimpleModel converts the entries in the order the dictionary enumerates
            // them. A reference to an object of a later entry is converted on demand by
            // GetSmObject, and that object is then found in the reference map when its own entry
            // is reached.
            Dictionary<string, IList> data = new Dictionary<string, IList>();

            data.Add(typeof(SyneLin.OpenModel.Geometry3D.Point3D).Name, openModel.Point3D);

            data.Add(typeof(SyneLin.OpenModel.Geometry3D.LineSegment3D).Name, openModel.LineSegment3D);
            data.Add(typeof(SyneLin.OpenModel.Geometry3D.ArcSegment3D).Name, openModel.ArcSegment3D);
            data.Add(typeof(SyneLin.OpenModel.Geometry3D.PolyLine3D).Name, openModel.PolyLine3D);
            data.Add(typeof(SyneLin.OpenModel.Geometry3D.Region3D).Name, openModel.Region3D);

            data.Add(typeof(SyneLin.OpenModel.Material.MatConcrete).Name, openModel.MatConcrete);
            // The key is always the type's Name, not the OpenModel property name. The MatRebar
            // list is stored under "MatReinforcement", and the MemberPanelWall list further down
            // under "Wall".
            data.Add(typeof(SyneLin.OpenModel.Material.MatReinforcement).Name, openModel.MatRebar);
            data.Add(typeof(SyneLin.OpenModel.Material.MatSteel).Name, openModel.MatSteel);
            data.Add(typeof(SyneLin.OpenModel.Material.MatPrestressSteel).Name, openModel.MatPrestress);

            data.Add(typeof(SyneLin.OpenModel.CrossSection.CrossSection).Name, openModel.CrossSection);
            data.Add(typeof(SyneLin.OpenModel.CrossSection.ReinforcedCrossSection).Name, openModel.ReinforcedCrossSection);

            data.Add(typeof(SyneLin.OpenModel.Model.HingeElement1D).Name, openModel.HingeElement1D);

            data.Add(typeof(SyneLin.OpenModel.Detail.Opening).Name, openModel.Opening);
            data.Add(typeof(SyneLin.OpenModel.Detail.DappedEnd).Name, openModel.DappedEnd);
            data.Add(typeof(SyneLin.OpenModel.Detail.PatchDevice).Name, openModel.PatchDevice);

            data.Add(typeof(SyneLin.OpenModel.Model.Element1D).Name, openModel.Element1D);

            data.Add(typeof(SyneLin.OpenModel.Detail.Beam).Name, openModel.Beam);
            data.Add(typeof(SyneLin.OpenModel.Model.Member1D).Name, openModel.Member1D);
            data.Add(typeof(SyneLin.OpenModel.Model.Element2D).Name, openModel.Element2D);

            data.Add(typeof(SyneLin.OpenModel.Detail.Wall).Name, openModel.MemberPanelWall);
            data.Add(typeof(SyneLin.OpenModel.Model.Member2D).Name, openModel.Member2D);
            data.Add(typeof(SyneLin.OpenModel.Model.RigidLink).Name, openModel.RigidLink);

            data.Add(typeof(SyneLin.OpenModel.Geometry3D.PointOnLine3D).Name, openModel.PointOnLine3D);
            data.Add(typeof(SyneLin.OpenModel.Model.PointSupportNode).Name, openModel.PointSupportNode);
            data.Add(typeof(SyneLin.OpenModel.Model.LineSupportSegment).Name, openModel.LineSupportSegment);

            data.Add(typeof(SyneLin.OpenModel.Loading.LoadInPoint).Name, openModel.LoadInPoint);
            data.Add(typeof(SyneLin.OpenModel.Loading.LoadOnLine).Name, openModel.LoadOnLine);
            data.Add(typeof(SyneLin.OpenModel.Loading.StrainLoadOnLine).Name, openModel.StrainLoadOnLine);
            data.Add(typeof(SyneLin.OpenModel.Loading.PointLoadOnLine).Name, openModel.PointLoadOnLine);
            data.Add(typeof(SyneLin.OpenModel.Loading.LoadOnSurface).Name, openModel.LoadOnSurface);
            data.Add(typeof(SyneLin.OpenModel.Loading.Settlement).Name, openModel.Settlement);
            data.Add(typeof(SyneLin.OpenModel.Loading.TemperatureLoadOnLine).Name, openModel.TemperatureLoadOnLine);

            data.Add(typeof(SyneLin.OpenModel.Loading.LoadGroup).Name, openModel.LoadGroup);
            data.Add(typeof(SyneLin.OpenModel.Loading.LoadCase).Name, openModel.LoadCase);
            data.Add(typeof(SyneLin.OpenModel.Loading.CombiInput).Name, openModel.CombiInput);

            data.Add(typeof(SyneLin.OpenModel.OpenAttribute).Name, openModel.OpenAttribute);

            data.Add(typeof(SyneLin.OpenModel.Connection.ConnectionPoint).Name, openModel.ConnectionPoint);
            data.Add(typeof(SyneLin.OpenModel.Connection.ConnectionData).Name, openModel.ConnectionData);

            data.Add(typeof(SyneLin.OpenModel.Model.InitialImperfectionOfPoint).Name, openModel.InitialImperfectionOfPoint);

            data.Add(typeof(SyneLin.OpenModel.Model.Tendon).Name, openModel.Tendon);

            data.Add(typeof(SyneLin.OpenModel.Detail.Reinforcement).Name, openModel.Reinforcement);
            data.Add(typeof(SyneLin.OpenModel.Detail.ISDModel).Name, openModel.ISDModel);

            data.Add(typeof(SyneLin.OpenModel.Loading.ResultClass).Name, openModel.ResultClass);

            data.Add(typeof(SyneLin.OpenModel.Model.CheckMember).Name, openModel.CheckMember);
            data.Add(typeof(SyneLin.OpenModel.Concrete.CheckSection).Name, openModel.CheckSection);
            data.Add(typeof(SyneLin.OpenModel.Model.SubStructure).Name, openModel.SubStructure);
            data.Add(typeof(SyneLin.OpenModel.Model.DesignMember).Name, openModel.DesignMember);

            // dataOut is the same dictionary as data. ProjectData and ProjectDataConcrete are
            // single objects, so each is wrapped in a one-element list, or left as an empty list
            // when null. The conversion loop can then treat them like the other entries and skip
            // the empty ones.
            Dictionary<string, IList> dataOut = data;
            dataOut.Add(typeof(SyneLin.OpenModel.ProjectData).Name, new List<SyneLin.OpenModel.ProjectData>());
            if (openModel.ProjectData != null)
            {
                dataOut[typeof(SyneLin.OpenModel.ProjectData).Name].Add(openModel.ProjectData);
            }
            dataOut.Add(typeof(SyneLin.OpenModel.Concrete.ProjectDataConcrete).Name, new List<SyneLin.OpenModel.Concrete.ProjectDataConcrete>());
            if (openModel.ProjectDataConcrete != null)
            {
                dataOut[typeof(SyneLin.OpenModel.Concrete.ProjectDataConcrete).Name].Add(openModel.ProjectDataConcrete);
            }

            // The rebar lists are added after the project data, so they are converted after every
            // entry above. ConvertRebarGeneral later looks up the results of RebarGeneral in the
            // container and the reference map.
            data.Add(typeof(SyneLin.OpenModel.Model.RebarShape).Name, openModel.RebarShape);
            data.Add(typeof(SyneLin.OpenModel.Model.RebarGeneral).Name, openModel.RebarGeneral);
            data.Add(typeof(SyneLin.OpenModel.Model.RebarSingle).Name, openModel.RebarSingle);
            data.Add(typeof(SyneLin.OpenModel.Model.RebarStirrups).Name, openModel.RebarStirrups);

            // Logging runs before any conversion, so it shows the input counts, not what was
            // converted.
            this.LogIOMData(data);

            return data;
        }

        /// <summary>
        /// Runs one full conversion. GetData supplies the lists, GetSmObject converts each object
        /// with toContainer set, then the post-check and post-creation steps run, and finally the
        /// version entries and Refresh. A single ReferenceElementMap lives for the whole run, so
        /// every open object with an id is converted once and later references to it reuse that
        /// instance.
        /// </summary>
        public void CreateFromSimpleModel(OpenModel openModel, ref OpenMessages messages)
        {
            ideaLogger.LogDebug("Creating structural model", null);

            // A null message list is replaced, and the ref parameter hands the new list back to
            // the caller.
            if (messages == null)
            {
                messages = new OpenMessages();
            }

            ReferenceElementMap refMap = new ReferenceElementMap();

            // ToArray takes a snapshot of the entries, so the loop does not enumerate the
            // dictionary while conversions run.
            KeyValuePair<string, IList>[] data = this.GetData(openModel).ToArray();
            HashSet<string> openModelAssemblyNames = new HashSet<string>();

            int index = -1;
            foreach (KeyValuePair<string, IList> kvp in data)
            {
                index++;
                // okTypeOfDataCon stays true, meaning "skip this entry", when the list is null,
                // empty, or starts with a null element. Only the first element is tested, so
                // [null, p1] is skipped as a whole, while [p1, null] is converted and its null
                // yields nothing.
                bool okTypeOfDataCon = true;
                IList iomObjectList = kvp.Value;
                var enumKvp = iomObjectList?.GetEnumerator();

                if (enumKvp != null)
                {
                    if (enumKvp.MoveNext())
                    {
                        object obj = enumKvp.Current;
                        if (obj != null)
                        {
                            ideaLogger.LogDebug(string.Format("{0}: {1} objects to convert", iomObjectList[0].GetType().Name, iomObjectList.Count), null);
                            okTypeOfDataCon = false;
                        }
                    }
                }

                if (okTypeOfDataCon)
                {
                    ideaLogger.LogDebug(string.Concat("No objects to convert: ", kvp.Key), null);

                    continue;
                }

                int countkvp = -1;
                // Every element is converted, including any nulls after the first. GetSmObject
                // returns null for those without adding a message.
                foreach (object iomObject in iomObjectList)
                {
                    countkvp++;

                    // toContainer is true, so each top-level object whose class declares a
                    // structural model interface is stored in that type's container under its open
                    // id. A null result is only logged here; GetSmObject has already added any
                    // details to messages.
                    object smObj = GetSmObject(iomObject, openModel, true, refMap, messages);
                    if (smObj == null)
                    {
                        ideaLogger.LogDebug(string.Concat("Unable to convert an object of ", kvp.Key, " to the structural model"), null);
                    }
                    else
                    {
                        AssemblyName assemblyName = smObj.GetType().Assembly.GetName();

                        if (!openModelAssemblyNames.Contains(assemblyName.Name))
                        {
                            openModelAssemblyNames.Add(assemblyName.Name);
                        }
                    }
                }
            }

            // Both post steps run after every list is converted, because they look up converted
            // items through refMap and the model's containers. The post check runs first, so it
            // sees the model before design members, rebar replacement and connection-point cleanup
            // change it.
            this.PostCheckData(openModel, refMap, messages);

            this.PostCreatingAction(openModel, refMap);

            structuralModel.Versions.SetVersion("DataVersion1", 27);
            structuralModel.Versions.SetVersion("DataVersion2", 1);
            structuralModel.Versions.SetVersion("DataVersion3", 0);
            structuralModel.Versions.SetVersion("DataVersion4", 1);
            structuralModel.Versions.SetVersion("DataVersion5", 1);

            // Refresh runs last, after the version entries and all post-processing.
            structuralModel.Refresh();
        }

        /// <summary>
        /// creates an Object of SIM from anyObj. The type of SIM object may be placed in the container
        /// of the structural model if toContainer is set to true.
        /// </summary>
        /// <param name="anyObj">object from Open Model</param>
        /// <param name="openModel">the source open model</param>
        /// <param name="toContainer">flag if created item is placed into the item container</param>
        /// <param name="refMap">map of reference items</param>
        /// <param name="messages">collected messages</param>
        /// <returns>created item</returns>
        internal object GetSmObject(object anyObj, OpenModel openModel, bool toContainer, ReferenceElementMap refMap, OpenMessages messages)
        {
            // alreadyExisted is filled only by the container lookup below and is used only for the
            // types listed in ObjectsFactory.UseFromSMClass.
            object alreadyExisted = null;
            object ret = null;

            // A null input returns null without a message. Callers treat null as a failed
            // conversion and add their own message where needed.
            if (anyObj == null)
            {
                return null;
            }

            // Only OpenObject instances can be converted. Anything else, such as a plain string or
            // number, produces an UnknownObject message naming its type and returns null.
            if (!(anyObj is OpenObject))
            {
                Type type = anyObj.GetType();
                string message = string.Format("Unknown object {0}", type.Name);
                messages.Add(new OpenMessage(MessageNumber.UnknownObject, null, string.Empty, message, null));
                return null;
            }

            OpenObject openObject = (OpenObject)anyObj;
            CI.DataModel.IModelItem result = null;

            // This is the fast path. An element with an id that was already converted in this run
            // is returned straight from refMap, so repeated references to one open element yield
            // one structural instance and its properties are not copied again.
            if (openObject is OpenElementId openElementIdRef)
            {
                refMap.TryGetFromRef(openElementIdRef, out result);
            }

            if (result != null)
            {
                return result;
            }

            // openElementId is null for open objects without an id, such as values nested in other
            // objects. These are never looked up in containers, never stored in one under an id,
            // and never recorded in refMap.
            OpenElementId openElementId = openObject as OpenElementId;

            CI.DataModel.IModelItem objectExist = null;

            // the object is taken from the container of the structural model
            bool useFromSmClass = false;

            // set to true if the object to be taken from the container has not been found there
            bool notInContainer = false;

            // find if OpenModelClassAttribute exists
            object omAttribute = openObject.GetType().GetCustomAttributes(typeof(OpenModelClassAttribute), true).FirstOrDefault();
            // The attribute is searched with inherit set to true, so a class that derives from an
            // attributed open class uses the base's mapping. Its StructuralModelInterface picks
            // the container and its StructuralModelClass is the type created as a last resort.
            if (omAttribute != null)
            {
                OpenModelClassAttribute omClassAttr = omAttribute as OpenModelClassAttribute;
                // The container lookup runs only when the result is meant to be stored and a model
                // exists. Calls with toContainer false always build a new object, unless the
                // factory returns one.
                if (toContainer && structuralModel != null)
                {
                    Type type = Library.GetSmClassType(omClassAttr.StructuralModelInterface);
                    if (type != null)
                    {
                        CI.DataModel.IContainer typeContainer = structuralModel.Storage.GetTypeContainer(type, true);

                        // For the types listed in UseFromSMClass, an item already in the container
                        // with the same id is reused instead of a new object being built. The
                        // property copy below then overwrites its properties with the open values.
                        if (ObjectsFactory.UseFromSMClass.Contains(type))
                        {
                            useFromSmClass = true;
                        }

                        // if the id exists find for existing one
                        if (openElementId != null)
                        {
                            // For the other types the lookup result is ignored, and the new object
                            // later replaces the container entry for that id at the Add call.
                            typeContainer.TryGet(openElementId.Id, out alreadyExisted);
                            if (useFromSmClass)
                            {
                                ret = alreadyExisted;
                                if (alreadyExisted != null)
                                {
                                    refMap.GetOrAdd(openElementId, ret as CI.DataModel.IModelItem);
                                }
                                else
                                {
                                    // The id was expected in the container but is missing. The
                                    // object is built normally and added under the open id in the
                                    // storing step at the end.
                                    notInContainer = true;
                                }
                            }
                        }
                    }
                }
                // Objects are created in order of preference: an item reused from the container,
                // then an object from the factory, then a plain instance of the attribute's
                // StructuralModelClass. Only when all three fail is UnableConvertContainingTypes
                // reported.
                if (ret == null)
                {
                    ret = objectFactory.GetObjectSM(this, openObject, openModel, refMap, messages);
                }

                if (ret == null)
                {
                    ret = Library.CreateInstance(Library.GetSmClassType(omClassAttr.StructuralModelClass));
                }
                if (ret == null)
                {
                    messages.Add(new OpenMessage(MessageNumber.UnableConvertContainingTypes, openObject, string.Empty, string.Empty, null));
                    return null;
                }
            }
            else
            {
                // Without the attribute, ret is never assigned. Every open class that lacks it
                // therefore fails at the next check and returns null with an
                // UnableConvertContainingTypes message.
                ideaLogger.LogWarning(string.Format("{0} is not defined on {1}", typeof(OpenModelClassAttribute).FullName, openObject.GetType().FullName), null);
            }

            if (ret == null)
            {
                ideaLogger.LogWarning(string.Format("Unable to create an object for {0}", openObject.GetType().FullName), null);
                messages.Add(new OpenMessage(MessageNumber.UnableConvertContainingTypes, openObject, string.Empty, string.Empty, null));
                return null;
            }

            // The overload that takes refMap lets the factory fill ret completely. When it returns
            // true, the reflection copy below is skipped; the OpenAttribute linking and the
            // storing step still run.
            if (!this.objectFactory.AdditionalConversion(this, openObject, ret, openModel, refMap, messages))
            {
                // fill the ret's properties
                PropertyDescriptorCollection mObjectAttribute = TypeDescriptor.GetProperties(openObject);
                PropertyDescriptorCollection retMOject = TypeDescriptor.GetProperties(ret);

                foreach (PropertyDescriptor openPropDesc in mObjectAttribute)
                {
                    // find the name of the property in OpenModel or use the default one
                    // search property name in the structural model
                    string smName = openPropDesc.Name;
                    // OpenModelPropertyAttribute renames the target. For example, an open property
                    // marked with StructuralModelName "Length" is written to ret's Length
                    // property, whatever the open property is called.
                    OpenModelPropertyAttribute att = openPropDesc.Attributes[typeof(OpenModelPropertyAttribute)] as OpenModelPropertyAttribute;
                    if (att != null)
                    {
                        smName = att.StructuralModelName;
                    }

                    // Find is called with ignoreCase false, so the target name must match exactly,
                    // including case. Any name other than Rev that is missing produces an
                    // UnableFindCorrespondProperty message, and the property is skipped.
                    PropertyDescriptor retPropDesc = retMOject.Find(smName, false);
                    if (retPropDesc == null)
                    {
                        // Rev is not a property of the structural model
                        if (!string.Equals(smName, "Rev"))
                        {
                            ideaLogger.LogWarning(string.Format("Property {0} not found in the structural model", openPropDesc.Name), null);
                            messages.Add(new OpenMessage(MessageNumber.UnableFindCorrespondProperty, openObject, openPropDesc.Name, string.Empty, null));
                        }
                    }
                    else
                    {
                        object openPropertyValue = openPropDesc.GetValue(openObject);
                        // A ReferenceElement is first resolved to the open element it names
                        // through GetCommonIObject. That element is taken from refMap when already
                        // converted, or converted recursively with toContainer true, so objects
                        // reached only by reference are still stored in their containers.
                        if (openPropDesc.PropertyType == typeof(ReferenceElement))
                        {
                            ReferenceElement refElem = (ReferenceElement)openPropertyValue;
                            if (refElem != null)
                            {
                                OpenElementId refId = openModel.GetCommonIObject(refElem);
                                if (refId == null)
                                {
                                    ideaLogger.LogWarning(string.Format("Unknown reference in property {0}: {1} {2}", openPropDesc.Name, refElem.TypeName, refElem.Id), null);
                                    // When the reference names nothing in the open model, the
                                    // outer UnknownReferenceInProperty message carries an inner
                                    // UnknownReferenceObject message for the missing element. The
                                    // target property keeps whatever value it had.
                                    OpenMessage innerMessage = new OpenMessage(MessageNumber.UnknownReferenceObject, refElem.Element, "Unknown_reference_object", string.Empty, null);
                                    messages.Add(new OpenMessage(MessageNumber.UnknownReferenceInProperty, openObject, openPropDesc.Name, string.Empty, innerMessage));
                                    continue;
                                }
                                refMap.TryGetFromRef(refId, out objectExist);
                                if (objectExist == null)
                                {
                                    // When the referenced element cannot be converted, an
                                    // UnreferencedObject message is raised for it and the property
                                    // is left unset.
                                    openPropertyValue = this.GetSmObject(refId, openModel, true, refMap, messages);
                                    if (openPropertyValue == null)
                                    {
                                        ideaLogger.LogWarning(string.Format("Unable to convert the value of property {0}", openPropDesc.Name), null);
                                        messages.Add(new OpenMessage(MessageNumber.UnreferencedObject, refId, string.Empty, string.Empty, null));
                                        continue;
                                    }
                                }
                                else
                                {
                                    openPropertyValue = objectExist;
                                }
                            }
                            else
                            {
                                // A null reference sets the target property to null, provided it
                                // is writable.
                                openPropertyValue = null;
                            }
                        }
                        else if (openPropertyValue is System.Collections.IList anOpList)
                        {
                            // For list properties, the target list is cleared and refilled, so any
                            // items already in it are removed first. Once the list is filled, the
                            // loop continues to the next property, so the read-only check at the
                            // end does not apply to lists.
                            object smObjectValue = retPropDesc.GetValue(ret);
                            bool smObjectValueTypeOK = false;
                            if (smObjectValue != null && smObjectValue is System.Collections.IList)
                            {
                                ((System.Collections.IList)smObjectValue).Clear();
                                smObjectValueTypeOK = true;
                            }
                            if (!smObjectValueTypeOK)
                            {
                                // A target property that holds something other than a list is
                                // skipped without a message.
                                if (smObjectValue != null)
                                {
                                    continue;
                                }

                                // When the target list is null, the property type must have
                                // exactly one generic argument; Single throws for any other count.
                                // A new List of that element type is created and assigned before
                                // the items are added.
                                Type typePropElement = retPropDesc.PropertyType.GetGenericArguments().Single();
                                if (typePropElement == null)
                                {
                                    continue;
                                }

                                smObjectValue = Library.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(new Type[] { typePropElement }));
                                if (smObjectValue == null)
                                {
                                    continue;
                                }

                                retPropDesc.SetValue(ret, smObjectValue);
                            }

                            foreach (var objectListItem in anOpList)
                            {
                                object valueToAdd = null;
                                // Reference items are resolved like single references: through
                                // refMap, or by recursive conversion with toContainer true. An
                                // item that cannot be resolved adds a message and is left out,
                                // while the rest of the list is still filled.
                                ReferenceElement refElem = objectListItem as ReferenceElement;

                                if (refElem != null)
                                {
                                    OpenElementId refId = openModel.GetCommonIObject(refElem);

                                    if (refId == null)
                                    {
                                        ideaLogger.LogWarning(string.Format("Unknown reference in property {0}: {1} {2}", openPropDesc.Name, refElem.TypeName, refElem.Id), null);
                                        OpenMessage innerMessage = new OpenMessage(MessageNumber.UnknownReferenceObject, refElem.Element, "Unknown_reference_object", string.Empty, null);
                                        messages.Add(new OpenMessage(MessageNumber.UnknownReferenceInProperty, openObject, openPropDesc.Name, string.Empty, innerMessage));
                                        continue;
                                    }
                                    refMap.TryGetFromRef(refId, out objectExist);
                                    if (objectExist == null)
                                    {
                                        valueToAdd = this.GetSmObject(refId, openModel, true, refMap, messages);
                                        if (valueToAdd == null)
                                        {
                                            ideaLogger.LogWarning(string.Format("Unable to convert the value of property {0}", openPropDesc.Name), null);
                                            messages.Add(new OpenMessage(MessageNumber.UnknownReferenceObject, openObject, openPropDesc.Name, string.Empty, null));
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        valueToAdd = objectExist;
                                    }
                                }
                                else
                                {
                                    // Strings and nulls are passed on as they are, and nulls are
                                    // then dropped at the check below. Any other item is converted
                                    // with toContainer false, so nested values are not stored in
                                    // containers.
                                    if (objectListItem != null && !(objectListItem is string))
                                    {
                                        valueToAdd = this.GetSmObject(objectListItem, openModel, false, refMap, messages);
                                    }
                                    else
                                    {
                                        valueToAdd = objectListItem;
                                    }
                                }
                                if (valueToAdd != null)
                                {
                                    ((IList)smObjectValue).Add(valueToAdd);
                                }
                            }
                            // the OpenModel Property was the list of references - it is set, continue
                            continue;
                        }
                        else if (openPropDesc.PropertyType.IsValueType || openPropDesc.PropertyType == typeof(string))
                        {
                            // Values and strings are compared by their ToString text, and an equal
                            // text means no set. For example, an open value 2.5 and a target value
                            // 2.5 are left alone. Both sides null is left alone too, and any other
                            // difference is assigned below.
                            object smPropertyValue = retPropDesc.GetValue(ret);
                            if (openPropertyValue == null && smPropertyValue == null)
                            {
                                continue;
                            }

                            // don't set the same value again
                            if (openPropertyValue != null && smPropertyValue != null && string.Equals(openPropertyValue.ToString(), smPropertyValue.ToString()))
                            {
                                continue;
                            }
                        }
                        else if (IomUtils.IsOpenModelClassAttributeDefined(openPropDesc.PropertyType))
                        {
                            // A nested value whose type carries the OpenModel class attribute is
                            // converted without a container. If a non-null value converts to null,
                            // a message is added and the target property is left untouched.
                            object openValue = openPropertyValue;
                            openPropertyValue = this.GetSmObject(openValue, openModel, false, refMap, messages);
                            if (openPropertyValue == null && openValue != null)
                            {
                                ideaLogger.LogWarning(string.Format("Unable to convert the value of property {0}", openPropDesc.Name), null);
                                messages.Add(new OpenMessage(MessageNumber.UnknownReferenceObject, openObject, openPropDesc.Name, string.Empty, null));
                                continue;
                            }
                        }

                        // Read-only target properties are skipped without a message. This covers
                        // references and nested values as well as plain values. Types not handled
                        // above are assigned as they are.
                        if (!retPropDesc.IsReadOnly)
                        {
                            retPropDesc.SetValue(ret, openPropertyValue);
                        }
                    }
                }
            }
            // An OpenAttribute is not stored on its own. Its converted result is attached to the
            // converted item of its CommonElement, which is taken from refMap or converted on
            // demand with toContainer true.
            if (openObject is OpenAttribute && ret != null)
            {
                var openEle = (openObject as OpenAttribute).CommonElement;
                if (openEle != null)
                {
                    OpenElementId openModelId = openModel.GetCommonIObject(openEle);
                    if (openModelId == null)
                    {
                        ideaLogger.LogWarning(string.Format("Unknown common element {0} {1}", openEle.TypeName, openEle.Id), null);
                        // A CommonElement that names nothing in the open model produces an
                        // UnknownReferenceInProperty message on "commonElement", and the attribute
                        // stays unattached.
                        messages.Add(new OpenMessage(MessageNumber.UnknownReferenceInProperty, openObject, "commonElement", string.Empty, null));
                    }
                    else
                    {
                        refMap.TryGetFromRef(openModelId, out objectExist);
                        object valueToSet = null;
                        if (objectExist == null)
                        {
                            valueToSet = this.GetSmObject(openModelId, openModel, true, refMap, messages);
                        }
                        else
                        {
                            valueToSet = objectExist;
                        }
                        if (valueToSet == null)
                        {
                            ideaLogger.LogWarning(string.Format("Unable to get {0} {1}", openModelId.GetType().Name, openModelId.Id), null);
                        }
                        else
                        {
                            // Only items that implement IMemberAttributes can hold attributes. For
                            // any other item a warning is logged and the attribute is dropped,
                            // without a message.
                            var smCommon = valueToSet as CI.DataModel.IMemberAttributes;
                            if (smCommon == null)
                            {
                                ideaLogger.LogWarning(string.Format("{0} {1} cannot hold attributes", valueToSet.GetType().Name, openModelId.Id), null);
                            }
                            else
                            {
                                smCommon.AddAttribute(ret);
                            }
                        }
                    }
                }
                else
                {
                    ideaLogger.LogWarning(string.Format("Common element of {0} is not set", openObject.GetType().Name), null);
                    messages.Add(new OpenMessage(MessageNumber.UnknownReferenceInProperty, openObject, "commonElement", string.Empty, null));
                }
            }

            // Library items are flagged NeedUpdate. The flag is combined with OR, so any flags
            // already set are kept.
            CI.DataModel.ILibraryItem item = ret as CI.DataModel.ILibraryItem;
            if (item != null)
            {
                item.LibraryItemFlags = item.LibraryItemFlags | CI.DataModel.LibraryItemFlags.NeedUpdate;
            }

            // notify the object of the dynamic object Factory
            bool done = objectFactory.AdditionalConversion(this, openObject, ret, openModel, messages);

            // This storing step uses the attribute read at the start. Objects converted with
            // toContainer false, and every OpenAttribute, are returned without being stored or
            // recorded in refMap.
            if (omAttribute != null)
            {
                OpenModelClassAttribute omClassAttr = omAttribute as OpenModelClassAttribute;
                if (toContainer && !(openObject is OpenAttribute))
                {
                    if (!string.IsNullOrEmpty(omClassAttr.StructuralModelInterface))
                    {
                        Type type = Library.GetSmClassType(omClassAttr.StructuralModelInterface);
                        if (structuralModel != null)
                        {
                            CI.DataModel.IContainer container = structuralModel.Storage.GetTypeContainer(type, true);
                            if (openElementId != null)
                            {
                                // The open id becomes the container id, so structural items keep
                                // the ids of their open objects. PostCreatingAction relies on this
                                // when it matches open Element1D ids against structural elements.
                                int id = openElementId.Id;

                                CI.DataModel.IModelItem modelItem = ret as CI.DataModel.IModelItem;
                                modelItem.Notify();
                                // New objects are added under the open id and recorded in refMap.
                                // A UseFromSMClass object found in the container was already
                                // recorded at the lookup, so nothing more happens here. A
                                // UseFromSMClass object that was missing is added and recorded in
                                // the next branch.
                                if (!useFromSmClass)
                                {
                                    container.GetById(id);
                                    container.Add(ret, id);
                                    refMap.GetOrAdd(openElementId, ret as CI.DataModel.IModelItem);
                                }
                                // the object should have been in the container, but it was not there
                                else if (notInContainer)
                                {
                                    container.Add(ret, id);
                                    refMap.GetOrAdd(openElementId, ret as CI.DataModel.IModelItem);
                                }
                            }
                            else
                            {
                                container.GetID(ret);
                            }
                        }
                        else if (openElementId != null)
                        {
                            // Without a structural model, objects with an id are still recorded in
                            // refMap, so later references in the same run reuse them.
                            refMap.GetOrAdd(openElementId, ret as CI.DataModel.IModelItem);
                        }
                    }
                    else
                    {
                        // The class has the attribute but names no interface, so the object is
                        // returned without being stored or recorded in refMap. Later references to
                        // the same id will convert it again.
                        ideaLogger.LogWarning(string.Format("{0} of {1} defines no structural model type", typeof(OpenModelClassAttribute).FullName, openObject.GetType().FullName), null);
                    }
                }
            }
            else
            {
                ideaLogger.LogWarning(string.Format("{0} is not defined on {1}", typeof(OpenModelClassAttribute).FullName, openObject.GetType().FullName), null);
            }

            return ret;
        }

        #endregion

        #region correct post-processing

        /// <summary>
        /// Subclasses may override this; as shown, the base only checks imperfections of points. It
        /// runs after every object has been converted, so refMap holds each imperfection that
        /// converted.
        /// </summary>
        protected virtual void PostCheckData(OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            ideaLogger.LogDebug("Post check of data", null);

            // check the imperfection has non zero geometrical definition
            CI.DataModel.IContainer<CI.Geometry3D.IPolyLine3D> polyLines = structuralModel.Storage.GetContainer<CI.Geometry3D.IPolyLine3D>();
            foreach (SyneLin.OpenModel.Model.InitialImperfectionOfPoint omIi in openModel.InitialImperfectionOfPoint)
            {
                // refMap is keyed by the open imperfection itself. Imperfections that did not
                // convert are skipped.
                refMap.TryGetFromRef(omIi, out CI.DataModel.IModelItem smItem);
                if (smItem != null)
                {
                    IInitialImperfectionOfPoint smIi = smItem as IInitialImperfectionOfPoint;
                    CI.Geometry3D.Vector3D deviation = smIi.Deviation;
                    // Only deviations whose magnitude is zero within 1e-6 are checked further.
                    if (ValueProcessing.IsEqual(deviation.Magnitude, 0, 1e-6))
                    {
                        double minLength = double.MaxValue;
                        // find the polylines with a segment that starts or ends in the point of the imperfection
                        var polys = polyLines.Items.Values.Where(poly => poly.AllSegments.Any(s => object.ReferenceEquals(s.StartPoint, smIi.Point) || object.ReferenceEquals(s.EndPoint, smIi.Point)));
                        foreach (var poly in polys)
                        {
                            // minLength keeps double.MaxValue when no polyline touches the point,
                            // so the zero-length test below fails and no message is added.
                            minLength = Math.Min(minLength, poly.GetLength());
                        }
                        // Worked case: a zero deviation at a point whose shortest touching
                        // polyline has length 0 gives a target of 0.1 × 0 = 0. The magnitude 0
                        // matches it within 1e-6, so an IsZero message is added for "Deviation".
                        if (ValueProcessing.IsEqual(minLength, 0, 1e-5))
                        {
                            deviation = smIi.Deviation;
                            if (ValueProcessing.IsEqual(deviation.Magnitude, 0.1 * minLength, 1e-6))
                            {
                                messages.Add(new OpenMessage(MessageNumber.IsZero, omIi, "Deviation", "0", null));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// the post processing can be used to add some informations into created SM, e.g. connect models
        /// </summary>
        protected virtual void PostCreatingAction(OpenModel openModel, ReferenceElementMap refMap)
        {
            ideaLogger.LogDebug("Post creating action", null);

            #region create DesignMembers from reinforced data stored in Design Members

            // Design members are built only when the open model has reinforced cross-sections. The
            // rebar conversion and connection cleanup at the end run in every case.
            if (openModel.ReinforcedCrossSection.Count > 0)
            {
                CI.DataModel.IContainer<IMember1D> container = structuralModel.Storage.GetContainer<IMember1D>();
                var tName = typeof(SyneLin.OpenModel.CrossSection.ReinforcedCrossSection).Name;
                // An element is selected when its CrossSection, or a non-null ElasticCrossSection,
                // references a ReinforcedCrossSection. The match is made by type name, not by
                // resolving the reference.
                List<SyneLin.OpenModel.Model.Element1D> checkedMember = openModel.Element1D.Where(el => el.CrossSection.TypeName == tName || (el.ElasticCrossSection != null && el.ElasticCrossSection.TypeName == tName)).ToList();

                List<IMember1D> createdMembers = new List<IMember1D>();
                foreach (SyneLin.OpenModel.Model.Element1D elem in checkedMember)
                {
                    // The structural member is found by comparing open element ids with the ids of
                    // its structural elements, which matches because GetSmObject stores each item
                    // under its open id.
                    IMember1D smMember = container.Items.Values.FirstOrDefault(m => m.GetAllOrderedElements1D().Any(el1d => el1d.Id == elem.Id));
                    // createdMembers makes sure a member with several selected elements gets only
                    // one design member and one compound check member.
                    if (smMember != null && !createdMembers.Contains(smMember))
                    {
                        // each design member has only one member
                        CI.Common.CheckMember.IDesignMember designMember = structuralModel.CheckFactory.CreateDesignMember(smMember.Id);
                        designMember.Name = smMember.Name;
                        designMember.AddMember(smMember, structuralModel.Storage);

                        CI.Common.CheckMember.Validator.SameDesignMember1DValidator designChecker = new CI.Common.CheckMember.Validator.SameDesignMember1DValidator();
                        designChecker.DestanceToMergeNodes = 0.01;
                        ICompoundCheckMember1D compound = structuralModel.CheckFactory.CreateCompoundCheckMember(designMember.Id, designChecker) as ICompoundCheckMember1D;
                        compound.Name = smMember.Name;
                        compound.AddDesignMember(designMember, structuralModel.Storage);

                        // Each compound gets its own collection of reinforcement types. Both the
                        // type ids and the letters used in the names therefore start over for
                        // every member.
                        GALVENO.Services.Common.ReinfTypeCollectionAttribute reinfTypes = new GALVENO.Services.Common.ReinfTypeCollectionAttribute();
                        compound.AddAttribute(reinfTypes);

                        // Zones are stored as fractions of the member length. For example,
                        // elements of length 4 and 6 on a member of length 10 give zones [0, 0.4]
                        // and [0.4, 1.0].
                        double totalLength = smMember.PolyLine.GetLength();
                        double dOffset = 0;

                        // reinforcement types are named by letters starting with 'A'
                        int letterCode = 65;
                        foreach (var element in smMember.GetAllOrderedElements1D())
                        {
                            CI.Common.CheckMember.CheckZoneOnDesignMember1D zone = new CI.Common.CheckMember.CheckZoneOnDesignMember1D();
                            zone.DivMax = (dOffset + element.Segment.GetLength()) / totalLength;
                            zone.DivMin = dOffset / totalLength;

                            // Only the element's main CrossSection is checked for a reinforced
                            // section, which is then found through refMap. An element selected
                            // through its ElasticCrossSection gets a type matched by its begin and
                            // end cross-section ids instead.
                            SyneLin.OpenModel.Model.Element1D omElement = openModel.Element1D.Find(e => e.Id == element.Id);
                            IReinforcedSection reinfSect = null;
                            if (omElement.CrossSection.TypeName == tName)
                            {
                                OpenElementId sectionId = openModel.GetCommonIObject(omElement.CrossSection);
                                if (sectionId != null)
                                {
                                    refMap.TryGetFromRef(sectionId, out CI.DataModel.IModelItem sectionItem);
                                    reinfSect = sectionItem as IReinforcedSection;
                                }
                            }

                            GALVENO.Services.Common.IReinforcementType crossSectReinforce;
                            if (reinfSect != null)
                            {
                                // There is one reinforcement type per reinforced section id. New
                                // ids are the current maximum plus 1, starting at 1.
                                if (!reinfTypes.Items.Any(rt => rt.Value.ReinforcedSectionId == reinfSect.Id))
                                {
                                    int newId = 1;
                                    if (reinfTypes.Items.Count > 0)
                                    {
                                        newId = reinfTypes.Items.Values.Max(t => t.Id) + 1;
                                    }
                                    crossSectReinforce = structuralModel.CheckFactory.CreateReinforcementType();
                                    crossSectReinforce.Id = newId;
                                    (crossSectReinforce as GALVENO.Services.Common.IReinforcementType1D).BeginCrossSectionId = reinfSect.CrossSection.Id;
                                    (crossSectReinforce as GALVENO.Services.Common.IReinforcementType1D).EndCrossSectionId = reinfSect.CrossSection.Id;
                                    crossSectReinforce.ReinforcedSectionId = reinfSect.Id;
                                    // Names double the letter. The first new type is
                                    // "Reinforcement AA", the second "Reinforcement BB", and
                                    // letterCode advances only when a type is created.
                                    char letter = (char)letterCode;
                                    crossSectReinforce.Name = string.Format("Reinforcement {0}{1}", letter, letter);
                                    letterCode++;
                                    reinfTypes.Items.Add(crossSectReinforce.Id, crossSectReinforce);
                                }
                                else
                                {
                                    crossSectReinforce = reinfTypes.Items.FirstOrDefault(rt => rt.Value.ReinforcedSectionId == reinfSect.Id).Value;
                                }
                            }
                            else if (!reinfTypes.Items.Any(rt => MatchesElementSections(rt.Value, element)))
                            {
                                int newId = 1;
                                if (reinfTypes.Items.Count > 0)
                                {
                                    newId = reinfTypes.Items.Values.Max(t => t.Id) + 1;
                                }
                                crossSectReinforce = structuralModel.CheckFactory.CreateReinforcementType();
                                crossSectReinforce.Id = newId;
                                (crossSectReinforce as GALVENO.Services.Common.IReinforcementType1D).BeginCrossSectionId = element.CrossSectionBegin.Id;
                                (crossSectReinforce as GALVENO.Services.Common.IReinforcementType1D).EndCrossSectionId = element.CrossSectionEnd.Id;
                                crossSectReinforce.ReinforcedSectionId = -1;
                                char letter = (char)letterCode;
                                crossSectReinforce.Name = string.Format("Reinforcement {0}{1}", letter, letter);
                                letterCode++;
                                reinfTypes.Items.Add(crossSectReinforce.Id, crossSectReinforce);
                            }
                            else
                            {
                                crossSectReinforce = reinfTypes.Items.FirstOrDefault(rt => MatchesElementSections(rt.Value, element)).Value;
                            }

                            // Each zone gets an attribute pointing to its reinforcement type and
                            // takes the type's name, so zones sharing a type also share a name.
                            GALVENO.Services.Common.StructuralReinforcementAttribute chunkAtt = new GALVENO.Services.Common.StructuralReinforcementAttribute();
                            chunkAtt.ReinforcementType = crossSectReinforce;
                            zone.AddAttribute(chunkAtt);
                            zone.Name = crossSectReinforce.Name;
                            compound.CheckZones.Add(zone);

                            // The offset advances by the element length after the zone is built,
                            // so the next zone starts where this one ends.
                            dOffset += element.Segment.GetLength();
                        }

                        createdMembers.Add(smMember);
                    }
                }
            }

            #endregion

            // Rebar conversion runs before the connection cleanup, and neither depends on the
            // design members built above.
            this.ConvertRebarGeneral(openModel, refMap);

            this.RemoveDeletedConnectedMember(openModel);
        }

        /// <summary>
        /// Both ends must match. For example, a type with begin id 3 and end id 5 matches an
        /// element whose sections are 3 and 5, but not one with 3 and 4.
        /// </summary>
        private static bool MatchesElementSections(GALVENO.Services.Common.IReinforcementType reinfType, IElement1D element)
        {
            GALVENO.Services.Common.IReinforcementType1D reinfType1D = reinfType as GALVENO.Services.Common.IReinforcementType1D;
            if (reinfType1D.BeginCrossSectionId == element.CrossSectionBegin.Id)
            {
                return reinfType1D.EndCrossSectionId == element.CrossSectionEnd.Id;
            }

            return false;
        }

        private void RemoveDeletedConnectedMember(OpenModel openModel)
        {
            // Without open connection points, no connection point is touched.
            if (openModel.ConnectionPoint == null)
            {
                return;
            }

            var container = structuralModel.Storage.GetContainer<IConnectionPoint>();

            // These are the ids of every member listed in any open connection point.
            var existingConnectionIds = openModel.ConnectionPoint
                .SelectMany(x => x.Members)
                .Select(x => x.MemberId.Id)
                .ToHashSet();

            // Only structural connection points whose id also appears among the open connection
            // points are edited. All others are left as they are.
            var validConnectionPoints = openModel.ConnectionPoint
                .Select(x => x.Id)
                .Select(id => container.TryGet(id, out IConnectionPoint connectionPoint) ? connectionPoint : null)
                .Where(x => x != null)
                .ToList();

            // expected counts, for each member id, the container connection points that reference
            // the member, and actual counts the same over the matched points only. Their
            // difference is the number of connection points outside the open model that still
            // reference the member.
            var expectedCountsMap = this.GetNumberOfConnectionPointsForDesignMember(container);
            var actualCountsMap = this.GetNumberOfConnectionPointsForDesignMember(validConnectionPoints);
            var diffMap = this.SubtractDictionaries(expectedCountsMap, actualCountsMap);

            foreach (var connPoint in validConnectionPoints)
            {
                // make a list of what members need to be removed from this connection point
                var deleteMembers = new List<IConnectedMember>();

                // first, compile a list of all members that don't exist
                foreach (var member in connPoint.ConnectedMembers)
                {
                    var smid = member.Member.Id;

                    // A member is removed only if no open connection point lists it and no
                    // unmatched connection point references it. Example: member 7 sits in
                    // structural points 1 and 2, and only point 1 is in the open model and does
                    // not list it. The difference 2 − 1 = 1 keeps it; had it sat in point 1 only,
                    // 1 − 1 = 0 removes it.
                    if (!existingConnectionIds.Contains(smid) && diffMap.GetValueOrDefault(smid) == 0)
                    {
                        deleteMembers.Add(member);
                    }
                }

                // if there are no members to remove, then we don't need to do anything on this connection point
                if (deleteMembers.Count == 0)
                {
                    continue;
                }

                // remove the members from the connection point
                foreach (var member in deleteMembers)
                {
                    // Removal happens after the scan of ConnectedMembers, so the collection is not
                    // changed while it is being enumerated.
                    connPoint.ConnectedMembers.Remove(member);
                }

                // Notify is called only for connection points that actually lost members.
                connPoint.Notify();
            }
        }

        /// <summary>
        /// Only keys present in both dictionaries appear in the result. For example, a {1:3, 2:1}
        /// minus b {1:2} gives {1:1}; key 2 is dropped, and its lookup later defaults to 0.
        /// </summary>
        private Dictionary<T, int> SubtractDictionaries<T>(Dictionary<T, int> a, Dictionary<T, int> b)
        {
            var result = new Dictionary<T, int>();

            foreach (var key in a.Keys)
            {
                if (b.TryGetValue(key, out var num))
                {
                    result[key] = a[key] - num;
                }
            }

            return result;
        }

        private Dictionary<int, int> GetNumberOfConnectionPointsForDesignMember(IEnumerable<IConnectionPoint> connectionPoints)
        {
            // Members are grouped by the member object and keyed by its Id. The count is the
            // number of connected-member entries that refer to it among the given points.
            return connectionPoints
                .SelectMany(x => x.ConnectedMembers)
                .Select(x => x.Member)
                .GroupBy(x => x)
                .ToDictionary(x => x.Key.Id, x => x.Count());
        }

        /// <summary>
        /// Eliminiation of usage of RebarGeneral ISD classes.
        /// removes the element from the container and converts RebarGeneral to 
        /// RebarSingle or RebarStirrups
        /// </summary>
        private void ConvertRebarGeneral(OpenModel openModel, ReferenceElementMap refMap)
        {
            // cutDist is the upper limit of the tolerance used when merging stirrup spacings
            // below.
            var cutDist = 0.005;

            var container = this.StructuralModel.Storage.GetContainer<IRebarGeneral>();
            List<IRebarGeneral> removeThem = new List<IRebarGeneral>();
            this.StructuralModel.Storage.GetContainer<IRebarSingle>();
            this.StructuralModel.Storage.GetContainer<IRebarStirrups>();

            var isdModelDic = new Dictionary<int, List<IRebarStirrups>>();

            List<IRebarStirrups> isdSMList = null;
            foreach (var item in container)
            {
                // whatToDo is 0 to keep the rebar, 1 to make a single rebar and 2 to make
                // stirrups. A zeroType rebar without a parent stays in the container unchanged,
                // and any other type throws.
                byte whatToDo = 0;
                if (item.Type == RebarGeneralType.isdRebarSingle)
                {
                    whatToDo = 1;
                }
                else if (item.Type == RebarGeneralType.isdRebarStirrup)
                {
                    whatToDo = 2;
                }
                // the type is not set, decide by the direction of the rebar in the local system of its parent
                else if (item.Type == RebarGeneralType.zeroType)
                {
                    var s = item.ParentElement;
                    if (s != null)
                    {
                        // The local system is taken at path position 0. A rebar parallel to the
                        // parent's X axis there becomes stirrups; any other direction becomes a
                        // single rebar.
                        Reinforcement3DOperations.LCSysAtPath lc = s.GetLCSysAtPath(0);
                        if (ValueProcessing.IsParallel(item.Direction, lc.AxisX, 1e-10))
                        {
                            whatToDo = 2;
                        }
                        else
                        {
                            whatToDo = 1;
                        }
                    }
                }
                else
                {
                    throw new SyneLin.OpenModel.CodingErrorException();
                }

                if (whatToDo == 1)
                {
                    // The single rebar is created by the model's rebar factory and copied from the
                    // general one. The general rebar is queued for removal.
                    IRebarSingle smRebarSingle = this.StructuralModel.RebarFactory.CreateRebarSingle();
                    smRebarSingle.CopyFrom(item);
                    smRebarSingle.Notify();

                    removeThem.Add(item);
                }
                else if (whatToDo == 2)
                {
                    // Stirrups are built as separate RebarStirrups objects and grouped by the
                    // ModelId of the open rebar found through refMap. If no open rebar is found,
                    // the general rebar is still removed but no stirrups are collected for it.
                    RebarStirrups smRStirrup = new RebarStirrups();
                    smRStirrup.CopyFrom(item);
                    smRStirrup.UpdateGeometry();

                    removeThem.Add(item);

                    SyneLin.OpenModel.Model.RebarBase baseShape = refMap.GetOpenObject(item) as SyneLin.OpenModel.Model.RebarBase;
                    if (baseShape != null)
                    {
                        int modelID = baseShape.ModelId;
                        isdModelDic.TryGetValue(modelID, out isdSMList);
                        if (isdSMList == null)
                        {
                            isdSMList = new List<IRebarStirrups>();
                            isdModelDic.Add(modelID, isdSMList);
                        }
                        isdSMList.Add(smRStirrup);
                    }
                }
            }

            // Removal happens after the scan of the container, so the container is not changed
            // while it is being enumerated.
            int index = 0;
            while (index < removeThem.Count)
            {
                container.Remove(removeThem[index]);
                ++index;
            }

            List<IRebarStirrups> created = new List<IRebarStirrups>();

            foreach (var isdModelRStirrupsGroup in isdModelDic)
            {
                var isdModelAndRebarStirrupsId = isdModelRStirrupsGroup.Key;

                // Within one ModelId, stirrups are grouped by the owner of their parent element,
                // which may be a member or a polyline. A group of several owners yields one merged
                // stirrup object per owner.
                var rebarStirrupsWithCurrentModelId = isdModelRStirrupsGroup.Value
                    .GroupBy(user => user.ParentElement?.Owner);

                foreach (var stirrupsOfOwner in rebarStirrupsWithCurrentModelId)
                {
                    int count = stirrupsOfOwner.Count();
                    if (count == 0)
                    {
                        continue;
                    }

                    bool first = true;
                    double parentLength = 0;
                    List<double> positions = new List<double>(count);
                    foreach (IRebarStirrups stirrup in stirrupsOfOwner)
                    {
                        if (first)
                        {
                            first = false;
                            // The length of the first stirrup's parent element serves as the
                            // length for the whole group.
                            parentLength = stirrup.ParentElement.Length;
                        }

                        IMember1D member = stirrup.ParentElement.Owner as IMember1D;
                        if (member != null)
                        {
                            CI.Geometry3D.IPoint3D point = stirrup.Shape?.PolyLine?.StartPoint;
                            if (point != null)
                            {
                                // A position is the distance along the member to the foot of the
                                // perpendicular from the stirrup shape's start point. Stirrups
                                // without a shape or start point, or whose foot lies outside every
                                // element, add no position.
                                if (GetPerpendigularToMember1D(member, point, out double position))
                                {
                                    positions.Add(position);
                                }
                            }
                        }
                        else
                        {
                            CI.Geometry3D.IPolyLine3D poly = stirrup.ParentElement.Owner as CI.Geometry3D.IPolyLine3D;
                            if (poly != null)
                            {
                                CI.Geometry3D.IPoint3D point = stirrup.Shape?.PolyLine?.StartPoint;
                                if (point != null && GetPerpendigularToPolyline3D(poly, point, out double position))
                                {
                                    positions.Add(position);
                                }
                            }
                            else
                            {
                                // An owner that is neither a member nor a polyline throws.
                                throw new SyneLin.OpenModel.CodingErrorException();
                            }
                        }
                    }

                    IRebarStirrups firstStirrup = stirrupsOfOwner.ElementAtOrDefault(0);
                    // The tolerance is half the first stirrup's diameter, capped at cutDist, and
                    // cutDist when the diameter is not positive. For example, a diameter of 0.008
                    // gives 0.004, while 0.012 gives 0.006, which is capped to 0.005.
                    double tolerance = 0.5 * firstStirrup.Diameter;
                    if (tolerance <= 0)
                    {
                        tolerance = cutDist;
                    }
                    else if (tolerance > cutDist)
                    {
                        tolerance = cutDist;
                    }

                    // stirrups with the same distance are merged into one pattern
                    List<IRebarStirrupPattern> patterns = new List<IRebarStirrupPattern>();
                    // Worked case with tolerance 0.004 and sorted positions 0.1, 0.3, 0.5, 0.9,
                    // 1.3. The first pattern starts at 0.1, takes spacing 0.2 at 0.3 and extends
                    // to 0.5. The gap 0.4 then starts a second pattern from 0.5 to 0.9 with
                    // spacing 0.4, which extends to 1.3.
                    if (positions.Count > 0)
                    {
                        positions.Sort((x, y) => x.CompareTo(y));
                        RebarStirrupPattern pattern = new RebarStirrupPattern();
                        pattern.Distance = 0;
                        pattern.Begin = positions[0];
                        pattern.End = positions[0];
                        pattern.IsRelative = false;
                        pattern.Direction = default(CI.Geometry3D.Vector3D);
                        pattern.IsFirst = true;
                        patterns.Add(pattern);

                        for (int i = 1; i < positions.Count; i++)
                        {
                            // Positions beyond the parent length end the scan; later positions are
                            // ignored.
                            if (positions[i] > parentLength)
                            {
                                break;
                            }

                            if (ValueProcessing.IsZero(pattern.Distance, 1e-9))
                            {
                                pattern.Distance = positions[i] - positions[i - 1];
                                pattern.End = positions[i];
                            }
                            else
                            {
                                double distance = positions[i] - positions[i - 1];
                                // A gap that is zero within the tolerance, such as two stirrups at
                                // the same spot, is skipped and leaves the pattern unchanged.
                                if (!ValueProcessing.IsZero(distance, tolerance))
                                {
                                    if (Math.Abs(distance - pattern.Distance) < tolerance)
                                    {
                                        pattern.End = positions[i];
                                    }
                                    else
                                    {
                                        pattern = new RebarStirrupPattern();
                                        pattern.Distance = distance;
                                        pattern.Begin = positions[i - 1];
                                        pattern.End = positions[i];
                                        pattern.IsRelative = false;
                                        pattern.Direction = default(CI.Geometry3D.Vector3D);
                                        pattern.IsFirst = false;
                                        patterns.Add(pattern);
                                    }
                                }
                            }
                        }
                    }

                    for (int i = 0; i < patterns.Count; i++)
                    {
                        // Patterns are built with absolute positions and only then converted with
                        // MakeRelative against the parent length.
                        patterns[i].MakeRelative(parentLength);
                    }

                    IRebarStirrups newStirrups = this.StructuralModel.RebarFactory.CreateRebarStirrups();
                    StructureFactory.CopyRebarStirrups(firstStirrup, newStirrups);
                    // The new stirrups take the ModelId as their id and name; ModelId 12 gives
                    // "Stirrups 12". Their content is copied from the first stirrup of the group,
                    // and their patterns are replaced by the merged ones.
                    newStirrups.Id = isdModelAndRebarStirrupsId;
                    newStirrups.Name = string.Format("Stirrups {0}", isdModelAndRebarStirrupsId);
                    newStirrups.Patterns.Clear();
                    newStirrups.Patterns.AddRange(patterns);

                    IRebarParentElementBase parent = newStirrups.ParentElement;
                    if (parent != null)
                    {
                        double relativePosition = 0;
                        if (newStirrups.Patterns != null)
                        {
                            if (newStirrups.Patterns.Count > 0)
                            {
                                relativePosition = newStirrups.Patterns[0].Begin;
                                // The first pattern's Begin is used as the path position. If that
                                // pattern is still absolute it is divided by the parent length,
                                // and a parent of zero length gives position 0.
                                if (!newStirrups.Patterns[0].IsRelative)
                                {
                                    if (ValueProcessing.IsZero(parentLength, 1e-9))
                                    {
                                        relativePosition = 0;
                                    }
                                    else
                                    {
                                        relativePosition /= parentLength;
                                    }
                                }

                                // The shape is copied, transformed by the parent's local system at
                                // that position, and copied back into the stirrups.
                                CI.Geometry3D.IMatrix44 lcs = parent.GetLCSysAtPath(relativePosition).Matrix;
                                RebarShape shape = new RebarShape(newStirrups.Shape);
                                Reinforcement3DOperations.TransformShape(shape, lcs);
                                newStirrups.Shape.CopyFrom(shape);
                            }
                        }
                    }

                    created.Add(newStirrups);
                }
            }
        }

        /// <summary>
        /// defines the side of the member 
        /// </summary>
        /// <param name="member"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool GetPerpendigularToMember1D(IMember1D member, CI.Geometry3D.IPoint3D point, out double absolutePosition)
        {
            // Walks the ordered elements and adds up their lengths, treating lambda as the
            // fraction along each segment. It returns true at the first segment whose foot of the
            // perpendicular lies more than 0.0001 inside both ends. For lengths 2 and 3 and lambda
            // 0.5 on the second, the position is 2 + 1.5 = 3.5. A foot exactly at an element joint
            // fails on both elements, so the result is false.
            absolutePosition = 0;
            if (member == null)
                return false;
            foreach (var el in member.GetAllOrderedElements1D())
            {
                double l1 = el.Segment.GetLength();
                double lambda = -1;

                if (el.Segment.ClosestPointTo(point, out lambda))
                {
                    double maxAcceptedDiff = lambda * l1;
                    if (ValueProcessing.IsGreater(maxAcceptedDiff, 0, 0.0001))
                    {
                        if (ValueProcessing.IsLess(maxAcceptedDiff, l1, 0.0001))
                        {
                            absolutePosition += maxAcceptedDiff;
                            return true;
                        }

                    }
                }
                absolutePosition += l1;
            }
            return false;
        }

        /// <summary>
        /// Same walk as GetPerpendigularToMember1D, over the polyline's segments. A foot at a
        /// segment end, or beyond the line, gives false with the full length in absolutePosition.
        /// </summary>
        public static bool GetPerpendigularToPolyline3D(CI.Geometry3D.IPolyLine3D poly, CI.Geometry3D.IPoint3D point, out double absolutePosition)
        {
            absolutePosition = 0;
            if (poly == null)
                return false;
            foreach (var el in poly.AllSegments)
            {
                double l1 = el.GetLength();
                double lambda = -1;

                if (el.ClosestPointTo(point, out lambda))
                {
                    double maxAcceptedDiff = lambda * l1;
                    if (ValueProcessing.IsGreater(maxAcceptedDiff, 0, 0.0001))
                    {
                        if (ValueProcessing.IsLess(maxAcceptedDiff, l1, 0.0001))
                        {
                            absolutePosition += maxAcceptedDiff;
                            return true;
                        }
                    }
                }
                absolutePosition += l1;
            }
            return false;
        }

        #endregion
    }
}

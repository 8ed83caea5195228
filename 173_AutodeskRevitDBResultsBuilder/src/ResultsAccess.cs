/*
 * Keeps track of the results packages of one Revit document and merges two sources of them:
 * packages stored in the document through Extensible Storage, and package descriptors that
 * registered results providers report. Local packages load lazily from storage on first use, gated
 * by the private state field. Descriptors are cached per document in the static
 * documentsInformation table, keyed by the document's unique id, so all instances for that
 * document share them. Providers are asked once per document in AskProviders before descriptors
 * are read, and OnCloseDocument tears the cache down. The package events are static, so
 * subscribers hear from every instance and tell documents apart by the document carried in the
 * event arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;
using Autodesk.Revit.DB.ResultsBuilder.Storage;

using System.Diagnostics;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Represents the single point of access for adding and deleting results packages in Revit.
    /// </summary>
    public class ResultsAccess
    {
        /// <summary>
        /// Describes results package.
        /// </summary>
        internal List<ResultsPackage> packages = new List<ResultsPackage>();

        /// <summary>
        /// Document whose storage elements are read and written. Also passed in every event raised
        /// by this instance.
        /// </summary>
        internal Document doc;


        #region Utilities for Unique Document identification

        /// <summary>
        /// Returns a string that uniquely identifies a Document that remains valid across application and Revit Journal playback sessions.
        /// </summary>
        /// <param name="document">Document to determine unique id.</param>
        /// <returns>Unique document id.</returns>
        public static string GetDocumentUniqueId(Document document)
        {
            // Delegates to RevitDocumentsManager. The returned string is the key used for the
            // shared per-document descriptor table.
            return RevitDocumentsManager.GetDocumentGuidAsString(document);
        }

        /// <summary>
        /// Returns a string that uniquely identifies a Document that remains valid across application and Revit Journal playback sessions.
        /// </summary>
        /// <param name="closingId">Document ID</param>
        /// <returns>Unique document id.</returns>
        public static string GetDocumentUniqueId(int closingId)
        {
            // Same lookup as the Document overload, keyed by an integer id instead of a Document
            // object.
            return RevitDocumentsManager.GetDocumentGuidAsString(closingId);
        }
        
        /// <summary>
        /// Returns the Document determined by a Document's unique string id.
        /// </summary>
        /// <param name="uniqueId">Unique document id to determine document.</param>
        /// <returns>Opened document or null.</returns>
        public static Document GetDocument(string uniqueId)
        {
            // Reverse of GetDocumentUniqueId. Returns null when no open document has that id.
            return RevitDocumentsManager.GetDocument(uniqueId);
        }
        
        /// <summary>
        /// Exposes the static table that is shared by every ResultsAccess instance in the process.
        /// </summary>
        internal static ResultsPackageDocumentsInformation ResultsPackageDocumentsInformation
        {
            get { return documentsInformation; }
        }
        #endregion

        /// <summary>
        /// Tears down everything cached for a document. Nothing happens, not even unregistering,
        /// when the table has no entry for the id.
        /// </summary>
        internal static void OnCloseDocument(string documentUniqueId)
        {
            // Keeps only the last provider exception, so every provider is still notified and
            // cleanup still runs before that one exception is rethrown.
            Exception raised = null;
            // Groups the document's descriptors by the provider that reported them, so each
            // provider is handed only its own.
            Dictionary<IResultsProvider, List<ResultsPackageDescriptor>> sortedDescriptors = new Dictionary<IResultsProvider, List<ResultsPackageDescriptor>>();
            ResultsPackageDocumentInformation documentInformation = ResultsPackageDocumentsInformation.GetDocumentInformation(documentUniqueId);
            if (documentInformation != null)
            {
                foreach (var descriptor in documentInformation.Descriptors)
                {
                    // Descriptors without a provider are skipped, so no provider is told about
                    // them.
                    if (descriptor.Provider == null) continue;
                    if (!sortedDescriptors.ContainsKey(descriptor.Provider))
                        sortedDescriptors.Add(descriptor.Provider, new List<ResultsPackageDescriptor>());
                    sortedDescriptors[descriptor.Provider].Add(descriptor);
                }

                // Every registered provider is notified, not just the ones that own descriptors.
                // For example, with providers A and B where only A owns descriptors, A gets its
                // list and B gets a call carrying only the document id.
                foreach (var provider in ResultsProvidersManager.Providers)
                {
                    try
                    {
                        if (sortedDescriptors.ContainsKey(provider))
                            provider.Action(ProviderAction.RemoveDocumentDescriptors,
                                            new ProviderActionArguments()
                                             {
                                                 DocumentUniqueId = documentUniqueId,
                                                 Descriptors = sortedDescriptors[provider]
                                             });
                        else
                            provider.Action(ProviderAction.RemoveDocumentDescriptors,
                                            new ProviderActionArguments()
                                            {
                                                DocumentUniqueId =  documentUniqueId
                                            });
                                                                                   
                    }
                    catch (Exception ex)
                    {
                        raised = ex;
                    }
                }
                // Runs after the provider loop whether or not a provider threw, so the remote
                // descriptors, the cached document entry and the document registration are always
                // removed before the rethrow.
                RemoteResultsAccess.RemoveDescriptors(documentUniqueId);
                ResultsPackageDocumentsInformation.RemoveDocumentInformation(documentUniqueId);
                RevitDocumentsManager.UnRegisterDocument(documentUniqueId);
                if (raised != null)
                    throw raised;
            }
        }

        /// <summary>
        /// Returns the document's descriptors from accessible providers only. When local packages
        /// are given, descriptors already matched to one of those packages are left out.
        /// </summary>
        internal static ReadOnlyCollection<ResultsPackageDescriptor> GetDescriptors(Document document, ICollection<ResultsPackage> filterLocalPackages = null)
        {
                        
            // Runs first so that providers not yet asked for this document add their descriptors
            // before the copy is taken.
            AskProviders(document);
            List<ResultsPackageDescriptor> result = new List<ResultsPackageDescriptor>();
            ResultsPackageDocumentInformation documentInformation = ResultsPackageDocumentsInformation.GetDocumentInformation(document);
            if (documentInformation != null)
            {
                // Status is re-queried only when SetDescriptorsUnknownStatus has flagged the
                // document.
                if (documentInformation.IsUnknownStatus)
                    VerifyDescriptorStatus(document);
                // Copies the list so that removing inaccessible entries does not change the shared
                // cache.
                result = new List<ResultsPackageDescriptor>(documentInformation.Descriptors);
                result.RemoveAll(d => d.Provider.Status != ProviderStatus.Accessible);
            }
            // After FilterDescriptors, each matched local package has ProviderDescriptorReference
            // set and the descriptor is recorded in FilteredDescriptors.
            if (filterLocalPackages != null)
                result = FilterDescriptors(document, result, filterLocalPackages);
            return new ReadOnlyCollection<ResultsPackageDescriptor>(result);
        }

        /// <summary>
        /// Returns a copy of the descriptors minus those whose PackageGuid equals a local package's
        /// GUID, and returns null when descriptors is null. The lambda has side effects: each match
        /// links the package to its descriptor and records the descriptor once per PackageGuid in
        /// the document's FilteredDescriptors.
        /// </summary>
        internal static List<ResultsPackageDescriptor> FilterDescriptors(Document document, ICollection<ResultsPackageDescriptor> descriptors, ICollection<ResultsPackage> filterLocalPackages = null)
        {
            if (descriptors == null) return null;
            ResultsPackageDocumentInformation docInfo = ResultsPackageDocumentsInformation.GetDocumentInformation(document);
            List<ResultsPackageDescriptor> result = new List<ResultsPackageDescriptor>(descriptors);
            if (filterLocalPackages != null)
                result.RemoveAll(desc => filterLocalPackages.FirstOrDefault(package =>
                                                                            {
                                                                                if (package.GUID == desc.PackageGuid)
                                                                                {
                                                                                    package.ProviderDescriptorReference = desc;
                                                                                    if (docInfo != null)
                                                                                    {
                                                                                        // The lookup by PackageGuid keeps
                                                                                        // FilteredDescriptors free of duplicates when
                                                                                        // filtering runs again on later reads.
                                                                                        if (docInfo.FilteredDescriptors.Find(fdesc => fdesc.PackageGuid == desc.PackageGuid) == null)
                                                                                            docInfo.FilteredDescriptors.Add(desc);
                                                                                    }
                                                                                    // FirstOrDefault stops at the first package with a
                                                                                    // matching GUID, so only that package gets the
                                                                                    // reference.
                                                                                    return true;

                                                                                }
                                                                                return false;
                                                                            }) != null);
            return result;                                  
        }

        /// <summary>
        /// Relinks every local package to the first descriptor with the same GUID. A package with
        /// no match gets null, which clears any earlier link.
        /// </summary>
        internal static void AssignDescriptors(ICollection<ResultsPackage> localPackages, ICollection<ResultsPackageDescriptor> descriptors)
        {
            if (descriptors == null || localPackages == null) return;
            foreach (var package in localPackages)
                package.ProviderDescriptorReference = descriptors.FirstOrDefault(desc => package.GUID == desc.PackageGuid);            
        }
        /// <summary>
        /// Shared lock that serializes VerifyDescriptorStatus and SetDescriptorsUnknownStatus, so
        /// status is not reset while it is being verified.
        /// </summary>
        static object VerifyDescriptorStatusLocker = new object();
        /// <summary>
        /// Refreshes unknown descriptor statuses with at most one synchronous Update call per
        /// provider.
        /// </summary>
        internal static void VerifyDescriptorStatus(Document document)
        {
            lock (VerifyDescriptorStatusLocker)
            {
                ResultsPackageDocumentInformation docInfo = ResultsPackageDocumentsInformation.GetDocumentInformation(document);
                if (docInfo != null)
                {
                    // Checked again inside the lock, so the update runs only in the first of any
                    // concurrent callers.
                    if (docInfo.IsUnknownStatus)
                    {
                        // The flag is cleared before the provider calls. A failing Update leaves
                        // it cleared, and verification is not retried on the next read.
                        docInfo.IsUnknownStatus = false;
                        var groupedDescriptors = docInfo.Descriptors.GroupBy(rpd => rpd.Provider);
                        foreach (var descriptors in groupedDescriptors)
                        {
                            foreach (var descriptor in descriptors)
                            {
                                // When any descriptor of a provider is Unknown, that provider's
                                // whole group is sent. For example, if provider A reports three
                                // descriptors and only the second is Unknown, A gets one Update
                                // call with all three, and the break stops further checks in that
                                // group.
                                if (descriptor.ResultsStatus == ResultsStatus.Unknown)
                                {
                                    var groupedDescriptorsList = new List<ResultsPackageDescriptor>(descriptors);
                                    descriptors.Key.Update(UpdateType.ResultsStatus, document, groupedDescriptorsList, ControlType.Sync);
                                    RemoteResultsAccess.DescriptorsChanged(document, groupedDescriptorsList);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks every cached descriptor of the document as Unknown and sets the flag, so the next
        /// GetDescriptors call runs VerifyDescriptorStatus.
        /// </summary>
        internal static void SetDescriptorsUnknownStatus(Document document)
        {
            lock (VerifyDescriptorStatusLocker)
            {
                ResultsPackageDocumentInformation docInfo = ResultsPackageDocumentsInformation.GetDocumentInformation(document);
                if (docInfo != null)
                {
                    docInfo.IsUnknownStatus = true;
                    foreach (var descriptor in docInfo.Descriptors)
                        descriptor.ResultsStatus = ResultsStatus.Unknown;
                }
            }
        }

        /// <summary>
        /// Makes sure every accessible provider has been queried for this document once. The first
        /// call also creates the document's cache entry.
        /// </summary>
        internal static void AskProviders(Document document)
        {
            ResultsPackageDocumentInformation documentInformation = ResultsPackageDocumentsInformation.GetDocumentInformation(document);
            if (documentInformation == null)
            {
                documentInformation = new ResultsPackageDocumentInformation();
                ResultsPackageDocumentsInformation.Add(GetDocumentUniqueId(document), documentInformation);
            }
            Exception raised = null;
            // BeginSequence and EndSequence bracket the whole pass. Both are raised even when no
            // provider needs asking.
            ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.BeginSequence, ControlType.Sync, new List<IResultsProvider>(ResultsProvidersManager.Providers)));
            foreach (var provider in ResultsProvidersManager.Providers)
            {
                // AskedProviders stores provider GUIDs, so each provider is queried at most once
                // per document for as long as the entry lives.
                if (documentInformation.AskedProviders.Contains(provider.GUID)) continue;
                // Inaccessible providers are skipped without being recorded, so a later call asks
                // them once they become accessible.
                if (provider.Status == ProviderStatus.Inaccessible)
                {
                    continue;
                }
                // Recorded before the Get call, so a provider that throws is not asked again on
                // later calls.
                documentInformation.AskedProviders.Add(provider.GUID);
                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.BeginGetDocumentDescriptors, ControlType.Sync, new List<IResultsProvider>() { provider }));
                try
                {
                    // The synchronous result is merged into the remote descriptor store. The
                    // finally block always raises the matching End event.
                    RemoteResultsAccess.AddDescriptors(document, provider.Get(RemoteResults.GetType.All, document, ControlType.Sync), null);
                   
                }
                catch (Exception ex)
                {
                    raised = ex;
                }
                finally
                {
                    ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.EndGetDocumentDescriptors, ControlType.Sync, new List<IResultsProvider>() { provider }));
                }
                
                // Async get is done only after the first sync
                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.BeginGetDocumentDescriptors, ControlType.Async, new List<IResultsProvider>() { provider }));
                try
                {
                    // The asynchronous Get's return value is not used here.
                    provider.Get(RemoteResults.GetType.All, document, ControlType.Async);
                }
                catch (Exception ex)
                {
                    raised = ex;
                }
            }
            
            ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.EndSequence, ControlType.Sync, new List<IResultsProvider>(ResultsProvidersManager.Providers)));
            
            // Raised after EndSequence, so listeners always see a closed sequence. Only the last
            // exception survives.
            if (raised != null) throw raised;
        }

        /// <summary>
        /// Copies the cached descriptors. With filtered set, the descriptors matched to local
        /// packages are appended after them. Returns an empty list when the document has no entry.
        /// </summary>
        internal static List<ResultsPackageDescriptor> GetDescriptorsList(Document document, bool askProviders = true, bool filtered = false)
        {
            if (askProviders) AskProviders(document);                    
            ResultsPackageDocumentInformation documentInformation = ResultsPackageDocumentsInformation.GetDocumentInformation(document);            
            if (documentInformation != null)
            {
                List<ResultsPackageDescriptor> result = new List<ResultsPackageDescriptor>(documentInformation.Descriptors);
                if (filtered)
                    result.AddRange(documentInformation.FilteredDescriptors);
                return result;
            }
            return new List<ResultsPackageDescriptor>();
        }
        
        /// <summary>
        /// Schema GUID string. BuildProjectInformationSchema turns it into a Guid before the
        /// lookup.
        /// </summary>
        private readonly string ESProjectInformationSchemaGUID = "4FAE6FE4-671F-4819-AC11-330B36D080F2";
        /// <summary>
        /// Array field on the project-information schema that holds package GUID strings.
        /// </summary>
        private readonly string ESParamListOfGUIDs = "ListOfGUIDs";

       
        /// <summary>
        /// GUID of the schema that marks DataStorage elements owning a package. ReadFromES filters
        /// elements by it.
        /// </summary>
        internal static string ESDataStorageSchemaGUID = "240438FA-55B3-42BC-AD03-128AAC6FCE5C";
        /// <summary>
        /// String field holding the GUID of the schema that a DataStorage element refers to.
        /// </summary>
        private readonly string ESParamMainGUID = "MainGUID";
        

        /// <summary>
        /// Lazy-load gate. The public members call ReadFromES only while it is NotLoaded.
        /// </summary>
        private State state;
        private const string ESApplicationGUID = "7EA55299-97FD-4AC4-9631-BEE440AAB8AC";
       
        /// <summary>
        /// Last saved version for ES schemas
        /// </summary>
        internal const Int32 ExtensibleStorageVersion = 17;
                
        /// <summary>
        /// Versioning string prefix
        /// </summary>
        private const string VersionPrefix = "v. ";

        /// <summary>
        /// Vendor ID
        /// </summary>
        private const string VendorId = "JALRANIX";

        /// <summary>
        /// Only NotLoaded is checked before a load. ReadFromES sets Loaded and the delete methods
        /// set Modified.
        /// </summary>
        private enum State
        {
            Unknown = 0,
            NotLoaded = 1,
            Loaded = 2,
            Modified = 3,
        }

        /// <summary>
        /// Supported version for ES save
        /// </summary>
        internal enum StorageVersionType
        {
            NoVersion, // no "Version: " on documentation
            LatestVersion,
            Version15,
            // Layouts of the per-load-case map, for other and static packages: the latest one,
            // which holds the line and reaction lengths that the line graphs are read with.
            StructuralResultsSchema = LatestVersion,
            StaticResultsSchema = LatestVersion,
            // Stored version 5, the first that keeps a package's results status.
            Version5 = 5,
            // The layouts that the per-load-case map is written in, for other and static packages.
            PreVersion2 = LatestVersion,
            PreVersion3 = LatestVersion,
        }
      

       
        /// <summary>
        /// Registers a package found in storage under its GUID and the id of the element that holds
        /// it.
        /// </summary>
        internal ResultsPackage AddAnalysis(Guid guid, ElementId dataStorageId)
        {
            ResultsPackage analysis = new ResultsPackage(this, guid, dataStorageId);
            packages.Add(analysis);
            

            return analysis;
        }

        /// <summary>
        /// Rebuilds the in-memory package list from the document. It empties the list first,
        /// including packages added since construction.
        /// </summary>
        internal void ReadFromES()
        {
            packages.RemoveAll(package => !package.IsProviderPackage);
            packages.Clear();

            Schema dataStorageSchema = BuildDataStorageSchema();

            ExtensibleStorageFilter dataStorageFilter = new ExtensibleStorageFilter(dataStorageSchema.GUID);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // Each DataStorage element carrying the data-storage schema becomes one package. A
            // malformed MainGUID string makes the Guid constructor throw FormatException.
            foreach (var element in collector.WherePasses(dataStorageFilter))
            {
                Entity entity = element.GetEntity(dataStorageSchema);
                if (entity.IsValid())
                {
                    string guidStr = entity.Get<string>(ESParamMainGUID);
                    Guid guid = new Guid(guidStr);
                    AddAnalysis(guid, element.Id);
                    state = State.Loaded;
                }
            }

            // Fallback when no DataStorage package was found. The GUID list stored on the
            // ProjectInfo element is read instead.
            if (state != State.Loaded)
            {
                
                // Set before reading, so the fallback runs at most once even when the project
                // information has no entity.
                state = State.Loaded;
                ProjectInfo projectInformation = doc.ProjectInformation;
                if (projectInformation != null)
                {
                    Schema schema = BuildProjectInformationSchema();
                    Entity entity = projectInformation.GetEntity(schema);
                    if (entity.IsValid())
                    {
                        IList<string> guids = entity.Get<IList<string>>(ESParamListOfGUIDs);
                        foreach (var g in guids)
                        {
                            // Every package from this list is tied to the ProjectInfo element id
                            // instead of its own storage element.
                            AddAnalysis(new Guid(g), projectInformation.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a DataStorage element that points to the given schema by storing its GUID in
        /// MainGUID. Revit requires an open transaction for DataStorage.Create.
        /// </summary>
        internal DataStorage CreateDataStorage(Schema schema)
        {
            DataStorage dataStorage = DataStorage.Create(doc);
            Schema dataStorageSchema = BuildDataStorageSchema();
            Entity e = new Entity(dataStorageSchema);
            e.Set<string>(ESParamMainGUID, schema.GUID.ToString());
            dataStorage.SetEntity(e);
            return dataStorage;
        }

        private Schema BuildProjectInformationSchema()
        {
            Guid schemaGuid = new Guid(ESProjectInformationSchemaGUID);
            // Schema.Lookup returns null when the schema is not yet registered in this session.
            // Finish registers it, so the schema is built only once.
            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                SchemaBuilder schemaBuilder = new SchemaBuilder(schemaGuid);
                // NoVersion leaves the documentation empty, so ParseExtensibleStorageVersion reads
                // these schemas as version 1.
                CommonSchemaBuilderInitialization(schemaBuilder, StorageVersionType.NoVersion);

                schemaBuilder.SetSchemaName("ResultsAccess");
                schemaBuilder.AddArrayField(ESParamListOfGUIDs, typeof(string));

                schema = schemaBuilder.Finish();
            }

            return schema;
        }

        /// <summary>
        /// Same lookup-or-build pattern as BuildProjectInformationSchema, with one string field
        /// instead of an array.
        /// </summary>
        private Schema BuildDataStorageSchema()
        {
            Guid schemaGuid = new Guid(ESDataStorageSchemaGUID);
            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                SchemaBuilder schemaBuilder = new SchemaBuilder(schemaGuid);
                CommonSchemaBuilderInitialization(schemaBuilder, StorageVersionType.NoVersion);

                schemaBuilder.SetSchemaName("ResultsAccessDataStorage");
                schemaBuilder.AddSimpleField(ESParamMainGUID, typeof(string));

                schema = schemaBuilder.Finish();
            }

            return schema;
        }

        /// <summary>
        /// Common Schema Builder initialization
        /// </summary>
        /// <param name="builder">builder</param>
        internal static void CommonSchemaBuilderInitialization(SchemaBuilder builder, StorageVersionType storageVersionType)
        {
            builder.SetVendorId(VendorId);
            // Only Version15 writes "v. 15". Every other value except NoVersion, including the
            // members aliased to LatestVersion, writes "v. 17" from ExtensibleStorageVersion.
            if (StorageVersionType.NoVersion != storageVersionType)
            {
                if (storageVersionType == StorageVersionType.Version15)
                    builder.SetDocumentation(VersionPrefix + 15.ToString(System.Globalization.CultureInfo.InvariantCulture));
                else
                    builder.SetDocumentation(VersionPrefix + ResultsAccess.ExtensibleStorageVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            builder.SetApplicationGUID(new Guid(ESApplicationGUID));
        }


        /// <summary>
        /// Reads the version back from a schema's documentation. Anything missing, unparsable or
        /// outside 1 to ExtensibleStorageVersion yields 1.
        /// </summary>
        internal static int ParseExtensibleStorageVersion(Schema schema)
        {
            Int32 version = 1; // Default version 1

            string documentation = schema.Documentation;
            // Contains matches the prefix anywhere. If it is not at the start, the trim leaves
            // text that does not parse, and the default of 1 is kept.
            if (documentation.Contains(VersionPrefix))
            {
                // TrimStart strips any leading 'v', '.' or space characters, not the exact prefix.
                // For example, "v. 15" becomes "15" and parses to 15, while "v. 20" parses but
                // fails the range check and gives 1.
                documentation = documentation.TrimStart(VersionPrefix.ToArray<Char>());
                int dversion = 0;
                if (Int32.TryParse(documentation, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out dversion))
                {
                    if (dversion > 0 && dversion <= ResultsAccess.ExtensibleStorageVersion)
                    {
                        version = dversion;
                    }
                }
            }

            return version;
        }

        /// <summary>
        /// Raises the static event. Copying the delegate to a local first means a handler that
        /// unsubscribes between the check and the call cannot cause a null invocation.
        /// </summary>
        internal void FirePackagesStatusChanged(IList<Guid> guids)
        {
            var handler = PackagesStatusChanged;
            if (handler != null)
            {
                handler(this, new PackagesStatusChangedEventArgs(guids, doc));
            }
        }

        /// <summary>
        /// Nothing is read in the constructor. Storage loads on first use through the NotLoaded
        /// checks.
        /// </summary>
        internal ResultsAccess(Document doc)
        {
            state = State.NotLoaded;
            this.doc = doc;
            // Called on every construction, including each call to CreateResultsAccess.
            ResultsProviderService.ExecuteStartUpdater();
        }

        /// <summary>
        /// Same copy-then-invoke pattern as FirePackagesStatusChanged.
        /// </summary>
        internal void RaisePackagesAdded(List<Guid> guids)
        {
            var handler = PackagesAdded;
            if (handler != null)
            {
                handler(this, new PackagesAddedEventArgs(guids, doc));
            }
        }

        /// <summary>
        /// Same copy-then-invoke pattern as FirePackagesStatusChanged.
        /// </summary>
        internal void RaisePackagesModified(List<Guid> guids)
        {
            var handler = PackagesModified;
            if (handler != null)
            {
                handler(this, new PackagesModifiedEventArgs(guids, doc));
            }
        }

        /// <summary>
        /// Adds a new reference analysis to the model and returns it for writing results.
        /// </summary>
        /// <param name="unitSystem">UnitSystem Enum.</param>
        /// <returns>Results Package.</returns>
        /// <param name="value">package Guid</param>
        /// <param name="name">package name</param>
        [Obsolete("Use CreateResultsPackage with extended parameter list")]
        public ResultsPackageBuilder CreateResultsPackage(Guid value, string name, UnitsSystem unitSystem)
        {
            // Defaults the data types to ResultsPackageTypes.All.
            return CreateResultsPackage(value, name, unitSystem, ResultsPackageTypes.All);
        }
        

        /// <summary>
        /// Adds a new reference analysis to the model and returns it for writing results.
        /// </summary>
        /// <param name="unitSystem">UnitSystem Enum.</param>
        /// <returns>Results Package.</returns>
        /// <param name="value">package GUID</param>
        /// <param name="name">package name</param>
        /// <param name="types">package data types</param>
        /// <param name="password">package password(for package owner verify - only for updating\deleting package)</param>
        public ResultsPackageBuilder CreateResultsPackage(Guid value, string name, UnitsSystem unitSystem, ResultsPackageTypes types, string password)
        {
            // Loads storage first, so the duplicate check also sees stored packages.
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            // Only GUIDs must be unique. Names are not checked, so GetResultsPackage(string)
            // returns the last package with a given name.
            int index = packages.FindLastIndex(a => a.GUID == value);
            if (index >= 0)
            {
                throw new ArgumentException("Package guid already exists.");
            }
            
            // Only added to the in-memory list here. The builder in create mode receives the
            // package for writing.
            ResultsPackage analyses = new ResultsPackage(this, name, value, unitSystem, types, password);
            packages.Add(analyses);
            return new ResultsPackageBuilder(analyses, CreationMode.modeCreate);
        }

        /// <summary>
        /// Adds a new reference analysis to the model and returns it for writing results.
        /// </summary>
        /// <param name="types">Package data types <see cref="ResultsPackageTypes"/></param>
        /// <param name="unitSystem">UnitSystem Enum.</param>
        /// <returns>Results Package.</returns>
        /// <param name="value">package GUID</param>
        /// <param name="name">package name</param>
        public ResultsPackageBuilder CreateResultsPackage(Guid value, string name, UnitsSystem unitSystem, ResultsPackageTypes types)
        {
            // An empty password lets UpdateResultsPackage accept any password for this package.
            return CreateResultsPackage(value, name, unitSystem, types, "");
        }

        /// <summary>
        /// Updates an existing analysis and returns a ResultsPackage to write to it.
        /// </summary>
        /// <param name="value">package GUID</param>
        /// <returns>Results package.</returns>
        [Obsolete("Use UpdateResultsPackage(Guid value, string password) instead.")]
        public ResultsPackageBuilder UpdateResultsPackage(Guid value)
        {
            // Passes an empty password, which succeeds only when the package has no password.
            return UpdateResultsPackage(value, "");
        }

        /// <summary>
        /// Updates an existing analysis and returns a ResultsPackage to write to it.
        /// </summary>
        /// <param name="value">package GUID</param>
        /// <returns>Results package.</returns>
        /// <param name="password">password from package</param>
        public ResultsPackageBuilder UpdateResultsPackage(Guid value, string password)
        {
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            ResultsPackage analyses = packages.Where(a => a.GUID == value).FirstOrDefault();
            if (analyses == null)
            {
                throw new ArgumentException("Package of specified guid doesn't exist.");
            }
            // The check applies only when the package has a non-empty password. Otherwise any
            // password, including null, is accepted.
            if (!string.IsNullOrEmpty(analyses.Password))
            {
                if (analyses.Password != password)
                {
                    throw new ArgumentException("Invalid password.");
                }
            }
            return new ResultsPackageBuilder(analyses, CreationMode.modeUpdate);
        }
        
        /// <summary>
        /// Returns a list of all results packages.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReadOnlyCollection<ResultsPackage> ResultsPackages
        {
            // Loads storage if needed, then relinks each package to its descriptor. Asking
            // providers here can throw a provider's exception.
            get
            {
                if (state == State.NotLoaded)
                    ReadFromES();
                // filtered is true so that packages already matched to descriptors during
                // filtering find them again in FilteredDescriptors.
                AssignDescriptors(packages, GetDescriptorsList(doc, true, true));
                return new ReadOnlyCollection<ResultsPackage>(packages);
            }
        }

       
        /// <summary>
        /// Returns a list of all results package descriptors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReadOnlyCollection<ResultsPackageDescriptor> ResultsDescriptors
        {
            get
            {
                
                    // Uses the static locker, so reads are serialized across all instances and
                    // documents.
                    lock (locker)
                    {
                        if (state == State.NotLoaded)
                        {
                            ReadFromES();
                        }
                        // Passing the local packages hides descriptors that already back a local
                        // package and links those packages to them.
                        return new ReadOnlyCollection<ResultsPackageDescriptor>(GetDescriptors(doc, packages));
                    }
                
            }
        }
       
        /// <summary>
        /// Returns an instance of a results package by its name.
        /// </summary>
        /// <param name="name">Name of package.</param>
        /// <returns>Results package.</returns>
        public ResultsPackage GetResultsPackage(string name)
        {
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            // Returns null when no package has that name. With duplicate names the most recently
            // added one wins.
            return packages.FindLast(a => a.Name == name);
        }



        /// <summary>
        /// Returns an instance of a results package by its GUID.
        /// </summary>
        /// <param name="value">Results GUID.</param>
        /// <returns>Results package.</returns>
        public ResultsPackage GetResultsPackage(Guid value)
        {
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            // Returns null when no package has that GUID.
            return packages.FindLast(a => a.GUID == value);
        }

        /// <summary>
        /// Creates an instance of results access for a Document.
        /// </summary>
        /// <param name="doc">Document to operate with.</param>
        /// <returns>Results access.</returns>
        public static ResultsAccess CreateResultsAccess(Document doc)
        {
            // Builds a fresh instance each time. Packages are not shared between instances, but
            // the descriptor cache and the events are.
            return new ResultsAccess(doc);
        }

        /// <summary>
        /// Deletes an existing results package by name.
        /// </summary>
        [Obsolete("Use DeleteResultsPackage(Guid value) instead.")]
        public void DeleteResultsPackage(string name)
        {
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            // Set before the lookup, so the state is Modified even when no local package matches.
            state = State.Modified;
            int index = packages.FindLastIndex (a => a.Name == name);
            if (index >= 0)
            {
                List<Guid> list = new List<Guid>();
                list.Add(packages[index].GUID);
                // A provider-backed package gets its descriptor reset to New and reattached, and
                // listeners are told the descriptor changed.
                if (packages[index].ProviderDescriptorReference != null)
                {
                    packages[index].ProviderDescriptorReference.State = ResultsPackageState.New;
                    packages[index].SetDescriptor(packages[index].ProviderDescriptorReference);                    
                    RemoteResultsAccess.DescriptorsChanged(this.Document, new List<ResultsPackageDescriptor>() { packages[index].ProviderDescriptorReference});
                }
                // Only packages not owned by a provider have storage to remove.
                if (!packages[index].IsProviderPackage) packages[index].RemoveFromES();
                packages.RemoveAt(index);
                var handler = PackagesDeleted;
                if (handler != null)
                {
                    handler(this, new PackagesDeletedEventArgs(list, doc));
                }
            }
            else
            {
                // With no local match, the name is tried against the remote descriptors. The
                // method throws when that also finds nothing.
                if (!RemoteResultsAccess.RemoveDescriptor(name))
                    throw new ArgumentException("Results packege of specified name doesn't exist.");
            }
        }

        
        /// <summary>
        /// Deletes an existing results package.
        /// </summary>
        public void DeleteResultsPackage(Guid value)
        {
            if (state == State.NotLoaded)
            {
                ReadFromES();
            }
            // Same flow as the name overload, matched by GUID. Here storage is removed before the
            // descriptor is reset.
            state = State.Modified;
            int index = packages.FindLastIndex(a => a.GUID == value);
            if (index >= 0)
            {
                List<Guid> list = new List<Guid>();
                list.Add(packages[index].GUID);
                if (!packages[index].IsProviderPackage) packages[index].RemoveFromES();
                if (packages[index].ProviderDescriptorReference != null)
                {
                    packages[index].ProviderDescriptorReference.State = ResultsPackageState.New;
                    packages[index].SetDescriptor(packages[index].ProviderDescriptorReference);                    
                    RemoteResultsAccess.DescriptorsChanged(this.Document, new List<ResultsPackageDescriptor>() {packages[index].ProviderDescriptorReference});
                }
                packages.RemoveAt(index);
                var handler = PackagesDeleted;
                if (handler != null)
                {
                    handler(this, new PackagesDeletedEventArgs(list, doc));
                }
            }
            else
            {
                // The lookup falls back to the remote descriptor with that GUID.
                if (!RemoteResultsAccess.RemoveDescriptor(value))
                    throw new ArgumentException("Results packege of specified name doesn't exist.");
            }
        }

        /// <summary>
        /// Fires when results packages are deleted.
        /// </summary>
        public static event EventHandler<PackagesDeletedEventArgs> PackagesDeleted;

        /// <summary>
        /// Fires when results packages are added.
        /// </summary>
        public static event EventHandler<PackagesAddedEventArgs> PackagesAdded;

        /// <summary>
        /// Fires when results packages are modified.
        /// </summary>
        public static event EventHandler<PackagesModifiedEventArgs> PackagesModified;

        /// <summary>
        /// Fires when results packages status is changed.
        /// </summary>
        public static event EventHandler<PackagesStatusChangedEventArgs> PackagesStatusChanged;


        /// <summary>
        /// Process-wide descriptor cache keyed by document unique id. AskProviders adds entries and
        /// OnCloseDocument removes them.
        /// </summary>
        internal static ResultsPackageDocumentsInformation documentsInformation = new ResultsPackageDocumentsInformation();

        /// <summary>
        /// Returns the document of these results.
        /// </summary>
        public Document Document
        {
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// Static lock guarding the ResultsDescriptors getter across all instances.
        /// </summary>
        internal static object locker = new object();

        /// <summary>
        /// Returns null when no package can be made, which happens when descriptor is null.
        /// </summary>
        internal ResultsPackageBuilder CreateResultsPackageBuilder(ResultsPackageDescriptor descriptor, CreationMode creationMode)
        {
            var rp = CreateResultsPackage(descriptor);
            if (rp != null)
                return new ResultsPackageBuilder(descriptor.ResultsPackage, creationMode);
            return null;
        }      

        /// <summary>
        /// Turns a provider descriptor into a package. It reuses the cached one while its document
        /// is still valid. Static packages are loaded synchronously unless already loaded.
        /// </summary>
        public ResultsPackage CreateResultsPackage(ResultsPackageDescriptor descriptor)
        {
            if (descriptor == null) return null;
            if (descriptor.ResultsPackage != null)
            {
                if (descriptor.ResultsPackage.resultsAccess.Document.IsValidObject) return descriptor.ResultsPackage;
                // The cached package's document is no longer valid, so the reference is dropped
                // and a new package is built for this instance.
                descriptor.ResultsPackage = null;
            }

            // Built with an empty password, so UpdateResultsPackage accepts any password for it.
            ResultsPackage rp = new ResultsPackage(this, descriptor.PackageName, descriptor.PackageGuid, descriptor.UnitsSystem, descriptor.ResultsPackageTypes, "");
            rp.AttachProvider(descriptor);
            // Other descriptor types, and static ones already loaded, are returned without a Load
            // call.
            if (descriptor.Type == ResultsPackageProviderType.Static && descriptor.State != ResultsPackageState.Loaded)
            {
                Exception raised = null;
                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.BeginLoadPackage, ControlType.Sync, new List<IResultsProvider>() { descriptor.Provider }));
                // Loading marks the load in progress. The state is set to Loaded whether or not
                // the load succeeds.
                descriptor.State = ResultsPackageState.Loading;
                try
                {
                    rp.ProviderDescriptor.Provider.Load(new List<ResultsPackage>() { rp }, this.Document, ControlType.Sync);
                    // Runs only after a successful load. It prunes results for removed elements
                    // and then computes result units.
                    rp.FilterRemovedElements();
                    rp.CalculateResultsUnits();
                }
                catch (Exception ex)
                {
                    raised = ex;
                }
                // Set before EndLoadPackage is raised, so the end event is raised on failure too.
                descriptor.State = ResultsPackageState.Loaded;
                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.EndLoadPackage, ControlType.Sync, new List<IResultsProvider>() { descriptor.Provider }));
                if (raised != null)
                {
                    // On failure the state is reset to New, so a later call tries the load again,
                    // and the exception is rethrown after the end event.
                    descriptor.State = ResultsPackageState.New;
                    throw raised;
                }
            }
            return rp;
        }

    }
}

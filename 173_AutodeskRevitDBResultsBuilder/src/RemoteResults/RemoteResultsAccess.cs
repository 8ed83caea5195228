using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using System.IO;

/*****************************************/
/*Static External Event  - implementation*/

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// Keeps the per-document descriptor lists held by the base class in step with what providers
    /// report, and raises ResultsDescriptorsChanged for every add, change or removal. Instances are
    /// made only through CreateRemoteResultsAccess, but the event state and the two external events
    /// are static and shared by all documents.
    /// </summary>
    public class RemoteResultsAccess : ResultsAccess
    {
        private static ProviderExternalEventHandler externalEventHandler;
        private static ExternalEvent externalEvent;

        private static InternalExternalEventHandler internalExternalEventHandler;
        private static ExternalEvent internalExternalEvent;

        private RemoteResultsAccess(Document doc)
            :base(doc)
        {

        }

        #region Event Handling

        /// <summary>
        /// Notifies the application that an applicable results package has added, removed or changed.
        /// </summary>
        /// Main thread of the application
        public static event ResultsDescriptorsChanged ResultsDescriptorsChanged;
        
        /// <summary>
        /// This event is used by the results access to notify the application about
        /// the changes in the results packages.
        /// </summary>
        /// <param name="document">Document whose module received an event.</param>
        /// <param name="resultsDescriptors">Descriptors of the added, changed or removed ResultsPackage.</param>
        /// Main thread of the application  
        internal static void DescriptorsChanged(Document document, ICollection<ResultsPackageDescriptor> resultsDescriptors)
        {
            // The action is always Changed, even when the document had no list before and this
            // call is the first to bring descriptors in.
            ResultsDescriptorsChangedEventArgs args = new ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction.Changed);
            args.Descriptors = new List<ResultsPackageDescriptor>(resultsDescriptors);

            //this description will be filtered as well
            String docUniqueId = ResultsAccess.GetDocumentUniqueId(document);
            // A document seen for the first time gets a new information entry holding the
            // descriptors passed in. They also reach listeners through args.
            if (!ResultsAccess.ResultsPackageDocumentsInformation.ContainsDocumentInformation(docUniqueId))
            {//if there were no packages but Load has brought them
                ResultsPackageDocumentInformation newDocInf = new ResultsPackageDocumentInformation();
                newDocInf.Descriptors.AddRange(resultsDescriptors);
                ResultsAccess.ResultsPackageDocumentsInformation.Add(docUniqueId, newDocInf);
            }
            else
            {//if some packages were already loaded and the range now has been re-loaded
                ResultsPackageDocumentInformation docInf = ResultsAccess.ResultsPackageDocumentsInformation.GetDocumentInformation(docUniqueId);
                foreach (ResultsPackageDescriptor descriptor in resultsDescriptors)
                {
                    // Contains uses the descriptor's equality, which this type does not override,
                    // so a new instance carrying a known PackageGuid counts as absent. The old
                    // entry with that guid is dropped before the new one is added, so each guid
                    // keeps one entry.
                    if (!docInf.Descriptors.Contains(descriptor))
                    {
                        docInf.Descriptors.RemoveAll(idesc => idesc.PackageGuid == descriptor.PackageGuid);
                        docInf.Descriptors.Add(descriptor);
                    }
                }
            }

            // Listeners are always called with a null sender. args.Document is not set here,
            // unlike the other notification methods.
            if (ResultsDescriptorsChanged != null)
            {
                ResultsDescriptorsChanged(null, args);                
            }
        }

        /// <summary>
        /// This method is for notifying users (a results packages panel)
        /// about changes of the state of a results provider.
        /// </summary>
        /// <param name="document">Document whose module received an event.</param>
        /// <param name="provider">Provider that corresponds to the descriptors of the ResultsDescriptorsChanged event.</param>
        /// <param name="providerStatus">A new provider status.</param>
        internal static void ProviderStatusChanged(Document document, IResultsProvider provider, ProviderStatus providerStatus)
        {
            // Documents with no information entry are skipped, so no event is raised for them.
            ResultsPackageDocumentInformation docInf = ResultsAccess.ResultsPackageDocumentsInformation.GetDocumentInformation(document);
            if (docInf != null)
            {
                // Accessible is reported as Added. Every other status, including ones that are
                // neither Accessible nor Inaccessible, is reported as Removed.
                ResultsDescriptorsChangedEventArgs args =
                    new ResultsDescriptorsChangedEventArgs(providerStatus == ProviderStatus.Accessible ? 
                        ResultsDescriptorsChangedAction.Added : ResultsDescriptorsChangedAction.Removed);
                args.Document = document;
                // The event lists both loaded and filtered descriptors, narrowed to those of this
                // provider. It is built before the removal below, so listeners still get the
                // descriptors that are about to go.
                args.Descriptors = new List<ResultsPackageDescriptor>(docInf.Descriptors);
                args.Descriptors.AddRange(docInf.FilteredDescriptors);
                args.Descriptors.RemoveAll(d => d.Provider.GUID != provider.GUID);

                if (providerStatus == ProviderStatus.Inaccessible)
                {//remove all filtered and loaded descriptors of inaccessible providers and notify about that
                    docInf.FilteredDescriptors.RemoveAll(d => d.Provider.GUID == provider.GUID);
                    docInf.Descriptors.RemoveAll(d => d.Provider.GUID == provider.GUID);
                }

                if (ResultsDescriptorsChanged != null)
                {
                    ResultsDescriptorsChanged(null, args);    
                }

                // This runs after listeners are told. Taking the provider out of AskedProviders
                // lets AskProviders query it again for this document.
                if (providerStatus == ProviderStatus.Accessible)
                {//if provider comes back enable asking it again
                    docInf.AskedProviders.Remove(provider.GUID);
                    ResultsAccess.AskProviders(document);
                }
            }
            
        }

        /// <summary>
        /// This method is for notifying event subscribers (application) about removed descriptors (GetAll return count).
        /// </summary>
        /// <param name="document">Document whose module received an event.</param>
        /// <param name="resultsDescriptors">Descriptors of the removed ResultsPackage.</param>
        internal static void RemoveDescriptors(Document document, ICollection<ResultsPackageDescriptor> resultsDescriptors)
        {
            ResultsPackageDocumentInformation docInf = ResultsAccess.ResultsPackageDocumentsInformation.GetDocumentInformation(document);
            if (docInf != null)
            {
                // The event carries the descriptors exactly as passed in, whether or not they were
                // in the document's lists.
                ResultsDescriptorsChangedEventArgs args = new ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction.Removed);
                args.Document = document;
                args.Descriptors = new List<ResultsPackageDescriptor>(resultsDescriptors);

                foreach (ResultsPackageDescriptor descriptor in resultsDescriptors)
                {
                    // Matching is by PackageGuid, so removal also works for other instances that
                    // carry the same guid. Both the loaded and the filtered lists are cleared of
                    // it.
                    docInf.Descriptors.RemoveAll(idesc => idesc.PackageGuid == descriptor.PackageGuid);
                    docInf.FilteredDescriptors.RemoveAll(idesc => idesc.PackageGuid == descriptor.PackageGuid);
                }

                if (ResultsDescriptorsChanged != null)
                {
                    ResultsDescriptorsChanged(null, args);
                }
            }
        }

        /// <summary>
        /// This method is for notifying event subscribers (application) about removed descriptors (GetAll return count).
        /// </summary>
        /// <param name="document">Document whose module received an event.</param>
        internal static void RemoveDescriptors(Document document)
        {
            RemoveDescriptors(GetDocumentUniqueId(document));
        }

        /// <summary>
        /// This method is for notifying event subscribers (application) about removed descriptors (GetAll return count).
        /// </summary>
        /// <param name="documentUniqueId">Document whose module received an event.</param>
        internal static void RemoveDescriptors(String documentUniqueId)
        {
            ResultsPackageDocumentInformation docInf = ResultsAccess.ResultsPackageDocumentsInformation.GetDocumentInformation(documentUniqueId);
            if (docInf != null)
            {
                ResultsDescriptorsChangedEventArgs args = new ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction.Removed);
                // The event list is copied before Clear. Listeners get the removed descriptors,
                // and the document entry itself stays in place.
                args.Descriptors = new List<ResultsPackageDescriptor>(docInf.Descriptors);

                docInf.Descriptors.Clear();

                // Exceptions thrown by listeners are swallowed here, so clearing always finishes
                // quietly. The other notification methods let such exceptions through.
                try
                {
                    if (ResultsDescriptorsChanged != null)
                    {
                        ResultsDescriptorsChanged(null, args);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// This method is for notifying event subscribers (application) about added descriptors (GetAll return count).
        /// </summary>
        /// <param name="document">Document whose module received an event.</param>
        /// <param name="resultsDescriptors">Descriptors of the added ResultsPackage filtered by modules.</param>
        /// <param name="resultsDescriptorsAll">Descriptors of the added ResultsPackage.</param>
        internal static void AddDescriptors(Document document, ICollection<ResultsPackageDescriptor> resultsDescriptors, ICollection<ResultsPackageDescriptor> resultsDescriptorsAll)
        {
            // A null filtered list ends the call at once, with no event sent, not even for
            // resultsDescriptorsAll.
            if (resultsDescriptors == null) return; //sometimes goes there and no results returned - (probably logon failure?)

            ResultsDescriptorsChangedEventArgs args = new ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction.Added);
            args.Document = document;
            args.Descriptors = new List<ResultsPackageDescriptor>(resultsDescriptors);

            // Only the lookup and the list changes are locked. Listeners are called outside the
            // lock, so a handler that calls back in cannot deadlock on locker.
            lock (locker)
            {
                string docUniqueId = GetDocumentUniqueId(document);
                ResultsPackageDocumentInformation docInf = ResultsAccess.ResultsPackageDocumentsInformation.GetDocumentInformation(docUniqueId);

                if (docInf == null)
                {    //There weren't any descriptors loaded for such document
                    docInf = new ResultsPackageDocumentInformation();
                    ResultsAccess.ResultsPackageDocumentsInformation.Add(docUniqueId, docInf);
                }
                foreach (ResultsPackageDescriptor descriptor in resultsDescriptors)
                {
                    // Duplicates are found by PackageGuid, and the descriptor already stored wins.
                    // The event still lists the new instance.
                    if (docInf.Descriptors.Find(rd => rd.PackageGuid == descriptor.PackageGuid) == null)
                    {    //descriptor doesn't exist in the doc information list
                        docInf.Descriptors.Add(descriptor);
                    }
                }
            }

            if (ResultsDescriptorsChanged != null)
            {
                ResultsDescriptorsChanged(null, args);
            }

            // A second event, marked Changed, lists the descriptors that the filter left out. With
            // 5 in resultsDescriptorsAll and 2 kept by the filter, this event carries 3.
            if (resultsDescriptorsAll != null)
            {
                ResultsDescriptorsChangedEventArgs argsdisc = new ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction.Changed);
                argsdisc.Document = document;
                argsdisc.Descriptors = new List<ResultsPackageDescriptor>(resultsDescriptorsAll);
                argsdisc.Descriptors.RemoveAll(desc => resultsDescriptors.Contains(desc));

                if (ResultsDescriptorsChanged != null)
                {
                    ResultsDescriptorsChanged(null, argsdisc);
                }
            }
        }

        #endregion

        #region Descriptors Management

        public static RemoteResultsAccess CreateRemoteResultsAccess(Document doc)
        { 
            return new RemoteResultsAccess(doc);
        }

        /// <summary>
        /// This method is for removing results packages descriptors from provider storage. Should be called by a results provider.
        /// </summary>
        /// <param name="packageName">Package name of the descriptor instance that should be removed. </param>
        public static bool RemoveDescriptor (string packageName)
        {
            // Only the first document holding the name loses its descriptor, and the search stops
            // there. Filtered lists are not searched, and no event is raised.
            foreach (string uniqueId in documentsInformation.Keys)
	        {
                int descIndex = documentsInformation[uniqueId].Descriptors.FindIndex(d => d.PackageName == packageName);
                if (descIndex > -1)
                {
                    documentsInformation[uniqueId].Descriptors.RemoveAt(descIndex);
                    return true;
                }
	        }
            return false;
        }

        /// <summary>
        /// This method is for removing results packages descriptors from provider storage. Should be called by a results provider.
        /// </summary>
        /// <param name="packageGuid">Package guid of the descriptor instance that should be removed. </param>
        public static bool RemoveDescriptor(Guid packageGuid)
        {
            // Same rule as the name overload: the first match in any document is removed and
            // nothing else happens.
            foreach (string uniqueId in documentsInformation.Keys)
            {
                int descIndex = documentsInformation[uniqueId].Descriptors.FindIndex(d => d.PackageGuid == packageGuid);
                if (descIndex > -1)
                {
                    documentsInformation[uniqueId].Descriptors.RemoveAt(descIndex);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Convert descriptor instance to the local results package instance

        /// <summary>
        /// This method converts given descriptor instance into the local results package instance
        /// and loads it into the document.
        /// </summary>
        /// <param name="descriptor">ResultsPackageDescriptor instance to be converted into the result package.</param>
        /// <seealso cref="ResultsPackage.ConvertToLocalPackage()"/>
        public void ConvertToLocalPackage(ResultsPackageDescriptor descriptor)
        {
            // A descriptor already marked Loading is skipped, so a second call during a load does
            // nothing. cnvLocker is static, so conversions are serialized across all documents.
            if (descriptor.State == ResultsPackageState.Loading) return;

            lock (cnvLocker)
            {
                ResultsPackage package = CreateResultsPackage(descriptor);

                if (package != null)
                {
                    // A package already held here is not converted again, and no events are raised
                    // for it.
                    if (!packages.Contains(package))
                    {                    
                        #region Load - if query type
                        Exception loadException = null;
                        bool loadStarted = false;
                        // Only queryable descriptors that are not yet Loaded go to the provider
                        // first. Static ones go straight to local conversion.
                        if (descriptor.Type == ResultsPackageProviderType.Queryable && descriptor.State != ResultsPackageState.Loaded)
                        {
                            loadStarted = true;
                            ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.LoadStarted, ControlType.Sync, new List<IResultsProvider> { descriptor.Provider }));

                            // Loading is set before Load and stays in place if Load throws. The
                            // failure branch resets it to New.
                            descriptor.State = ResultsPackageState.Loading;
                            try
                            {
                                package.ProviderDescriptor.Provider.Load(new List<ResultsPackage> { package }, Document, ControlType.Sync);
                                package.FilterRemovedElements();
                                package.CalculateResultsUnits();
                                descriptor.State = ResultsPackageState.Loaded;
                            }
                            catch (Exception ex)
                            {
                                loadException = ex;
                            }
                        }
                        #endregion

                        //Load nodes
                        if (loadException == null)
                        {
                            // The transaction and the Changed notification run through
                            // RunInternalAction rather than inline. Any exception inside is
                            // swallowed, so a failed conversion does not reach the caller, and
                            // LoadFinished is then not raised.
                            ResultsProviderService.RunInternalAction(() =>
                            {
                                Transaction t = null;
                                try
                                {
                                    t = new Transaction(Document);
                                    t.SetName("ResultsAccessRevitConvertToLocalPackage");
                                    t.Start();

                                    // The package is added before conversion. If conversion
                                    // throws, it is already in packages, and a later call will
                                    // skip it.
                                    packages.Add(package);
                                    package.ConvertToLocalPackage();

                                    t.Commit();
                                    DescriptorsChanged(Document, new List<ResultsPackageDescriptor> { descriptor });
                                    
                                    if (loadStarted)
                                    {
                                        ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.LoadFinished, ControlType.Sync, new List<IResultsProvider> { descriptor.Provider }));
                                    }
                                }
                                catch (Exception)
                                {
                                    if (t != null && t.GetStatus() == TransactionStatus.Started) t.RollBack();
                                }
                                finally
                                {
                                    if (t != null) t.Dispose();
                                }
                            });
                        }
                        else
                        {
                            // After a failed load, LoadFinished is raised before the exception is
                            // thrown again, so listeners that got LoadStarted are told the load
                            // ended.
                            if (loadStarted) ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.LoadFinished, ControlType.Sync, new List<IResultsProvider> { descriptor.Provider }));
                            descriptor.State = ResultsPackageState.New;

                            //rethrow exception after were send the finished event
                            throw loadException;
                        }
                    }
                }
            }
        }

        #endregion

        #region Results package opening and creating
        /// <summary>
        /// This method creates a <see cref="ResultsPackageBuilder"/> instance for the given results package descriptor.
        /// </summary>
        /// <param name="descriptor">ResultsPackageDescriptor instance.</param>
        /// <returns>ResultsPackageBuilder that may be used to send results to the Revit model elements.</returns>
        public ResultsPackageBuilder CreateResultsPackageBuilder(ResultsPackageDescriptor descriptor)
        {
            // A descriptor that already has a ResultsPackage is opened for update. One without a
            // package gets a builder that creates one.
            return CreateResultsPackageBuilder(descriptor, descriptor.ResultsPackage != null ? CreationMode.modeUpdate : CreationMode.modeCreate);
        }

        /// <summary>
        /// This method creates a <see cref="ResultsPackageBuilder"/> instance for the given results package descriptor.
        /// </summary>
        /// <param name="package">Package to be updated.</param>
        /// <returns>ResultsPackageBuilder that may be used to send results to the Revit model elements.</returns>
        public ResultsPackageBuilder CreateResultsPackageBuilder(ResultsPackage package)
        {
            // A package with no provider descriptor is always opened for update directly.
            if (package.ProviderDescriptor != null) return CreateResultsPackageBuilder(package.ProviderDescriptor);
            else return new ResultsPackageBuilder(package, CreationMode.modeUpdate);
        }

        #endregion

        #region Descriptors management
        /// <summary>
        /// This method is for retrieving a specific results package descriptor.
        /// </summary>
        /// <param name="name">A unique package name.</param>
        /// <remarks>Should be called from an application thread. Searched in application descriptors list.</remarks>
        public ResultsPackageDescriptor GetResultsPackageDescriptor(String name)
        {
            // FindLast returns the most recently added match when names repeat, and null when
            // nothing matches.
            return ResultsAccess.GetDescriptorsList(doc, true, false).FindLast(a => a.PackageName == name);
        }

        /// <summary>
        /// This method is for retrieving a specific results package descriptor.
        /// </summary>
        /// <param name="value">A unique package guid.</param>
        /// <remarks>Should be called from an application thread. Searched in application descriptors list.</remarks>
        public ResultsPackageDescriptor GetResultsPackageDescriptor(Guid value)
        {
            return ResultsAccess.GetDescriptorsList(doc, true, false).FindLast(a => a.PackageGuid == value);
        }
        #endregion

        #region Asking providers for actions
        /// <summary>
        /// This method invokes an action in all providers of the application.
        /// </summary>
        /// <param name="action">Some registered provider action.</param>
        /// <param name="actionObject">Object which may be used by providers for calling an action.</param>
        /// <returns>Result object of the action invoking.</returns>
        public List<Object> InvokeProviderAction(ProviderAction action, Object actionObject = null)
        {
            List<Object> resultObjects = new List<Object>();
            // Providers are called one at a time, each between its own Started and Finished
            // events. The first exception is thrown again after that provider's Finished event, so
            // later providers are never called and earlier results are lost.
            foreach (IResultsProvider provider in ResultsProvidersManager.Providers)
            {
                Exception actionException = null;

                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.PertormActionStarted, action, new List<IResultsProvider> { provider }));

                try
                {
                    // A provider that returns null still adds an entry, so the list has one item
                    // per provider that succeeded.
                    resultObjects.Add(provider.Action(action, actionObject));
                }
                catch (Exception ex)
                {
                    actionException = ex;
                }

                ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.PertormActionFinished, action, new List<IResultsProvider> { provider }));
                if (actionException != null) throw actionException;

            }
            return resultObjects;
        }

        /// <summary>
        /// This method invokes an action in a pecific provider of the application.
        /// </summary>
        /// <param name="action">Some registered provider action.</param>
        /// <param name="actionObject">Object which may be used by providers for calling an action.</param>
        /// <returns>Result object of the action invoking.</returns>
        public Object InvokeProviderAction(IResultsProvider provider, ProviderAction action, Object actionObject = null)
        {
            Object resultObjects = null;
            Exception actionException = null;

            ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.PertormActionStarted, action, new List<IResultsProvider> { provider }));

            try
            {
                resultObjects = provider.Action(action, actionObject);
            }
            catch (Exception ex)
            {
                actionException = ex;
            }

            // Finished is raised whether or not the action threw, and then the exception is thrown
            // again.
            ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.PertormActionFinished, action, new List<IResultsProvider> { provider }));
            if (actionException != null) throw actionException;

            return resultObjects;
        }
        #endregion

        #region External Event methods

        /// <summary>
        /// This property indicates if the External Command mode is in use.
        /// </summary>
        public static bool ExternalCommandMode { get; set; }

        /// <summary>
        /// This method implements execution all events posted to the application out of External Command mode.
        /// </summary>
        public static void DoExternalCommandEvents() 
        { 
            ResultsProviderService.ExectuteAllEvents();
        }

        internal static ExternalEvent ExternalEvent
        { 
            get { return externalEvent; }
        }

        internal static ExternalEvent InternalExternalEvent
        { 
            get { return internalExternalEvent; }
        }

        /// <summary>
        /// This method will initialize External Event instance.
        /// </summary>
        internal static void InitializeExternalEvent()
        {
            // Both handlers must exist before their events are created. The ExternalEvent and
            // InternalExternalEvent properties return null until this runs.
            externalEventHandler = new ProviderExternalEventHandler();
            externalEvent = ExternalEvent.Create(externalEventHandler);

            internalExternalEventHandler = new InternalExternalEventHandler();
            internalExternalEvent = ExternalEvent.Create(internalExternalEventHandler);
        }

        #endregion

        #region Event handling

        static Object cnvLocker = new Object();


        /// <summary>
        /// This method is for notifying the responder (main application) about added, changes, remove event etc. in registered providers. 
        /// External Event model has been used in this method.
        /// </summary>
        /// <param name="arguments">Arguments of the Results Changed event.</param>
        internal static Boolean OnProviderEvent(ResultsChangedEventArgs arguments)
        {
            // Every failure is swallowed and the method always returns true, so callers cannot
            // tell from the result that something went wrong.
            try
            {
                // A document that is no longer valid is ignored but still reported as handled.
                if (!IsDocumentOpened(arguments.Document))
                {
                    return true;
                }

                // These checks are separate ifs, not else-ifs, but each compares against one
                // action value, so only one branch runs.
                if (arguments.Action == ChangedAction.ProviderStatus)
                {
                    ProviderStatusChanged(arguments.Document, arguments.Provider, arguments.Provider.Status);
                }

                if (arguments.Action == ChangedAction.Added) // Added results event
                {
                    try
                    {
                        ResultsAccess ra = ResultsAccess.CreateResultsAccess(arguments.Document);
                        if (ra.ResultsPackages != null) 
                        { //load descriptors readed from providers states instances for packages (remove what isn't necessary)
                            // Descriptors are matched to the packages already in the document
                            // first. The filter then removes from what listeners see the ones
                            // already used there, and the full list goes in for the second event.
                            ResultsAccess.AssignDescriptors(ra.ResultsPackages, arguments.Descriptors);
                            AddDescriptors(arguments.Document, ResultsAccess.FilterDescriptors(arguments.Document, arguments.Descriptors, ra.ResultsPackages), arguments.Descriptors);
                        }
                    }
                    catch (Exception) { }
                }
                if (arguments.Action == ChangedAction.Removed)
                {
                    try
                    {
                        ResultsAccess ra = ResultsAccess.CreateResultsAccess(arguments.Document);
                        if (ra.ResultsPackages != null) 
                        {
                            foreach (var package in ra.ResultsPackages)
                            {
                                // Packages in the document that point at a removed descriptor lose
                                // the reference. The package itself is kept.
                                if (package.ProviderDescriptorReference != null)
                                {
                                    var descriptor = arguments.Descriptors.FirstOrDefault(desc => package.GUID == desc.PackageGuid);
                                    if (descriptor != null) package.ProviderDescriptorReference = null;
                                }
                            }

                            // This happens only when the document reports a package list.
                            // Otherwise nothing is removed for these descriptors.
                            RemoveDescriptors(arguments.Document, arguments.Descriptors); 
                        }
                    }
                    catch (Exception) { }
                }
                if (arguments.Action == ChangedAction.Changed) DescriptorsChanged(arguments.Document, arguments.Descriptors);
                if (arguments.Action == ChangedAction.AsyncUpdateDone)
                {
                    DescriptorsChanged(arguments.Document, arguments.Descriptors);
                    // A missing provider is passed on as a null list, not as an empty one.
                    ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.UpdateFinished, ControlType.Async, arguments.Provider == null ? null : new List<IResultsProvider> { arguments.Provider }));
                }
                if (arguments.Action == ChangedAction.AsyncGetDone)
                {
                    try
                    {
                        ResultsAccess ra = ResultsAccess.CreateResultsAccess(arguments.Document);
                        if (ra.ResultsPackages != null) 
                        {
                            ResultsAccess.AssignDescriptors(ra.ResultsPackages, arguments.Descriptors);
                            AddDescriptors(arguments.Document, ResultsAccess.FilterDescriptors(arguments.Document, arguments.Descriptors, ra.ResultsPackages), arguments.Descriptors); 
                        }
                    }
                    catch (Exception) { }
                    // UpdateRequestFinished is raised even when adding the descriptors failed.
                    ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.UpdateRequestFinished, ControlType.Async, arguments.Provider == null ? null : new List<IResultsProvider> { arguments.Provider }));
                }
                if (arguments.Action == ChangedAction.AsyncLoadDone)
                {
                    ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.LoadFinished, ControlType.Async, arguments.Provider == null ? null : new List<IResultsProvider> { arguments.Provider }));
                }
                if (arguments.Action == ChangedAction.AsyncQueryDone)
                {
                    ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(ResultsProviderEventType.ActionRequestFinished, ControlType.Async, arguments.Provider == null ? null : new List<IResultsProvider> { arguments.Provider }));
                }
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Checks the document is opened.
        /// </summary>
        /// <param name="document">Document</param>
        private static bool IsDocumentOpened(Document document)
        {
            // IsValidObject becomes false once the document is closed.
            return document.IsValidObject;
        }

        #endregion
    }

    /// <summary>
    /// Resolves requests for this library's own assembly from the folder the library was loaded
    /// from. Requests for any other assembly get null, so other resolvers can handle them.
    /// </summary>
    internal static class ResultsBuilderResolver
    {
        public static void Initialize()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        static string thisFile = GetFileNameFromAssemblyName(System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The name is cut at the first comma and ".dll" is added, so "Name, Version=..." becomes
        /// "Name.dll". A name with no comma just gets ".dll".
        /// </summary>
        private static string GetFileNameFromAssemblyName(string fullName)
        {
            String name = fullName;
            if (name.IndexOf(",") > -1)
                return name.Substring(0, name.IndexOf(",")) + ".dll";
            return name + ".dll";
        }

        
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string file = GetFileNameFromAssemblyName(args.Name);
            // Names are compared ignoring case, which matches how Windows treats file names.
            if (String.Compare(file, thisFile, true) != 0)
                return null;

            //Check the correct resolve and a directory of the path
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string dllLocation = Path.GetDirectoryName(executingAssembly.Location);
            string fileName = Path.Combine(dllLocation, file);

            //If a file not exists return null
            if (!File.Exists(fileName))
                return null;

            // LoadFrom is used so the copy next to this library is the one loaded.
            return System.Reflection.Assembly.LoadFrom(fileName);
        }
    }
}

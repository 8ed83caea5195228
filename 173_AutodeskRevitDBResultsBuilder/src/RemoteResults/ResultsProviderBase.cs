using Autodesk.Revit.DB.ResultsBuilder.Storage;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// The abstract class from which providers object should derive.
    /// This class implement methods from the ResultsProviderInterface and calls abstract method that should be implemented by actual providers.
    /// </summary>
    public abstract class ResultsProviderBase: IResultsProvider
    {
        #region Public Event
        /// <summary>
        /// For asynchronous calls this event is raised on the worker thread, so handlers run off
        /// the caller's thread unless they marshal back. When nothing subscribes, only Get has a
        /// fallback route.
        /// </summary>
        public event ResultsChanged ResultsPackageChanged;
        #endregion

        /// <summary>
        /// Register rejects a provider whose GUID or Name matches one already registered, so both
        /// must be unique and stable for an instance.
        /// </summary>
        public abstract Guid GUID { get; }

        /// <summary>
        /// It represents the name of the provider implementing the interface.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// It represents the provider vendor identification string.
        /// </summary>
        public abstract string VendorId { get; }

        /// <summary>
        /// It represents the provider vendor description string.
        /// </summary>
        public abstract string VendorDescription { get; }

        #region Query

        /// <summary>
        /// This method should be called to synchronously query between the provider data and the documents model.
        /// </summary>
        /// <param name="package">The ResultsPackage result that contains the desired results.<see cref="ResultsPackage">ResultsProvider</see></param>
        /// <param name="elements">A collection of ElementsId of the elements for which the results are requested.</param>
        /// <param name="loads">A collection of  Load Case Numbers concerning the elements for which the results are requested.</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="LinearResultType">LinearResultTypes</see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public abstract void OnQuery(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
            ICollection<LinearResultType> resultsTypes,
            Document document, ControlType controlType = ControlType.Sync);

        /// <summary>
        ///  This method should be called to synchronously query between the provider data and the documents model.
        /// </summary>
        /// <param name="package">The ResultsPackage result that contains the desired results.<see cref="ResultsPackage">ResultsProvider</see></param>
        /// <param name="elements">>A collection of ElementsId of the elements for which the results are requested.</param>
        /// <param name="loads">A collection of  Load Case Numbers concerning the elements for which the results are requested.</param>
        /// <param name="resultsNames">The set of the identification names of the results you want to receive.</param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public abstract void OnQuery(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
            ICollection<string> resultsNames,
            Document document, ControlType controlType = ControlType.Sync);

        /// <summary>
        /// This method should be called to synchronously query between the provider data and the documents model.
        /// </summary>
        /// <param name="package">The ResultsPackage result that contains the desired results.<see cref="ResultsPackage">ResultsProvider</see></param>
        /// <param name="elements">A collection of ElementsId of the elements for which the results are requested.</param>
        /// <param name="loads">A collection of  Load Case Numbers concerning the elements for which the results are requested.</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="SurfaceResultTypes">SurfaceResultTypes </see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public abstract void OnQuery(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
            ICollection<SurfaceResultType> resultsTypes,
            Document document, ControlType controlType = ControlType.Sync);
        /// <summary>
        /// This method should be called to synchronously query between the provider data and the documents model.
        /// </summary>
        /// <param name="package">The ResultsPackage result that contains the desired results.<see cref="ResultsPackage">ResultsProvider</see></param>
        /// <param name="elements">A collection of ElementsId of the elements for which the results are requested.</param>
        /// <param name="loads">A collection of  Load Case Numbers concerning the elements for which the results are requested.</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="FoundationNodeResultTypes">FoundationNodeResultTypes </see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public abstract void OnQuery(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
            ICollection<NodeResultType> resultsTypes,
            Document document, ControlType controlType = ControlType.Sync);

        #endregion

        #region Get

        /// <summary>
        /// This method is used to synchronously get the descriptors of the results packages that fit with the passed results type.
        /// </summary>
        /// <param name="type"><see cref="GetType">GetType</see></param>
        /// <param name="document">The Document of which packages have to be listed</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        /// <returns>The List of ResultsPackageDescriptor objects.</returns>
        public abstract List<ResultsPackageDescriptor> OnGet(GetType type, Document document, ControlType controlType = ControlType.Sync);
#endregion

        #region Action
        /// <summary>
        /// This method is used to notify the provider about a change in the plug-in or in the results.
        /// </summary>
        /// <param name="updateType">It represents the type of the update that have to be processed by the result provider. <see cref="UpdateType">UpdateType</see></param>
        /// <param name="document">The Document on which the change event took place.</param>
        /// <param name="descriptors">A collection of ResultsPackageDescriptor objects that describe
        /// the data section concerned by the updating.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void OnUpdate(UpdateType updateType, Document document, ICollection<ResultsPackageDescriptor> descriptors, ControlType controlType = ControlType.Sync)
        {
        }
        #endregion

        #region Load
        /// <summary>
        /// This method is used to synchronously load the  data present in the passed results packages in the Revit model.
        /// </summary>
        /// <param name="packages">The collection of the ResultsPackage that have to be loaded.<see cref="ResultsPackage">ResultsPackage</see></param>
        /// <param name="document">Document concerned by the loading.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public abstract void OnLoad(ICollection<ResultsPackage> packages, Document document, ControlType controlType = ControlType.Sync);
        #endregion

        #region Non virtual methods implementation
        /// <summary>
        /// The Query method implement the ResultsProvider's Query method, by aggregating the OnQuery method call with a ResultsPackageChanged event in case the call is asynchronous.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="package">The ResultsPackage result</param>
        /// <param name="elements">ElementsId of the elements</param>
        /// <param name="loads">Load Case Numbers concerning the elements</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="LinearResultType">LinearResultTypes</see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Query(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
                        ICollection<LinearResultType> resultsTypes,
                        Document document, ControlType controlType = ControlType.Sync)
        {
            // Only Async starts a thread. Every other ControlType value runs OnQuery inline on the
            // caller's thread and raises no completion event.
            if (controlType == ControlType.Async)
            {
                // The lambda captures the package and collections themselves, not copies, so the
                // caller must not change them until AsyncQueryDone arrives.
                Action query = () => { OnQuery(package, elements, loads, resultsTypes, document, controlType);
                    // This check runs only after OnQuery returns. If OnQuery throws, the exception
                    // escapes on the worker thread and no AsyncQueryDone is raised.
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        // The completion carries the same package object that was passed in, now
                        // filled by OnQuery, wrapped in a one-item list.
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncQueryDone)
                        {
                            Provider = this,
                            Packages = new List<ResultsPackage>() { package},
                            Document = document
                        });
                    }
                };
                // A new thread per call, foreground by default, so an unfinished query keeps the
                // process alive.
                new Thread(new ThreadStart(query)).Start();
            }
            else
                OnQuery(package, elements, loads, resultsTypes, document, controlType);
        }

        /// <summary>
        /// The Query method implement the ResultsProvider's Query method, by aggregating the OnQuery method call with a ResultsPackageChanged event in case the call is asynchronous.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="package">The ResultsPackage result</param>
        /// <param name="elements">ElementsId of the elements</param>
        /// <param name="loads">Load Case Numbers concerning the elements</param>
        /// <param name="resultsNames">The set of the identification names of the results you want to receive.</param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Query(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
                        ICollection<string> resultsNames,
                        Document document, ControlType controlType = ControlType.Sync)
        {
            // Same asynchronous pattern as the LinearResultType overload, dispatching to the
            // results-name overload of OnQuery.
            if (controlType == ControlType.Async)
            {
                Action query = () => {OnQuery(package, elements, loads, resultsNames, document, controlType);
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncQueryDone)
                        {
                            Provider = this,
                            Packages = new List<ResultsPackage>() { package },
                            Document = document
                        });
                    }
                };
                new Thread(new ThreadStart(query)).Start();
            }
            else
                OnQuery(package, elements, loads, resultsNames, document, controlType);
        }

        /// <summary>
        /// The Query method implement the ResultsProvider's Query method, by aggregating the OnQuery method call with a ResultsPackageChanged event in case the call is asynchronous.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="package">The ResultsPackage result</param>
        /// <param name="elements">ElementsId of the elements</param>
        /// <param name="loads">Load Case Numbers concerning the elements</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="SurfaceResultTypes">SurfaceResultTypes</see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Query(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
                       ICollection<SurfaceResultType> resultsTypes,
                       Document document, ControlType controlType = ControlType.Sync)
        {
            // Same asynchronous pattern, dispatching to the SurfaceResultType overload of OnQuery.
            if (controlType == ControlType.Async)
            {
                Action query = () => {OnQuery(package, elements, loads, resultsTypes, document, controlType);
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncQueryDone)
                        {
                            Provider = this,
                            Packages = new List<ResultsPackage>() { package },
                            Document = document
                        });
                    }
                };
                new Thread(new ThreadStart(query)).Start();
            }
            else
                OnQuery(package, elements, loads, resultsTypes, document, controlType);
        }

        /// <summary>
        /// The Query method implement the ResultsProvider's Query method, by aggregating the OnQuery method call with a ResultsPackageChanged event in case the call is asynchronous.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="package">The ResultsPackage result</param>
        /// <param name="elements">ElementsId of the elements</param>
        /// <param name="loads">Load Case Numbers concerning the elements</param>
        /// <param name="resultsTypes">The types of results you want to receive.<see cref="FoundationNodeResultTypes">FoundationNodeResultTypes</see></param>
        /// <param name="document">The Document that you are querying against.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Query(ResultsPackage package, ICollection<ElementId> elements, ICollection<ElementId> loads,
                        ICollection<NodeResultType> resultsTypes,
                        Document document, ControlType controlType = ControlType.Sync)
        {
            // Same asynchronous pattern, dispatching to the NodeResultType overload of OnQuery.
            if (controlType == ControlType.Async)
            {
                Action query = () => { OnQuery(package, elements, loads, resultsTypes, document, controlType);
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncQueryDone)
                        {
                            Provider = this,
                            Packages = new List<ResultsPackage>() { package },
                            Document = document
                        });
                    }
                };
                new Thread(new ThreadStart(query)).Start();
            }
            else
                OnQuery(package, elements, loads, resultsTypes, document, controlType);
        }

        /// <summary>
        /// The Get method implements the ResultsProvider's Get method by aggregating the OnGet method call with a ResultsPackageChanged event in case the call is asynchronous.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes..
        /// </summary>
        /// <param name="type">The type of results you want to list.<see cref="GetType">GetType</see></param>
        /// <param name="document">The Document you want to list the Packages of.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        /// <returns>The List of ResultsPackageDescriptor objects that describe the packages.</returns>
        public virtual List<ResultsPackageDescriptor> Get(GetType type, Document document, ControlType controlType = ControlType.Sync)
        {
            // Unlike the other wrappers, the asynchronous result here is data. The descriptors are
            // computed on the worker thread and delivered only through the event arguments.
            if (controlType == ControlType.Async)
            {
                Action get = () =>
                {
                    // OnGet runs inside the initializer, so if OnGet throws, no notification of
                    // any kind is sent.
                    ResultsChangedEventArgs args = new ResultsChangedEventArgs(ChangedAction.AsyncGetDone)
                    {
                        Provider = this,
                        Descriptors = OnGet(type,document, controlType),
                        Document = document
                    };
                    // Without a direct subscriber, the arguments go to
                    // ResultsProviderService.ExecuteResultsChanged. That marshals them to the
                    // dispatcher thread and queues the external event, so AsyncGetDone still
                    // reaches the host.
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                        handler(this, args);
                    else
                        ResultsProviderService.ExecuteResultsChanged(args);
                };
                new Thread(new ThreadStart(get)).Start();
            }
            else
                return OnGet(type, document, controlType);

            // Asynchronous callers always get null here. The list arrives later in
            // ResultsChangedEventArgs.Descriptors.
            return null;
        }

        /// <summary>
        /// The update method implements the ResultsProvider's Update method by aggregating the  OnUpdate method call with a ResultsPackageChanged event.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="updateType">It represents the type of the update that have to be processed by the result provider.<see cref="UpdateType">UpdateType</see></param>
        /// <param name="document">The Document on which the change event took place.</param>
        /// <param name="descriptors">A collection of ResultsPackageDescriptor objects that describe
        /// the data section concerned by the updating.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Update(UpdateType updateType, Document document, ICollection<ResultsPackageDescriptor> descriptors, ControlType controlType = ControlType.Sync)
        {
            // Same threading pattern. The completion carries the caller's own descriptors, since
            // OnUpdate returns nothing.
            if (controlType == ControlType.Async)
            {
                Action update = () =>
                {
                    // The default OnUpdate is empty, so a provider that does not override it
                    // raises AsyncUpdateDone at once.
                    OnUpdate(updateType, document, descriptors, controlType);
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncUpdateDone)
                        {
                            Provider = this,
                            Descriptors = descriptors,
                            Document = document
                        });
                    }
                };
                new Thread(new ThreadStart(update)).Start();
            }
            else
                OnUpdate(updateType, document, descriptors, controlType);
        }

        /// <summary>
        /// The Load method implements the ResultsProvider's Load method by aggregating the OnLoad method call with a ResultsPackageChanged event in case of asynchronous load.
        /// It doesn't require any implementation, and it should not be overwritten by derived classes.
        /// </summary>
        /// <param name="packages">The collection of the ResultsPackages that have to be loaded.<see cref="ResultsPackage">ResultsPackage</see></param>
        /// <param name="document">The Document that will receive loaded data.</param>
        /// <param name="controlType">It represents the control type of a provider method call. <see cref="ControlType">ControlType</see></param>
        public virtual void Load(ICollection<ResultsPackage> packages, Document document, ControlType controlType = ControlType.Sync)
        {
            // AsyncLoadDone reports the same packages collection instance the caller passed, not a
            // copy.
            if (controlType == ControlType.Async)
            {
                Action load = () =>
                {
                    OnLoad(packages, document, controlType);
                    ResultsChanged handler = ResultsPackageChanged;
                    if (handler != null)
                    {
                        handler(this, new ResultsChangedEventArgs(ChangedAction.AsyncLoadDone)
                        {
                            Provider = this,
                            Packages = packages,
                            Document = document
                        });
                    }
                };
                new Thread(new ThreadStart(load)).Start();
            }
            else
                OnLoad(packages, document, controlType);
        }

        /// <summary>
        /// Lets derived providers send their own notifications on whatever thread they call from.
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void RaiseResultsPackageChanged(ResultsChangedEventArgs arguments)
        {
            ResultsChanged handler = ResultsPackageChanged;
            if (handler != null)
                handler(this, arguments);
        }

        /// <summary>
        /// It is used to send a generic action announcement to the provider.
        /// </summary>
        public object Action(ProviderAction action, object actionObject = null)
        {
            // No threading here: OnAction always runs synchronously on the caller's thread.
            return OnAction(action, actionObject);
        }

        /// <summary>
        /// This method is used to notify an action to the provider.
        /// </summary>
        /// <param name="action">It represents the action notified.</param>
        /// <param name="actionObject">It represents the provider dependant action object.</param>
        /// <returns>It represents the provider dependant action result.</returns>
        public abstract object OnAction(ProviderAction action, object actionObject = null);


        #endregion

        #region Status

        /// <summary>
        /// Always Accessible unless a derived class overrides it.
        /// </summary>
        public virtual ProviderStatus Status
        {
            get
            {
                return ProviderStatus.Accessible;
            }
        }
        #endregion
    }

}

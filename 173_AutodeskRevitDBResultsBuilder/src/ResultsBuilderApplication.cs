using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB.ResultsBuilder
{
  /// <summary>
  /// Application class for distributed Revit update code
  /// </summary>
  class ResultsBuilderApplication : IExternalDBApplication
  {
    /// <summary>
    /// The singleton Application object.
    /// </summary>
    internal static ResultsBuilderApplication theResultsBuilderApplication = null;

    internal static Dictionary<ElementId, bool> skipModificationOfStatus =
        new Dictionary<ElementId, bool>();

    internal static ResultsBuilderDynamicUpdater updater = null;
    internal static AddInId myAddinId = null;

    private static UpdaterExternalEventHandler externalEventHandler;
    private static ExternalEvent externalEvent;
    private static object lockerCloseDocument = new object();

    /// <summary>
    /// Return an instance of the external event.
    /// </summary>
    internal static ExternalEvent UpdaterExternalEvent
    {
      get { return externalEvent; }
    }

    /// <summary>
    /// Create the external event used for re-triggering computations.
    /// </summary>
    internal static void InitializeUpdaterExternalEvent()
    {
      externalEventHandler = new UpdaterExternalEventHandler();
      externalEvent = ExternalEvent.Create(externalEventHandler);
    }

    /// <summary>
    /// Register the results builder updater.
    /// </summary>
    internal static void RegisterResultsBuilderUpdater()
    {
      // The updater and its triggers are created at most once per session. Later documents that
      // hold results reuse the same registration.
      if (updater == null)
      {
        updater = new ResultsBuilderDynamicUpdater(myAddinId);
        // true marks the updater optional, so documents edited where this add-in is absent do not
        // report a missing updater.
        UpdaterRegistry.RegisterUpdater(updater, true);

        // Add Updater dependencies
        {
          // Load triggers

          // Elements allowed for load triggers
          LogicalOrFilter loadFilter = new LogicalOrFilter(new List<ElementFilter> {
            new ElementClassFilter(typeof(PointLoad)),
            new ElementClassFilter(typeof(LineLoad)),
            new ElementClassFilter(typeof(AreaLoad))
          });
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            loadFilter, Element.GetChangeTypeElementAddition());
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            loadFilter, Element.GetChangeTypeElementDeletion());
          // The any-change trigger covers edits to existing loads; addition and deletion are
          // listed as their own change types.
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            loadFilter, Element.GetChangeTypeAny());

          // Analytical model triggers

          // Elements allowed for analytical model triggers
          ElementClassFilter amFilter = new ElementClassFilter(typeof(AnalyticalModel));
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            amFilter, Element.GetChangeTypeElementAddition());
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            amFilter, Element.GetChangeTypeElementDeletion());
          // Analytical models fire on addition, deletion and geometry only. Other analytical model
          // edits are caught by the parameter triggers below.
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            amFilter, Element.GetChangeTypeGeometry());

          // Material Id

          ElementId paramId = new ElementId(-1001552);
          LogicalOrFilter amParamFilter = new LogicalOrFilter(new List<ElementFilter> {
            new ElementClassFilter(typeof(FamilyInstance)),
            new ElementClassFilter(typeof(Wall)),
            new ElementClassFilter(typeof(Floor)),
            new ElementClassFilter(typeof(Opening)),
            new ElementClassFilter(typeof(WallFoundation))
          });
          // This trigger watches the physical host elements, not the analytical model, for changes
          // of this one parameter.
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            amParamFilter, Element.GetChangeTypeParameter(paramId));

          // Analytical model parameters (built-in parameter ids)
          int[] paramConnectedTo = new int[] {
          -1009524, -1009523, -1009522, -1009521, -1009520, -1009519, -1009518, -1009517, -1009516,
          -1150461, -1150462, -1150463,
          -1009515, -1009514,
          -1009524,
          -1013450, -1005500, -1001573, -1001531, -1150501,
          -1009513, -1009512, -1009511, -1009510, -1009509, -1009508, -1009507,
          -1009506, -1009505, -1009504, -1009503, -1009502, -1009501, -1009500,
          -1001595, -1001576,
          -1001528, -1001527, -1001526, -1001525, -1001524, -1001523,
          -1001522, -1001521, -1001520, -1001519, -1001518, -1001517,
          -1001543, -1001542, -1001541, -1001540, -1001539, -1001538,
          -1001549, -1001548, -1001547, -1001546, -1001545, -1001544,
          -1001516, -1001515, -1001551
          };

          // One parameter trigger is added on the analytical model filter for each id in the list.
          foreach (int paramId2 in paramConnectedTo)
          {
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), amFilter, Element.GetChangeTypeParameter(new ElementId(paramId2)));
          }

          // DataStorage elements (for SAF allocations)
          ElementClassFilter dataStorageFilter = new ElementClassFilter(typeof(DataStorage));
          // Only the addition of a DataStorage element fires the updater; changing or deleting one
          // does not.
          UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
            dataStorageFilter, Element.GetChangeTypeElementAddition());
        }
      }
    }

    /// <summary>
    /// Implement this method as an external application which will be 
    /// called when Revit starts before the file open.
    /// </summary>
    /// <param name="application">
    /// An object that is passed to the external application 
    /// which contains the controlled application.
    /// </param>
    /// <returns>
    /// Return the status of the external application.
    /// A result of Succeeded means that the external application successfully started.
    /// Cancelled can be used to signify that the user cancelled the external operation 
    /// at some point.
    /// If false is returned then Revit should inform the user that the external application 
    /// failed to load.
    /// </returns>
    public ExternalDBApplicationResult OnStartup(Autodesk.Revit.ApplicationServices.ControlledApplication application)
    {
      // The resolver is initialized before the provider dispatcher and provider service are set
      // up. The dispatcher instance is not kept here; only its constructor's effects matter.
      RemoteResults.ResultsBuilderResolver.Initialize();
      new RemoteResults.ProviderDispatcher();
      RemoteResults.ResultsProviderService.RegisterService();

      // Each provider's ResultsPackageChanged is attached when it registers and detached when it
      // unregisters, so only registered providers relay result changes.
      RemoteResults.ResultsProvidersManager.ProviderRegistered += ResultsProvidersManager_ProviderRegistered;
      RemoteResults.ResultsProvidersManager.ProviderUnRegistered += ResultsProvidersManager_ProviderUnRegistered;

      RevitDocumentsManager.DocumentSavingAs += RevitDocumentsManager_DocumentSavingAs;
      
      application.DocumentCreated += new EventHandler<DocumentCreatedEventArgs>(
        application_DocumentCreated);
      application.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(
        application_DocumentOpened);
      application.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(
        application_DocumentClosed);
      application.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(
        application_DocumentClosing);
      application.DocumentChanged += new EventHandler<DocumentChangedEventArgs>(
        application_DocumentChanged);

      // myAddinId must be set before RegisterResultsBuilderUpdater runs, because the updater is
      // constructed with it.
      theResultsBuilderApplication = this;
      myAddinId = application.ActiveAddInId;

      return ExternalDBApplicationResult.Succeeded;
    }

    void ResultsProvidersManager_ProviderUnRegistered(object sender, RemoteResults.ProvidersManagerEventArgs e)
    {
      e.Provider.ResultsPackageChanged -= Provider_ResultsPackageChanged;
    }

    void ResultsProvidersManager_ProviderRegistered(object sender, RemoteResults.ProvidersManagerEventArgs e)
    {
      e.Provider.ResultsPackageChanged += Provider_ResultsPackageChanged;
    }

    void Provider_ResultsPackageChanged(object sender, RemoteResults.ResultsChangedEventArgs e)
    {
      if (e.Document == null)
        throw new ArgumentException("ResultsChangedEventArgs.Document can't be null.");

      // Dispatch to the external event handler to avoid API modification inside Revit events.
      RemoteResults.ResultsProviderService.ExecuteResultsChanged(e);
    }

    /// <summary>
    /// Implement this method as an external application which will be "
    /// " called before Revit exits or before the application is unloaded.
    /// </summary>
    /// <param name="application">An object that is passed to the external 
    /// application which contains the controlled application.
    /// </param>
    /// <returns>
    /// Return the status of the external application.
    /// A result of Succeeded means that the external application successfully shutdown.
    /// Cancelled can be used to signify that the user cancelled the external operation 
    /// at some point.
    /// If false is returned then the Revit user should be warned about the failure of 
    /// the external application to shut down correctly.
    /// </returns>
    public ExternalDBApplicationResult OnShutdown(ControlledApplication application)
    {
      theResultsBuilderApplication = null;

      #region Unregister updater
      if (updater != null)
      {
        // The updater is unregistered only while Revit still holds the registration.
        if (UpdaterRegistry.IsUpdaterRegistered(updater.GetUpdaterId()))
        {
          UpdaterRegistry.UnregisterUpdater(updater.GetUpdaterId());
        }
      }
      #endregion

      // Removing a freshly built delegate works because delegates compare equal on target and
      // method, and the target here is the same instance.
      application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(
        application_DocumentChanged);
      application.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(
        application_DocumentClosed);
      application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(
        application_DocumentClosing);
      application.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(
        application_DocumentOpened);
      application.DocumentCreated -= new EventHandler<DocumentCreatedEventArgs>(
        application_DocumentCreated);

      return ExternalDBApplicationResult.Succeeded;
    }

    /// <summary>
    /// Revit DB applications might need to react to the DocumentChanged event.
    /// </summary>
    /// <remarks>
    /// To use this event follow the same steps as the DocumentOpened event.
    /// </remarks>
    /// <param name="sender">The object generating these events.</param>
    /// <param name="e">Event arguments for this event.</param>
    void application_DocumentChanged(object sender, DocumentChangedEventArgs e)
    {
      // Only undo and redo reach the reset below; other operations leave descriptor status as it
      // is. After an undo or redo, every descriptor of the document gets unknown status instead of
      // a tracked one.
      if (e.Operation == UndoOperation.TransactionUndone ||
        e.Operation == UndoOperation.TransactionRedone)
      {
        // Any transaction that effects advance steps const.
        // Revit skips Undo/Redo of transactions generated by Results Builder program.
        Document doc = e.GetDocument();
        // No document means nothing to reset.
        if (doc != null)
          ResultsAccess.SetDescriptorsUnknownStatus(doc);
      }
    }

    /// <summary>
    /// Revit DB applications might need to react to the DocumentCreated event.
    /// </summary>
    /// <remarks>
    /// To use this event follow the same steps as the DocumentOpened event.
    /// </remarks>
    /// <param name="sender">The object generating these events.</param>
    /// <param name="e">Event arguments for this event.</param>
    void application_DocumentCreated(object sender,
        DocumentCreatedEventArgs e)
    {
      //If we needed to do something when a document was created, we would do it here.
    }

    /// <summary>
    /// Revit DB applications need to react to the DocumentOpened event.
    /// When the application gets a DocumentOpened event then it should
    /// mark that document as having opened with this application.
    /// The application can also use this event to determine whether 
    /// it needs to register an Updater with this document.
    /// </summary>
    /// <param name="sender">The object generating these events.</param>
    /// <param name="e">Event arguments for this event.</param>
    void application_DocumentOpened(object sender,
            DocumentOpenedEventArgs e)
    {
      Document doc = e.Document;
      // Do not recreate structures for families
      // Family documents are created automatically after the Results Builder
      // started collecting the results of a project in the memory.
      // Because families are loaded (opened and closed) at different stages of the
      // project, if they are processed they can destroy the structures of the analysis
      // for the project.
      // Even, if the RevitDocumentsManager.RegisterDocument function guards against
      // duplicated items, this if statement avoids some code execution.
      if (doc == null || doc.IsFamilyDocument)
      {
        return;
      }
      // Every project document is registered here, whether or not it holds results.
      RevitDocumentsManager.RegisterDocument(doc);

      // Quick way to determine if this document might belong to Results Builder
      if (doc != null)
      {
        var app = doc.Application;
        if (app != null)
        {
          // Schema.Lookup returns null when no schema with this GUID is loaded, and in that case
          // no document can hold this data.
          Schema schema = Schema.Lookup(new Guid(ResultsAccess.ESDataStorageSchemaGUID));
          if (schema != null)
          {
            ExtensibleStorageFilter extensibleFilter = new ExtensibleStorageFilter(schema.GUID);
            FilteredElementCollector dataStorageCollector = new FilteredElementCollector(doc);
            // A single DataStorage element carrying the schema is enough to treat the document as
            // holding results.
            if (dataStorageCollector.WherePasses(extensibleFilter).ToElementIds().Count > 0)
            {
              // No matter in which mode (family, project) save as we re-register the
              // updater when a document is opened.
              RegisterResultsBuilderUpdater();
            }
          }
        }
      }
    }

    /// <summary>
    /// Revit DB applications might need to react to the DocumentClosing event.
    /// </summary>
    /// <remarks>
    /// To use this event follow the same steps as the DocumentOpened event.
    /// </remarks>
    /// <param name="sender">The object generating these events.</param>
    /// <param name="e">Event arguments for this event.</param>
    void application_DocumentClosing(object sender,
            DocumentClosingEventArgs e)
    {
      // We can't do anything here because after this event 
      // some contexts might be gone (views, etc), so any document 
      // update wouldn't work.
    }

    /// <summary>
    /// This application needs to react to the DocumentClosed event.
    /// This is because it might need to update information about
    /// what Updaters are now applicable following the closing of 
    /// a given document.
    /// </summary>
    /// <param name="sender">The object generating these events.</param>
    /// <param name="e">Event arguments for this event.</param>
    void application_DocumentClosed(object sender, DocumentClosedEventArgs e)
    {
      // Revit at this point doesn't have Document access anymore.
      var documentId = ResultsAccess.GetDocumentUniqueId(e.DocumentId);
      // A null id means there is nothing of this document to release.
      if (documentId != null)
        OnCloseDocument(documentId);
    }

    void RevitDocumentsManager_DocumentSavingAs(object sender, RevitDocumentsManagerSaveAsArgs e)
    {
      // Save-as is handled like a close of the document under its old id, dropping its results
      // state and registration.
      OnCloseDocument(e.Guid.ToString());
    }

    void OnCloseDocument(string documentId)
    {
      // Close and save-as both end here. The lock keeps the release of results and the
      // unregistering together, so one call finishes both steps before another begins.
      lock (lockerCloseDocument)
      {
        ResultsAccess.OnCloseDocument(documentId);
        RevitDocumentsManager.UnRegisterDocument(documentId);
      }
    }
  }
}

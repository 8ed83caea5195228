using System;
using System.Linq;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  /// <summary>
  /// Describes different ways of getting results packages
  /// </summary>
  public enum GetType
  {
    /// <summary>
    /// Get all known results packages
    /// </summary>
    All = 0,

    /// <summary>
    /// Get new results packages only
    /// </summary>
    New = 1 
  }

  /// <summary>
  /// Describes different ways of updating results packages
  /// </summary>
  public enum UpdateType
  {
    /// <summary>
    /// Update all properties
    /// </summary>
    All = 0,

    /// <summary>
    /// Update results statuses only
    /// </summary>
    ResultsStatus = 1
  }

  /// <summary>
  /// Describes how synchronous or asynchronous call should be executed.
  /// </summary>
  public enum ControlType
  {
    /// <summary>
    /// Synchronous call.
    /// </summary>
    Sync = 0,

    /// <summary>
    /// Asynchronous call.
    /// </summary>
    Async = 1,
  }

  /// <summary>
  /// Describes type of results package
  /// </summary>
  public enum ResultsPackageProviderType
  {
    /// <summary>
    /// Results package allows for static provide of results.
    /// </summary>
    Static,

    /// <summary>
    /// Results package allows for queryable provide of results.
    /// </summary>
    Queryable
  }

  /// <summary>
  /// These values match Added, Removed and Changed in ChangedAction (0, 1, 2).
  /// </summary>
  public enum ResultsDescriptorsChangedAction
  {
    Added = 0,

    Removed = 1,

    Changed = 2
  }

  /// <summary>
  /// This is the value passed to IResultsProvider.Action. Codes 1 to 4 stop non-blocking work, and
  /// 5 drops results already queried or loaded.
  /// </summary>
  public enum ProviderAction
  {
    /// <summary>
    /// No results change action performed.
    /// </summary>
    None = 0,

    /// <summary>
    /// Break any non-blocking operation.
    /// </summary>
    BreakAsyncAll = 1,
    
    /// <summary>
    /// Break non-blocking get operation.
    /// </summary>
    BreakAsyncGet = 2,

    /// <summary>
    /// Break non-blocking load operation.
    /// </summary>
    BreakAsyncLoad = 3,

    /// <summary>
    /// Break non-blocking query operation.
    /// </summary>
    BreakAsyncQuery = 4,

    /// <summary>
    /// Invalidate all queried and loaded results loaded by results provider.
    /// </summary>
    ProviderResultsInvalidation = 5,
    RemoveDocumentDescriptors = 6,
  }

  /// <summary>
  /// Codes 0 to 2 match ResultsDescriptorsChangedAction. Codes 3 to 7 are numbered explicitly, so
  /// they do not shift if members are reordered.
  /// </summary>
  public enum ChangedAction
  {
    Added = 0,
    
    Removed = 1,
    
    Changed = 2,

    AsyncGetDone = 3, 
    
    AsyncLoadDone = 4, 
    
    AsyncQueryDone = 5, 

    AsyncUpdateDone = 6, 

    ProviderStatus = 7, 
  }

  /// <summary>
  /// Values after Unknown are implicit, 1 to 5 in the listed order.
  /// </summary>
  public enum PackageSizeType
  {
    Unknown = 0,

    Real,

    Compressed,

    RealForDownload,

    CompressedForDownload,

    Estimated
  }

  /// <summary>
  /// New is 0, so an unset state reads as New.
  /// </summary>
  public enum ResultsPackageState
  {
    /// <summary>
    /// Results package new.
    /// </summary>
    New,
    
    /// <summary>
    /// Results package loaded.
    /// </summary>
    Loaded,

    /// <summary>
    /// Results package in the loading process.
    /// </summary>
    Loading
  }

  /// <summary>
  /// Codes 0 to 5 are set explicitly, so changing the order keeps them.
  /// </summary>
  public enum ResultsProviderOperationType
  {
    Sequence = 0,

    Get = 1,
  
    Query = 2,
    
    Load = 3,

    Action = 4,

    Update = 5,
  }

  /// <summary>
  /// Severity rises with value, from Information 0 to Error 2.
  /// </summary>
  public enum ResultsProviderMessageType
  {
    Information = 0,

    Warning = 1,

    Error = 2
  }

  /// <summary>
  /// ResultsNotFound is written without spaces but is still 4, after WebServiceUnavailable 3.
  /// </summary>
  public enum ResultsProviderMessageCode
  {
    None = 0,

    UnknownProblem = 1,

    InternetNotConnected = 2,

    WebServiceUnavailable = 3,

    ResultsNotFound=4
  }

  public enum ResultsProviderMessageOption
  {
    None = 0,

    Break = 1
  }

  /// <summary>
  /// Values are implicit, 0 to 13, with each Begin directly before its End. Inserting a member
  /// renumbers everything after it.
  /// </summary>
  public enum ResultsProviderEventType
  {
    BeginSequence,

    EndSequence,

    BeginGet,

    EndGet,

    BeginUpdate,

    EndUpdate,

    BeginQuery,

    EndQuery,
    
    BeginLoad,

    EndLoad,

    BeginAction,

    EndAction,

    Progress,  
    
    Message,

    // The names that the results access and the remote results give the same events.

    /// <summary>Results descriptors are asked of a document's providers: <see cref="BeginGet"/>.</summary>
    BeginGetDocumentDescriptors = BeginGet,

    /// <summary>The document's results descriptors came back: <see cref="EndGet"/>.</summary>
    EndGetDocumentDescriptors = EndGet,

    /// <summary>An asynchronous request for descriptors is done: <see cref="EndGet"/>.</summary>
    UpdateRequestFinished = EndGet,

    /// <summary>An asynchronous update is done: <see cref="EndUpdate"/>.</summary>
    UpdateFinished = EndUpdate,

    /// <summary>A package's results start loading: <see cref="BeginLoad"/>.</summary>
    LoadStarted = BeginLoad,

    /// <summary>A package's results start loading: <see cref="BeginLoad"/>.</summary>
    BeginLoadPackage = BeginLoad,

    /// <summary>A package's results are loaded: <see cref="EndLoad"/>.</summary>
    LoadFinished = EndLoad,

    /// <summary>A package's results are loaded: <see cref="EndLoad"/>.</summary>
    EndLoadPackage = EndLoad,

    /// <summary>A query of results starts: <see cref="BeginQuery"/>.</summary>
    QueryStarted = BeginQuery,

    /// <summary>A query of results is done: <see cref="EndQuery"/>.</summary>
    QueryFinished = EndQuery,

    /// <summary>An asynchronous query of results is done: <see cref="EndQuery"/>.</summary>
    ActionRequestFinished = EndQuery,

    /// <summary>A provider's action starts: <see cref="BeginAction"/>.</summary>
    PertormActionStarted = BeginAction,

    /// <summary>A provider's action is done: <see cref="EndAction"/>.</summary>
    PertormActionFinished = EndAction
  }
}

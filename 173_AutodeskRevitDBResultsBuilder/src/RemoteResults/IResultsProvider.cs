using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  /// <summary>
  /// Define delegate for event handling.
  /// </summary>
  /// <param name="sender">IResultsProvider object.</param>
  /// <param name="e">Arguments for event.</param>
  public delegate void ResultsChanged(object sender, ResultsChangedEventArgs e);

  /// <summary>
  /// Defines interface for results data provider.
  /// </summary>
  public interface IResultsProvider
  {
    /// <summary>
    /// Provider GUID
    /// </summary>
    Guid GUID { get; }
    
    /// <summary>
    /// Provider name
    /// </summary>
    string Name { get; }
    
    /// <summary>
    /// Provider vendor
    /// </summary>
    string VendorId { get; }
    
    /// <summary>
    /// Provider human readable vendor description
    /// </summary>
    string VendorDescription { get; }
    
    /// <summary>
    /// Get existing results packages of this provider.
    /// </summary>
    /// <param name="type">Type of results get.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    /// <returns>List of results descriptors.</returns>
    List<ResultsPackageDescriptor> Get( GetType type, Document document, 
      ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Update existing results packages of this provider.
    /// </summary>
    /// <param name="updateType">Type of results packages update.</param>
    /// <param name="document">Document.</param>
    /// <param name="descriptors">List of results packages descriptors.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Update( UpdateType updateType, Document document, 
      ICollection<ResultsPackageDescriptor> descriptors, 
      ControlType controlType = ControlType.Sync );
    
    /// <summary>
    /// Query for results.
    /// </summary>
    /// <param name="package">Results package.</param>
    /// <param name="elements">
    /// List of resulted elements or empty list meaning for all resulted elements.
    /// </param>
    /// <param name="loads">
    /// List of loads or empty list meaning for loads defined in results package. 
    /// Usage for this parameter is not defined for per-member packages, i.e. it must be empty.
    /// </param>
    /// <param name="resultsTypes">List of results types.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Query( ResultsPackage package, 
      ICollection<ElementId> elements, 
      ICollection<ElementId> loads, 
      ICollection<LinearResultType> resultsTypes, 
      Document document, ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Query for results.
    /// </summary>
    /// <param name="package">Results package.</param>
    /// <param name="elements">
    /// List of resulted elements or empty list meaning for all resulted elements.
    /// </param>
    /// <param name="loads">
    /// List of loads or empty list meaning for loads defined in results package. 
    /// Usage for this parameter is not defined for per-member packages, i.e. it must be empty.
    /// </param>
    /// <param name="resultsNames">List of results names.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Query( ResultsPackage package, 
      ICollection<ElementId> elements, 
      ICollection<ElementId> loads, 
      ICollection<string> resultsNames, 
      Document document, ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Query for surface results.
    /// </summary>
    /// <param name="package">Results package.</param>
    /// <param name="elements">
    /// List of resulted elements or empty list meaning for all resulted elements.
    /// </param>
    /// <param name="loads">
    /// List of loads or empty list meaning for loads defined in results package. 
    /// Usage for this parameter is not defined for per-member packages, i.e. it must be empty.
    /// </param>
    /// <param name="resultsTypes">List of results types.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Query( ResultsPackage package, 
      ICollection<ElementId> elements, 
      ICollection<ElementId> loads, 
      ICollection<SurfaceResultType> resultsTypes, 
      Document document, ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Query for node results.
    /// </summary>
    /// <param name="package">Results package.</param>
    /// <param name="elements">
    /// List of resulted elements or empty list meaning for all resulted elements.
    /// </param>
    /// <param name="loads">
    /// List of loads or empty list meaning for loads defined in results package.
    /// Usage for this parameter is not defined for per-member packages, i.e. it must be empty.
    /// </param>
    /// <param name="resultsTypes">List of results types.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Query( ResultsPackage package, 
      ICollection<ElementId> elements, 
      ICollection<ElementId> loads, 
      ICollection<NodeResultType> resultsTypes, 
      Document document, ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Loads specified results.
    /// </summary>
    /// <param name="packages">Results packages.</param>
    /// <param name="document">Document.</param>
    /// <param name="controlType">Sync or async call type.</param>
    void Load( ICollection<ResultsPackage> packages, Document document, 
      ControlType controlType = ControlType.Sync );

    /// <summary>
    /// Runs a provider-wide ProviderAction, such as stopping non-blocking Get, Load or Query work
    /// or dropping results already queried or loaded. actionObject defaults to null, so an action
    /// that needs no argument can be passed alone. The result is a plain object, so the caller must
    /// know what each action returns.
    /// </summary>
    object Action( ProviderAction action, object actionObject = null );

    /// <summary>
    /// Tells whether the provider can be reached. ProviderStatus has only Accessible and
    /// Inaccessible, and Accessible is 0, so a status that was never set reads as Accessible.
    /// </summary>
    ProviderStatus Status
    {
      // Read-only here; the provider alone decides its status.
      get;
    }

    /// <summary>
    /// Raised through the ResultsChanged delegate with ResultsChangedEventArgs. The delegate's own
    /// comment gives the IResultsProvider object as sender, so handlers can tell which provider
    /// changed when they listen to more than one.
    /// </summary>
    event ResultsChanged ResultsPackageChanged;
  }
}

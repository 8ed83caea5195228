/*
 * Declares handler signatures for changes to results descriptors, for results provider events, and
 * for a provider's registration and unregistration.
 */
namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  public delegate void ResultsDescriptorsChanged( object sender, ResultsDescriptorsChangedEventArgs e );

  public delegate void ResultsProvidersEvent( object sender, ResultsProviderEventArgs e );

  /// <summary>
  /// Registration and unregistration handlers take the same argument type,
  /// ProvidersManagerEventArgs.
  /// </summary>
  public delegate void ProviderRegistered( object sender, ProvidersManagerEventArgs e );
  
  public delegate void ProviderUnRegistered( object sender, ProvidersManagerEventArgs e );
}

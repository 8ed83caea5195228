namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  /// <summary>
  /// Accessible is 0, so an unset ProviderStatus reads as Accessible.
  /// </summary>
  public enum ProviderStatus
  {
    /// <summary>
    /// Provider is accessible.
    /// </summary>
    Accessible,

    /// <summary>
    /// Provider is inaccessible.
    /// </summary>
    Inaccessible
  }
}

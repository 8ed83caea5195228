using Autodesk.Revit.DB.ExternalService;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  /// <summary>
  /// Defines provider interface for Revit results builder.
  /// </summary>
  public interface IResultsProviderServer : IExternalServer
  {
    /// <summary>
    /// Provides communication channel from client to server.
    /// </summary>
    /// <returns>Always true</returns>
    bool Execute(Document document, IExternalData data);
  }
}

using System;
using Autodesk.Revit.DB.ExternalService;
using System.Windows.Threading;

using Autodesk.Revit.UI;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// Marker data with no members. ResultsChangedServer.Execute recognises it by type and
    /// registers the updater.
    /// </summary>
    class StartUpdater : IExternalData
    {

    }

    /// <summary>
    /// Dispatcher object of the thread that created it, used to marshal provider notifications back to that thread.
    /// </summary>
    class ProviderDispatcher : DispatcherObject
    {
        /// <summary>
        /// The last instance constructed wins. Its creating thread becomes the target for
        /// marshalled provider notifications.
        /// </summary>
        public ProviderDispatcher()
        {
            Current = this;
        }

        public static ProviderDispatcher Current { get; private set; }
    }

    /// <summary>
    /// ResultsChangedServer is the ExternalService to start the external event to notify the provider
    /// that some results has been changed. 
    /// </summary>
    public class ResultsChangedServer : IResultsProviderServer
    {
        public static ExternalServiceId Id = new ExternalServiceId(new Guid("6661389C-2324-4298-A8E6-F84C57648D1C"));

        public string GetDescription()
        {
            return "Results Builder - Results Changed Server";
        }

        public string GetName()
        {
            return "ResultsChangedServer";
        }

        public Guid GetServerId()
        {
            return Id.Guid;
        }

        public ExternalServiceId GetServiceId()
        {
            return ResultsProviderService.Id;
        }

        public string GetVendorId()
        {
            return "JALRANIX";
        }

        /// <summary>
        /// Exceptions from either branch are swallowed and false is returned. For
        /// ResultsChangedServerData, the OnProviderEvent result is returned. Any other data type
        /// does nothing and returns true.
        /// </summary>
        public bool Execute(Document document, IExternalData data)
        {
            try
            {
                if (data is ResultsChangedServerData)
                {
                    ResultsChangedEventArgs args = (data as ResultsChangedServerData).Arguments;
                    return RemoteResultsAccess.OnProviderEvent(args);
                }
                else if (data is StartUpdater)
                {
                    ResultsBuilderApplication.RegisterResultsBuilderUpdater();
                }
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The IExternalData for ResultsChangedServer.
    /// Pass this object to IExternalService.Execute to notify results changed.
    /// </summary>
    public class ResultsChangedServerData : IExternalData
    {
        public ResultsChangedEventArgs Arguments { get; set; }
    }
}

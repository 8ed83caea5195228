using SyneLin.WsLib;

namespace SyneLin.Common
{
    /// <summary>
    /// A report service: it creates a report document from the client's report data, runs the
    /// report's own actions and deletes the report (<see cref="WsDalReport{T, D}"/> calls it).
    /// </summary>
    [WsServiceInterface]
    public interface IWsReport
    {
        /// <summary>Creates the report <paramref name="reportId"/> from the serialized report data.</summary>
        [WsServiceMethod]
        DocumentIdentifierData CreateReport(GuidParam reportId, byte[] data);

        /// <summary>Runs an action of the report by its name.</summary>
        [WsServiceMethod]
        void InvokeAction(StringParam actionName, object[] parameters);

        /// <summary>Deletes the report's documents.</summary>
        [WsServiceMethod]
        void DeleteReport(GuidParam reportId);
    }
}

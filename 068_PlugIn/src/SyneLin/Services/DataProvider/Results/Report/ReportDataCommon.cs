using System.Runtime.Serialization;

namespace SyneLin.Services.DataProvider.Results.Report
{
    /// <summary>
    /// Common base of the plug-in's report requests and report set-ups (section check, internal
    /// forces redistribution, reduction and redistribution, bridge load rating). It is a data
    /// contract so that the derived data contracts can be serialized.
    /// </summary>
    [DataContract]
    public abstract class ReportDataCommon
    {
    }
}

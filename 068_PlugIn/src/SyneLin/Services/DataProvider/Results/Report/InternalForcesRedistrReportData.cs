/*
 * Carries a member identifier, result class id, construction stage and extreme type as report
 * input; DataContract serialization writes only the properties marked DataMember.
 */
using System.Runtime.Serialization;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common.PlugIn;

namespace SyneLin.Services.DataProvider.Results.Report
{
    [DataContract]
    public class InternalForcesRedistrReportData :ReportDataCommon
    {
        [DataMember]
        public ModelItemIdentifier Member { get; set; }
        [DataMember]
        public int ResultClassId { get; set; }
        [DataMember]
        public int SelectedConstructionStage { get; set; }
        [DataMember]
        public TypeExtreme TypeExtreme { get; set; }
    }
}

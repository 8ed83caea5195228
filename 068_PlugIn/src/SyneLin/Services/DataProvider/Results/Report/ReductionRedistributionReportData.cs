/*
 * Holds the same four serialized properties as the internal-forces report data, but as a separate
 * contract type, so each report kind serializes under its own type.
 */
using System.Runtime.Serialization;
using SyneLin.Common.PlugIn;
using FrameModeler.DataProviderService.Data;

namespace SyneLin.Services.DataProvider.Results.Report
{
    [DataContract]
	public class ReductionRedistributionReportData : ReportDataCommon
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

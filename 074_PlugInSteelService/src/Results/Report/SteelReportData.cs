/*
 * Serializable settings for a steel report, declared as a data contract so data-contract
 * serializers can write and read it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using SyneLin.Common.PlugIn;

namespace PlugIn.SteelService.Results.Report
{
    /// <summary>
    /// Only members tagged DataMember are serialized.
    /// </summary>
    [DataContract]
    public class SteelReportData
    {
        [DataMember]
        public TypeResultsDMDG TypeResultsDMDG { get; set; }

        [DataMember]
        public int ActualDesignMember { get; set; }

        [DataMember]
        public ModelItemIdentifier CheckMember { get; set; }

        [DataMember]
        public CheckTypeEN199311 CheckTypeEN199311 { get; set; }

        [DataMember]
        public ResultOutputType ResultOutputType { get; set; }

        [DataMember]
        public ResultsExtreme ResultsExtreme { get; set; }

        /// <summary>
        /// Null unless assigned, since there is no initializer and data-contract deserialization
        /// skips constructors; check it before iterating.
        /// </summary>
        [DataMember]
        public List<ModelItemIdentifier> Selection { get; set; }

        [DataMember]
        public string RequiredCulture { get; set ; }

        [DataMember]
        public bool SummaryWsReport { get ; set ; }
    }
}

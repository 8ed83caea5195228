/*
 * Two serializable report payloads. One carries the whole project, the report type and the
 * requested culture. The other carries the project with the selected design data id, two extreme
 * settings and a low-level stress flag.
 */
using SyneLin.Common;
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    [DataContract]
    public class CssReportData
    {
        public CssReportData()
        {
        }

        [DataMember]
        public CssDataContract MainData { get; set; }

        [DataMember]
        public TypeReport TypeReport { get; set; }

        [DataMember]
        public string RequiredCulture { get; set; }
    }

    [DataContract]
    public class CssResultsReportData
    {
        public CssResultsReportData()
        {
        }

        [DataMember]
        public CssDataContract CssDataContract { get; set; }

        [DataMember]
        public int ActualDesignData { get; set; }

        [DataMember]
        public Extreme ExtremeSetting { get; set; }

        [DataMember]
        public Extreme ExtremeSetting2 { get; set; }

        [DataMember]
        public bool LowLevelStress { get; set; }
    }
}

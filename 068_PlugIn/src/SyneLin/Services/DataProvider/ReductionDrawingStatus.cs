/*
 * Pairs a result-drawing setup with a member-drawing setup in one data contract, so both are
 * serialized and passed together.
 */
using SyneLin.DesignMemberProperty.DataProvider;
using System.Runtime.Serialization;

namespace SyneLin.Services.DataProvider
{
    [DataContract]
    public class ReductionDrawingStatus
    {
        public ReductionDrawingStatus()
        {
        }

        [DataMember]
        public DrawResultSetup DrawResult { get; set; }

        [DataMember]
        public DrawMemberSetup DrawMember { get; set; }
    }
}

/*
 * A cost line given as a share: an id, a name, a cost and a percentage. It lacks the unit cost and
 * weight members and does not implement ICostEstimationItemBase.
 */
using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    public class CostEstimationPercentageItem
    {
        [DataMember]
        public int UniqueId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Cost { get; set; }

        [DataMember]
        public double Percentage { get; set; }
    }
}

/*
 * A cost record for steel with the same members as the bolt record plus PlateThickness. Like the
 * other item records, it serializes both ways and implements ICostEstimationItemBase.
 */
using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    public class CostEstimationItemSteel : ICostEstimationItemBase
    {
        
        [DataMember]
        public int UniqueId { get; set; }

        [DataMember]
        public double UnitCost { get; set; }

        [DataMember]
        public double Cost { get; set; }

        [DataMember]
        public double TotalWeight { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Grade { get; set; }

        [DataMember]
        public double PlateThickness { get; set; }
    }
}

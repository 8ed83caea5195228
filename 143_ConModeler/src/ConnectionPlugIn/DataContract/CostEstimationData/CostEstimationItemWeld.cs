/*
 * A cost record for welds: the shared id, cost, weight and name members, plus throat thickness,
 * plate thickness, leg size and a weld type code. CostEstimationResults uses this one type for
 * both its fillet and butt weld lists.
 */
using System;
using System.Runtime.Serialization;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    public class CostEstimationItemWeld : ICostEstimationItemBase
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
        public double ThroatThickness { get; set; }

        [DataMember]
        public double PlateThickness { get; set; }

        [DataMember]
        public double LegSize { get; set; }

        [DataMember]
        public WeldTypeCode WeldType { get; set; }
    }
}

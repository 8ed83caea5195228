/*
 * A cost record for bolts that can be serialized both as [Serializable] and as a data contract.
 * Like the steel and weld records, it implements ICostEstimationItemBase and has UniqueId,
 * UnitCost, Cost, TotalWeight and Name.
 */
using System;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using System.Runtime.Serialization;
using ConModeler.GeneralDataContract.ConnectionDataContract;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    public class CostEstimationItemBolt : ICostEstimationItemBase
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

        /// <summary>
        /// Grade is stored as a number, not as a name.
        /// </summary>
        [DataMember]
        public double Grade { get; set; }
    }
}

/*
 * Gathers one cost estimate: lists of steel, fillet weld, butt weld and bolt items, a single hole
 * drilling cost, a total and a log message. Both weld lists hold the same item type, so only the
 * list an item sits in tells fillet from butt.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;
using System.Collections;
using SyneLin.Connections.Model;
using ConModeler.GeneralDataContract.ConnectionDataContract;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    [Serializable]
    [DataContract]
    [WsDataRecord]
    public class CostEstimationResults
    {
        [DataMember]
        public IList<CostEstimationItemSteel> SteelCosts { get; set; }

        [DataMember]
        public IList<CostEstimationItemWeld> FilletWeldCosts { get; set; }

        [DataMember]
        public IList<CostEstimationItemWeld> ButtWeldCosts { get; set; }

        [DataMember]
        public IList<CostEstimationItemBolt> BoltCosts { get; set; }

        [DataMember]
        public double HoleDrillingCost { get; set; }

        /// <summary>
        /// The total is a stored value and is not summed from the lists here.
        /// </summary>
        [DataMember]
        public double TotalEstimatedCost { get; set; }

        [DataMember]
        public string LogMessage { get; set; }
    }
}

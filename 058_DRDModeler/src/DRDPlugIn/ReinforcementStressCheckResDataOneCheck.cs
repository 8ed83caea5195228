using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// One stress limitation check of a reinforcement: the stress found, its limit, the SLS model
    /// (by name) it was found in and the reinforcement's unique id.
    /// </summary>
    [DataContract]
    public class ReinforcementStressCheckResDataOneCheck : BaseCheckResData
    {
        [DataMember]
        public double CalculatedValue { get; set; }

        [DataMember]
        public double LimitationValue { get; set; }

        [DataMember]
        public string ModelType { get; set; }

        [DataMember]
        public int WsReinfDataUniqueId { get; set; }
    }
}

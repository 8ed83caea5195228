using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The reinforcement part of a stress limitation check: its extreme check.
    /// </summary>
    [DataContract]
    public class ReinforcementStressCheckResData
    {
        [DataMember]
        public ReinforcementStressCheckResDataOneCheck Extreme { get; set; }
    }
}

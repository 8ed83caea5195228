using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The reinforcement part of a stress limitation check: its one-check results
    /// (one per checked reinforcement item and increment) and the extreme among them.
    /// </summary>
    [DataContract]
    public class ReinforcementStressCheckResData
    {
        [DataMember]
        public ReinforcementStressCheckResDataOneCheck Extreme { get; set; }

        /// <summary>The reinforcement items' one-check results, as the editor's scenes and the check view list them.</summary>
        [DataMember]
        public List<ReinforcementStressCheckResDataOneCheck> Reinforcement { get; set; }
    }
}

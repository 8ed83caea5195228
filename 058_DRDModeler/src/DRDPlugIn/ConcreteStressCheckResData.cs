using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The concrete part of a stress limitation check: its one-check results
    /// (one per checked concrete item and increment) and the extreme among them.
    /// </summary>
    [DataContract]
    public class ConcreteStressCheckResData
    {
        [DataMember]
        public ConcreteStressCheckResDataOneCheck Extreme { get; set; }

        /// <summary>The concrete items' one-check results, as the editor's scenes and the check view list them.</summary>
        [DataMember]
        public List<ConcreteStressCheckResDataOneCheck> Concrete { get; set; }
    }
}

/*
 * Load data that carries the internal forces of members, plus a flag telling whether the load case
 * is used.
 */
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class InternalForceData : BaseLoadData
    {
        public InternalForceData()
        {
            // Forces starts as an empty map, so Forces is not null on an instance built in code.
            this.Forces = new ForcesMap();
        }

        [DataMember]
        public ForcesMap Forces { get; set; }

        [DataMember]
        public bool IsLoadCaseUsed { get; set; }

    }
}

/*
 * Serializable settings of one user-defined forces load case: its type, action, ActiveFor value,
 * description, lists of member and position ids, and a Graphs set of six UserDefinedForcesOneGraph
 * instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SyneLin.WsBase
{
    [DataContract]
    public class UserDefForcesLoadCaseData
    {
        /// <summary>
        /// All three collections start non-null; the default Graphs holds six graphs with BegPos
        /// and EndPos both 0.
        /// </summary>
        public UserDefForcesLoadCaseData()
        {
            Members = new List<int>();
            Positions = new List<int>();

            Graphs = new UserDefinedForcesGraphs();
        }

        [DataMember]
        public int Id { get; set; } //UserDefForceLoadCaseId

        [DataMember]
        public int UserDefForceId { get; set; }

        [DataMember]
        public UserDefinedForcesItemType Type { get; set; }

        [DataMember]
        public UserDefinedForcesItemAction Action { get; set; }

        [DataMember]
        public UserDefForces ActiveFor { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<int> Members { get; set; }

        [DataMember]
        public bool Relative { get; set; }

        [DataMember]
        public PositionRelatedTo RelatedTo { get; set; }

        [DataMember]
        public List<int> Positions { get; set; }// id Positions

        [DataMember]
        public UserDefinedForcesGraphs Graphs { get; set; }
    }
}

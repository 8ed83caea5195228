/*
 * Display settings for the presenter, serialized as a data contract: current task, forces and
 * design data ids, result type, extreme mode and drawing flags.
 */
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    [DataContract]
    public class CssPresenterSetup
    {
        public CssPresenterSetup()
        {
        }

        [DataMember]
        public TaskID ActualTaskID { get; set; }

        [DataMember]
        public int ActualForcesID { get; set; }

        /// <summary>
        /// The result type is stored as a string, not as an enum value.
        /// </summary>
        [DataMember]
        public string ResultType { get; set; }

        [DataMember]
        public Extreme ExtremeSetting { get; set; }

        [DataMember]
        public int ActualDesignDataID { get; set; }

        [DataMember]
        public bool DrawStressPoints { get; set; }

        [DataMember]
        public bool DrawExtremes { get; set; }

        [DataMember]
        public bool DrawMesh { get; set; }

        [DataMember]
        public bool DrawStressPointsValues { get; set; }

        [DataMember]
        public bool ShowLegendTitle { get; set; }
    }
}

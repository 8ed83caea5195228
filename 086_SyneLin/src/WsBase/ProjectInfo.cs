using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
    /// <summary>
    /// A project's identification as a client hands it to its data provider to register the
    /// project's plug-ins; a new one is a project of the first code with no kind set.
    /// </summary>
    [DataContract]
    public class ProjectInfo : IProjectInfo
    {
        [DataMember]
        public NormCode NormCode { get; set; }

        [DataMember]
        public bool IsConcreteProject { get; set; }

        [DataMember]
        public bool IsSteelProject { get; set; }

        [DataMember]
        public bool IsBridgeProject { get; set; }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
    /// <summary>The documents that the report assembler joins into one report, in their order.</summary>
    [DataContract]
    public class WsReportAssemblerData
    {
        [DataMember]
        public List<DocumentIdentifierData> DocumentIdentifiers { get; set; }
    }
}

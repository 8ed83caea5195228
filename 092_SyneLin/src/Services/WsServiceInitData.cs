using System.Runtime.Serialization;

namespace SyneLin.Services
{
    /// <summary>
    /// What a client sends a Ws service when it opens it: the project, the service's own init
    /// data, the application and sub-application, the culture the client wants, and the storage's
    /// security token.
    /// </summary>
    [DataContract]
    public class WsServiceInitData<D> where D : class
    {
        [DataMember]
        public string ProjectId { get; set; }

        [DataMember]
        public D ServiceInitData { get; set; }

        [DataMember]
        public string AppName { get; set; }

        [DataMember]
        public string SubApp { get; set; }

        [DataMember]
        public string RequiredCulture { get; set; }

        [DataMember]
        public string Token { get; set; }
    }
}

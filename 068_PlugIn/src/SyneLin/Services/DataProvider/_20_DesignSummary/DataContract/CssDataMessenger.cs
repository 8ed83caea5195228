/*
 * Serializable data contract that carries a cross-section with a message and a success flag, so
 * one reply reports both the data and the outcome.
 */
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;

namespace SyneLin.Services.DataProvider._20_DesignSummary.DataContract
{
    [DataContract]
    public class CssDataMessenger
    {
        public CssDataMessenger()
        { }

        [DataMember]
        public CrossSectionData CrossSection { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }
    }
}

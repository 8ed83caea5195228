using System;
using System.Xml.Linq;

namespace SyneLin.WsBase.CommunicationSupport
{
    /// <summary>
    /// Reads the solver's progress messages from the pipe: each is one XML element named after
    /// its kind, whose child elements (in the message's namespace) carry the values.
    /// </summary>
    public static class WsMessageHelper
    {
        public static XElement CreateWsPercentMessage(string messageXml) => Create(messageXml, "WsPercentMessage");

        public static XElement CreateWsOptimizationPercentMessage(string messageXml) => Create(messageXml, "WsOptimizationPercentMessage");

        public static XElement CreateWsCheckOptimizationMessage(string messageXml) => Create(messageXml, "WsCheckOptimizationMessage");

        public static XElement CreateWsActualLoadMessage(string messageXml) => Create(messageXml, "WsActualLoadMessage");

        public static XElement CreateWsLoadLevelMessage(string messageXml) => Create(messageXml, "WsLoadLevelMessage");

        public static XElement CreateWsLastConvergedLoadMessage(string messageXml) => Create(messageXml, "WsLastConvergedLoadMessage");

        public static XElement CreateWsLoadCaseIndexMessage(string messageXml) => Create(messageXml, "WsLoadCaseIndexMessage");

        public static XElement CreateWsLpaStateMessage(string messageXml) => Create(messageXml, "WsLpaStateMessage");

        public static XElement CreateWsLVolumeMessage(string messageXml) => Create(messageXml, "WsVolumeMessage");

        /// <summary>The message parsed; one of another kind is refused.</summary>
        private static XElement Create(string messageXml, string messageName)
        {
            XElement message = XElement.Parse(messageXml);
            if (message.Name.LocalName != messageName)
            {
                throw new FormatException(string.Format("The message is a {0}, not a {1}.", message.Name.LocalName, messageName));
            }

            return message;
        }
    }
}

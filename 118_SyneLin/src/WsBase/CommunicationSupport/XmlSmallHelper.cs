using System;
using System.Linq;
using System.Xml.Linq;

namespace SyneLin.WsBase.CommunicationSupport
{
    /// <summary>
    /// Small reads of the solver's pipe messages (one XML element a line) that need no full parse.
    /// </summary>
    public static class XmlSmallHelper
    {
        /// <summary>
        /// Whether the message's root element is named <paramref name="messageName"/> (any
        /// namespace prefix), read from the text of its start tag.
        /// </summary>
        public static bool SimpleMessageFilter(string messageXml, string messageName)
        {
            if (string.IsNullOrEmpty(messageXml) || string.IsNullOrEmpty(messageName))
            {
                return false;
            }

            int start = 0;
            while (true)
            {
                start = messageXml.IndexOf('<', start);
                if (start < 0 || start + 1 >= messageXml.Length)
                {
                    return false;
                }

                char next = messageXml[start + 1];
                if (next != '?' && next != '!')
                {
                    break;
                }

                start++;
            }

            int end = start + 1;
            while (end < messageXml.Length && !char.IsWhiteSpace(messageXml[end]) && messageXml[end] != '>' && messageXml[end] != '/')
            {
                end++;
            }

            string name = messageXml.Substring(start + 1, end - start - 1);
            int colon = name.IndexOf(':');
            if (colon >= 0)
            {
                name = name.Substring(colon + 1);
            }

            return string.Equals(name, messageName, StringComparison.Ordinal);
        }

        /// <summary>
        /// The message's first value: its first element that holds no other element (the
        /// message itself when it holds none).
        /// </summary>
        public static XElement FirstValue(this XElement message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            return message.DescendantsAndSelf().First(e => !e.HasElements);
        }
    }
}

/*
 * Remaps the numeric ids inside a connection's XML code-item sequence through an old-to-new id
 * table, and deserializes JSON that uses camel-case property names. ReplaceOperationsId loads the
 * XML, visits each /Connection/CodeItems/Item, rewrites its Id and OwnerId attributes and every Id
 * on its ElementIDs/ID children when that id is a key in the table, then serializes the whole
 * document back to text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SyneLin.Connections
{
    public static class ConDesignItemTools
    {
        #region Sequences where ids are replaced by new ids
        /// <summary>
        /// Set all operation id in xml sequence
        /// </summary>
        /// <param name="sequenceInXml">XML sequence</param>
        /// <param name="conversionTable">IdTable</param>
        /// <returns>Altered XML sequence</returns>
        public static StringBuilder ReplaceOperationsId(string sequenceInXml, Dictionary<int, int> conversionTable, int actualOperationId = 0)
        {
            // Stays null for null or blank input, and a StringBuilder built from null is empty, so
            // such input returns an empty builder.
            string sequenceOutput = null;
            if (!string.IsNullOrWhiteSpace(sequenceInXml))
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external resources such as DTDs referenced by the XML are not
                // fetched during load.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(sequenceInXml);
                XmlNodeList nodes = xmlDoc.SelectNodes("/Connection/CodeItems/Item");
                foreach (XmlNode node in nodes)
                {
                    XmlNode idAtt = node.Attributes.GetNamedItem("Id");
                    if (idAtt != null)
                    {
                        // int.Parse throws on a non-numeric value; ids absent from the table are
                        // left as they are, so with table {5:12} Id="5" becomes "12" and Id="7"
                        // stays "7".
                        int id = int.Parse(idAtt.Value);
                        if (conversionTable.ContainsKey(id))
                        {
                            idAtt.Value = conversionTable[id].ToString();
                        }
                    }

                    XmlNode ownerId = node.Attributes.GetNamedItem("OwnerId");
                    if (ownerId != null)
                    {
                        int id = int.Parse(ownerId.Value);
                        if (conversionTable.ContainsKey(id))
                        {
                            ownerId.Value = conversionTable[id].ToString();
                        }
                    }

                    // The [@Id] predicate keeps only ID elements that carry an Id attribute, so
                    // the lookup below always finds one.
                    XmlNodeList elements = node.SelectNodes("ElementIDs/ID[@Id]");
                    foreach (XmlNode element in elements)
                    {
                        XmlNode elementIdAtt = element.Attributes.GetNamedItem("Id");
                        int elementId = int.Parse(elementIdAtt.Value);
                        if (conversionTable.ContainsKey(elementId))
                        {
                            elementIdAtt.Value = conversionTable[elementId].ToString();
                        }
                    }
                }

                using (var stringWriter = new StringWriter())
                using (var xmlTextWriter = XmlWriter.Create(stringWriter))
                {
                    xmlDoc.WriteTo(xmlTextWriter);
                    // The writer can hold output in a buffer, so it is flushed before the
                    // StringWriter's text is read.
                    xmlTextWriter.Flush();
                    sequenceOutput = stringWriter.GetStringBuilder().ToString();
                }
            }

            return new StringBuilder(sequenceOutput);
        }
        #endregion

        public static T DeserializeObjectFromJSON<T>(string json)
        {
            // The camel-case resolver lets JSON keys such as "ownerId" map to a property named
            // OwnerId.
            var settings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Formatting = Newtonsoft.Json.Formatting.None
            };

            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}

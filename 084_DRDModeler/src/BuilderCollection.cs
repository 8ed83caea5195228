using System.Xml;
using System.Xml.Serialization;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: deserializes an object from an XML reader.</summary>
    internal static class BuilderCollection
    {
        internal static object QuotePlugin(XmlSerializer serializer, XmlReader reader)
        {
            return serializer.Deserialize(reader);
        }
    }
}

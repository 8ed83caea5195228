using System.Xml.Serialization;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: an XML serializer of a type.</summary>
    internal static class AssemblyConverter
    {
        internal static XmlSerializer QuotePlugin(System.Type type)
        {
            return new XmlSerializer(type);
        }
    }
}

using System.IO;
using System.Xml.Serialization;

namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: serializes an object to a writer.</summary>
    internal static class ToolbarDictionary
    {
        internal static void QuotePlugin(XmlSerializer serializer, TextWriter writer, object value)
        {
            serializer.Serialize(writer, value);
        }
    }
}

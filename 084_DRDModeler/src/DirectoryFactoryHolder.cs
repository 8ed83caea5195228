using System.IO;
using System.Xml;

namespace DRDModeler
{
    /// <summary>
    /// The holder call of <see cref="DirectoryFactory"/> (declared in Directory.cs with its field only), given to it as a
    /// static extension member: an XML reader over a text reader.
    /// </summary>
    internal static class DirectoryFactoryHolder
    {
        extension(DirectoryFactory)
        {
            internal static XmlReader QuotePlugin(TextReader reader)
            {
                return XmlReader.Create(reader);
            }
        }
    }
}

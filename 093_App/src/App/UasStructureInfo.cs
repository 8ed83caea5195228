using System.IO;
using System.Xml.Serialization;

namespace App
{
    /// <summary>
    /// Reads the open model (IOM) that an analysis program's link hands over.
    /// </summary>
    internal static class UasStructureInfo
    {
        /// <summary>
        /// The open model written as XML in the stream (the stream is left open).
        /// </summary>
        internal static SyneLin.OpenModel.OpenModel ReadOpenModelFromStream(Stream stream)
        {
            return (SyneLin.OpenModel.OpenModel)new XmlSerializer(typeof(SyneLin.OpenModel.OpenModel)).Deserialize(stream);
        }
    }
}

/*
 * Holds four string conversion dictionaries, one each for members, 3D points, cross sections and
 * materials, and is marked serializable; the parameterless constructor fills them through Init.
 */
using PrideZa.Plugin;

namespace SAP2000v21PlugIn_PrideZa
{
    [System.Serializable]
    public class ConversionTable
    {
        public ConversionDictionaryString TableMembers { get; set; }
        public ConversionDictionaryString TablePoints3D { get; set; }
        public ConversionDictionaryString TableCrossSection { get; set; }
        public ConversionDictionaryString TableMaterials { get; set; }

        public ConversionTable()
        {
            Init();
        }

        public ConversionTable(string sourceProjectPathInp)
        {
        }

        /// <summary>
        /// Replaces all four dictionaries with new empty ones, so calling it again discards any
        /// entries already stored.
        /// </summary>
        internal void Init()
        {
            TableMembers = new ConversionDictionaryString();
            TablePoints3D = new ConversionDictionaryString();
            TableCrossSection = new ConversionDictionaryString();
            TableMaterials = new ConversionDictionaryString();
        }
    }
}

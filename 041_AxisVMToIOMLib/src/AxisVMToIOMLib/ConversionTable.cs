/*
 * Groups three conversion dictionaries so that converters can share one mapping object.
 * Cross-sections and load cases use the string-typed dictionary and materials use the int-typed
 * one.
 */
namespace AxisVMToIOMLib
{
    public class ConversionTable
    {
        PrideZa.Plugin.ConversionDictionaryString tableCrossSection;
        PrideZa.Plugin.ConversionDictionaryString tableLoadCases;
        PrideZa.Plugin.ConversionDictionaryInt tableMaterials;

        public PrideZa.Plugin.ConversionDictionaryString TableCrossSection
        {
            get => tableCrossSection;
            // The setter stores whatever it is given, including null, and replaces the dictionary
            // instead of merging into it.
            set
            {
                tableCrossSection = value;
            }
        }

        public PrideZa.Plugin.ConversionDictionaryString TableLoadCases
        {
            get => tableLoadCases;
            set
            {
                tableLoadCases = value;
            }
        }

        public PrideZa.Plugin.ConversionDictionaryInt TableMaterials
        {
            get => tableMaterials;
            set
            {
                tableMaterials = value;
            }
        }

        public ConversionTable()
        {
            Init();
        }

        /// <summary>
        /// Replaces all three tables with new empty dictionaries and drops anything assigned
        /// earlier. Because the constructor calls it, the getters return non-null tables until a
        /// setter assigns null.
        /// </summary>
        public void Init()
        {
            tableCrossSection = new PrideZa.Plugin.ConversionDictionaryString();
            tableLoadCases = new PrideZa.Plugin.ConversionDictionaryString();
            tableMaterials = new PrideZa.Plugin.ConversionDictionaryInt();
        }
    }
}

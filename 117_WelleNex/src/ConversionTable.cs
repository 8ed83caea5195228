namespace WelleNex
{
    /// <summary>
    /// The STAAD.Pro link's conversion table (STAAD names to open model ids): the same four
    /// tables as the SAP2000 link's, whose class it is; its XML type is named apart from the base's,
    /// which the serializer also maps.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType("StaadProConversionTable")]
    public class ConversionTable : SAP2000v21PlugIn_PrideZa.ConversionTable
    {
    }
}

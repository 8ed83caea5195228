/*
 * Defines haunch conversion records, each holding an Id and a list of span entries with begin and
 * end cross-section ids for the data side and the object side, plus a conversion table keyed by
 * int.
 */
using System.Collections.Generic;

namespace GALVENO.StructModel.Conversion
{
    public class SENHaunchSpanData
    {
        public int CssIdBegData { get; set; }
        public int CssIdEndData { get; set; }
        public int CssIdBegObject { get; set; }
        public int CssIdEndObject { get; set; }    
    }
    public class SENHaunchDataConversion
    {
        public int Id { get; set; }
        public IList<SENHaunchSpanData> SpanDataList { get; set; }
    }

    public class SENHaunchDataConversionTable : ConversionTableBase<int, object>, ISENHaunchDataConversionTable
	{
		/// <summary>
		/// The Perst storage is only forwarded to ConversionTableBase.
		/// </summary>
		public SENHaunchDataConversionTable(Perst.Storage storage) : base(storage)
		{
        }
    }
}

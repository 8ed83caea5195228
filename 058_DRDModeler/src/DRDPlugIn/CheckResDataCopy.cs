namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The check results' <c>CopyFrom</c>, which the result wrappers' Copy calls on the data they
    /// hold: all the result's values, those of its kind too, through <see cref="SyneLin.Common.MyUnitConvertUtil"/>.
    /// </summary>
    public static class CheckResDataCopy
    {
        /// <summary>Takes over every value of <paramref name="from"/>.</summary>
        public static void CopyFrom<T>(this T to, T from) where T : BaseCheckResData
        {
            SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from, to);
        }
    }
}

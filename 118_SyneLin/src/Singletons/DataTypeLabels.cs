/*
 * Maps four result data types to labels fetched from ResourceStrings, and builds title and
 * description strings by passing a fixed resource text and that label to Marker066.Combine.
 */
namespace Singletons
{
    using SyneLin.DRDesignCalculator.Result;
	internal static class DataTypeLabels
    {
        /// <summary>
        /// Each property calls ResourceStrings.GetText on every access, so the text is fetched anew
        /// on each call rather than kept.
        /// </summary>
        private static string BondLabel { get { return ResourceStrings.GetText(0x52A); } }
        private static string BondLimitLabel { get { return ResourceStrings.GetText(0x52F); } }
        private static string TensionStiffeningLabel { get { return ResourceStrings.GetText(0x534); } }
        private static string StirrupsGroupLabel { get { return ResourceStrings.GetText(0x539); } }
        
        internal static string GetTitle(SyneLin.DRDesignCalculator.Result.DataType dataType )
        {
            return Marker066.Combine(ResourceStrings.GetText(0x53E) , GetLabel(dataType) );
        }

        internal static string GetDescription(SyneLin.DRDesignCalculator.Result.DataType dataType )
        {
            return Marker066.Combine(ResourceStrings.GetText(0x541) , GetLabel(dataType) );
        }

        /// <summary>
        /// Any value outside the four handled cases, including an undefined cast integer, throws
        /// the exception from Holder062.CreateException, which GetTitle and GetDescription pass on
        /// to their callers.
        /// </summary>
        internal static string GetLabel(SyneLin.DRDesignCalculator.Result.DataType dataType )
		{
			switch (dataType )
			{
				case SyneLin.DRDesignCalculator.Result.DataType.Bond:
					return BondLabel;
				case SyneLin.DRDesignCalculator.Result.DataType.BondLimit:
					return BondLimitLabel;
				case SyneLin.DRDesignCalculator.Result.DataType.TensionStiffening:
					return TensionStiffeningLabel;
				case SyneLin.DRDesignCalculator.Result.DataType.StirrupsGroup:
					return StirrupsGroupLabel;
				default:
					throw Holder062.CreateException();
			}
		}
	}
}

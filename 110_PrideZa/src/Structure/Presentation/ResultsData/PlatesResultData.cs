/*
 * Holds the plate result rows and design rows from PlateResultDataBuilder exactly as passed in,
 * without enumerating them.
 */
using System.Collections.Generic;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public sealed class PlatesResultData
    {
        public PlatesResultData(IEnumerable<PlateResultData> plateResults, IEnumerable<PlateDesignData> designData)
        {
            PlateResults = plateResults;
            DesignData = designData;
        }

        public IEnumerable<PlateDesignData> DesignData { get; }

        public IEnumerable<PlateResultData> PlateResults { get; }
    }
}

/*
 * Builds one row per shape for each load case from StabilityAnalysisResults.EigenValues, keeping
 * the shape key and its factor.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public class EigenValueData
    {
        public EigenValueData()
        {
        }

        public int LoadId { get; internal set; }

        public string Load { get; internal set; }

        public int Shape { get; internal set; }

        public double Factor { get; internal set; }
    }

    public static class EigenValueDataBuilder
    {
        public static IEnumerable<EigenValueData> Create(StabilityAnalysisResults results, IDictionary<int, string> loadCasesNames)
        {
            // Six per load case is only a starting capacity; more or fewer shapes still fit.
            var l = new List<EigenValueData>(results.EigenValues.Count * 6);
            foreach (var load in results.EigenValues)
            {
                var loadId = load.Key;
                var loadData = load.Value
                    .Select(i => new EigenValueData { LoadId = loadId, Shape = i.Key, Factor = i.Value })
                    .ToArray();
                // Only the first row of each load case gets the name, and the rest keep Load null.
                // A load case with no shapes throws IndexOutOfRangeException, and an id missing
                // from the names throws KeyNotFoundException.
                loadData [0].Load = loadCasesNames[load.Key];
                l.AddRange(loadData);
            }
            return l;
        }

    }
}

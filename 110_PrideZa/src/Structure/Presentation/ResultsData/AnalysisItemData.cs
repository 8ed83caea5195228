/*
 * Turns analysis results into one display item per load case and picks one item out of a set of
 * them. Create copies the load case id, message, applied load percentage and the three sums from
 * each result, takes the name from the supplied dictionary and derives Status from the percentage.
 * Items compare equal by load case id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Common.UnitConverters;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public sealed class AnalysisItemData
    {
        public AnalysisItemData()
        {
        }

        public int LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public bool? Status { get; set; }

        /// <summary>The state of the check: its Status, null while it has none.</summary>
        public bool? State => this.Status;

        public double Value { get; set; }

        /// <summary>The applied load percentage (Value) under the name 051's analysis view model orders the items by.</summary>
        public double Ratio => this.Value;

        public string Message { get; set; }

        public double SumX { get; set; }

        public double SumY { get; set; }

        public double SumZ { get; set; }

        /// <summary>
        /// Two items of the same load case are equal even when their values or messages differ;
        /// GetHashCode returns that same id, so hashing agrees with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            AnalysisItemData item = obj as AnalysisItemData;
            if (item == null)
            {
                return false;
            }
            return item.LoadCaseId == this.LoadCaseId;
        }

        public override int GetHashCode()
        {
            return LoadCaseId;
        }
    }

    public static class AnalysisItemDataBuilder
    {
        /// <summary>
        /// The Select runs lazily: names are looked up only when the result is enumerated, a
        /// missing load case id throws KeyNotFoundException at that point, and each enumeration
        /// builds new items.
        /// </summary>
        public static IEnumerable<AnalysisItemData> Create(IEnumerable<AnalysisResult> analysis, IDictionary<int, string> loadCaseNames)
        {
            return analysis
                .Select(a => new AnalysisItemData
                {
                    LoadCaseId = a.LoadCaseId,
                    LoadCaseName = loadCaseNames[a.LoadCaseId],
                    Message = a.Message,
                    Status = GetStatus(a.AppliedLoadPercentage),
                    Value = a.AppliedLoadPercentage,
                    SumX = a.Sum.DirectionX,
                    SumY = a.Sum.DirectionY,
                    SumZ = a.Sum.DirectionZ
                });
        }

        /// <summary>
        /// Ranks the items by Value through MinByOrDefault, handing it 1e-10 as its extra argument.
        /// </summary>
        public static AnalysisItemData Extreme(this IEnumerable<AnalysisItemData> source)
        {
            return source.MinByOrDefault(i => i.Value, 1e-10);
        }

        /// <summary>
        /// True only when the value rounds to 1.000 at three decimals: 0.9996 gives 999.6, which
        /// rounds to 1000, so true; 0.9994 gives 999, so false; values clearly above 1.0005 are
        /// false too.
        /// </summary>
        private static bool GetStatus(double value)
        {
            return ((int)Math.Round(value * 1000)) == 1000;
        }

        private static string FormatCheckValue(double value)
        {
            if (value < 0)
            {
                return string.Empty;
            }
            var converter = new CheckValueConverter();
            var valueString = converter.Convert(value, typeof(string), "default", null);
            var signString = converter.Convert(value, typeof(string), "signOnly", null);
            return string.Format("{0} {1}", valueString, signString);
        }

        private static string FormatTooltip(string loadCaseName, string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return null;
            }
            return loadCaseName + ": " + message;
        }
    }
}

/*
 * Fills a worksheet with one row for each result position of the one-dimensional result elements
 * that belong to the given reinforcements, using the stress limitation check values for its
 * columns. Column keys are grouped by result type. Each target's elements are then collected per
 * type, keeping only elements whose Id appears as a positive value in the first non-linear
 * result's element map. Rows come from walking the first collected type and reading every other
 * type at the same list index and value index, so all per-type lists must line up in length and
 * order.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Needs at least one entry in nonLinearResults, since First throws on an empty sequence.
		/// When the check values are null, only the sheet name is set.
		/// </summary>
		private void WriteStressValues(ExcelSheet worksheet, IEnumerable<IReinforcement2D> targets, StressLimitationCheckValue1D stressLimitationCheckValues)
		{
			worksheet.Name = ResourceStrings.GetText(8116);
			if (stressLimitationCheckValues == null)
			{
				return;
			}
			// The header row is written before the column and result checks, so any later early
			// return leaves a sheet holding only these six headings.
			worksheet.Cells[1, 1].Content = ResourceStrings.GetText(2257);
			worksheet.Cells[1, 2].Content = ResourceStrings.GetText(2248);
			worksheet.Cells[1, 3].Content = ResourceStrings.GetText(3204);
			worksheet.Cells[1, 4].Content = ResourceStrings.GetText(8161);
			worksheet.Cells[1, 5].Content = ResourceStrings.GetText(8166);
			worksheet.Cells[1, 6].Content = ResourceStrings.GetText(8179);
			int row = 1;
			// Keeps the map's values that are greater than zero; result elements are later matched
			// against these values by their Id.
			List<int> positiveIds = (from kvp in this.nonLinearResults.First<IDRDResultNonLinear>().ResultElements1D
			where kvp.Value > 0
			select kvp.Value).ToList<int>();
			IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> stressLimitationColumns = stressLimitationCheckValues.ColumnKeys;
			if (stressLimitationColumns == null || stressLimitationColumns.Count == 0)
			{
				return;
			}
			List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> actualTransForm = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
			// Regroups the column keys by result type, so each type is searched once per target;
			// each group keeps the column key with its integer index.
			foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> groupItem in from kvp in stressLimitationColumns
			group kvp by kvp.Value.Item1)
			{
				IList<Tuple<string, int>> indexesPerType = new List<Tuple<string, int>>();
				using (IEnumerator<KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> columnEnumerator = groupItem.GetEnumerator())
				{
					while (columnEnumerator.MoveNext())
					{
						KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> column = columnEnumerator.Current;
						indexesPerType.Add(Tuple.Create<string, int>(column.Key, column.Value.Item2));
					}
				}
				Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> actualGroupItem = Tuple.Create<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>(groupItem.Key, indexesPerType);
				actualTransForm.Add(actualGroupItem);
			}
			Dictionary<ResultElement1DReader.ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>> columnCountStored = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>>();
			foreach (IReinforcement2D target in targets)
			{
				foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> typeColumns in actualTransForm)
				{
					IEnumerable<ResultElement1D> resultsPerRFI = ResultOutputMakerXls.FindResultElements1D(this.nonLinearResults.First<IDRDResultNonLinear>(), typeColumns.Item1, target, this.Increment);
					// A null search result skips this type for this target, so the target adds
					// nothing to that type's list.
					IEnumerable<ResultElement1D> result1DResults = (resultsPerRFI != null) ? resultsPerRFI.Where((r) => r != null && positiveIds.Contains(r.Id)) : null;
					if (result1DResults != null)
					{
						List<Tuple<IReinforcement2D, ResultElement1D>> matchingResult1DResults;
						// Lists are created lazily, so a type becomes a key once any target
						// returned a result set for it, even an empty one.
						if (!columnCountStored.TryGetValue(typeColumns.Item1, out matchingResult1DResults))
						{
							matchingResult1DResults = new List<Tuple<IReinforcement2D, ResultElement1D>>();
							columnCountStored[typeColumns.Item1] = matchingResult1DResults;
						}
						foreach (ResultElement1D result1D in result1DResults)
						{
							matchingResult1DResults.Add(Tuple.Create<IReinforcement2D, ResultElement1D>(target, result1D));
						}
					}
				}
			}
			IDRModel2D rfiOwner = this.nonLinearResults.First<IDRDResultNonLinear>().Model;
			if (columnCountStored.Count == 0)
			{
				return;
			}
			ResultElement1DReader.ResultType firstResultType = columnCountStored.Keys.First<ResultElement1DReader.ResultType>();
			// Example: if the first type holds 2 pairs whose elements each have 3 values, rows 2
			// to 7 are written.
			for (int i = 0; i < columnCountStored[firstResultType].Count; i++)
			{
				Tuple<IReinforcement2D, ResultElement1D> pair = columnCountStored[firstResultType][i];
				IReinforcement2D rfi = pair.Item1;
				int numRf = rfi.Number;
				for (int j = 0; j < pair.Item2.Values.Length; j++)
				{
					IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> valuesPerType = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
					foreach (ResultElement1DReader.ResultType res in columnCountStored.Keys)
					{
						// Types are paired only by the indexes i and j, so a shorter list or value
						// array in another type throws here.
						valuesPerType[res] = columnCountStored[res][i].Item2.Values[j];
					}
					double ratio = ResultOutputMakerXls.FindStressLimitationRatio(stressLimitationCheckValues, valuesPerType, rfi, rfiOwner, this.nonLinearResults.First<IDRDResultNonLinear>().Model.Reinforcements2D);
					// Row starts at 1, so incrementing before writing puts the first data row
					// directly under the headings.
					row++;
					worksheet.Cells[row, 1].Value = ResultOutputMakerXls.ConvertPoint(pair.Item2.Values[j].Position);
					// A null or empty reinforcement name is written as an empty string.
					worksheet.Cells[row, 2].Content = (string.IsNullOrEmpty(rfi.Name) ? "" : rfi.Name);
					// Columns 3 to 6 go through SetCellIfPresent, using localized texts as keys
					// into CheckValues; these lookups do not change with row, position or
					// reinforcement.
					SetCellIfPresent(worksheet.Cells[row, 3], stressLimitationCheckValues.CheckValues, ResourceStrings.GetText(3204));
					SetCellIfPresent(worksheet.Cells[row, 4], stressLimitationCheckValues.CheckValues, ResourceStrings.GetText(8202));
					SetCellIfPresent(worksheet.Cells[row, 5], stressLimitationCheckValues.CheckValues, ResourceStrings.GetText(8215));
					SetCellIfPresent(worksheet.Cells[row, 6], stressLimitationCheckValues.CheckValues, ResourceStrings.GetText(8236));
				}
			}
		}
	}
}

/*
 * Fills an Excel sheet with the results of a reinforcement compression stress limitation check,
 * one row per loading, reinforcement result and result position. For each loading it gathers the
 * 1D check results of every reinforcement for each result type the check asks for. It then walks
 * the positions of the first result type, passes the matching positions of all types to the
 * check's Evaluate, and copies the check values that Evaluate produced into the row. Rows of
 * different loadings are interleaved, so consecutive rows show the same position under successive
 * loadings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    using static ResultElement1DReader;

    public partial class ResultOutputMakerXls
    {
        private void WriteReinforcementResults(string nameFromXml, IDRDResultNonLinear drR, ExcelSheet appOut, IEnumerable<IReinforcement2D> reinL, StressLimitationCheckValue1D valueLimitStressCompression)
        {
            // The sheet is named even when no check is given; a blank name falls back to a
            // resource text.
            appOut.name = string.IsNullOrWhiteSpace(nameFromXml) ? ResourceStrings.GetText(8116) : nameFromXml;
            if (valueLimitStressCompression == null) return;
            appOut.a1Body[1, 1].value = ResourceStrings.GetText(2257);
            appOut.a1Body[1, 2].value = ResourceStrings.GetText(2248);
            appOut.a1Body[1, 3].value = ResourceStrings.GetText(3912);
            appOut.a1Body[1, 4].value = ResourceStrings.GetText(3927);
            appOut.a1Body[1, 5].value = ResourceStrings.GetText(3204);
            appOut.a1Body[1, 6].value = ResourceStrings.GetText(8161);
            appOut.a1Body[1, 7].value = ResourceStrings.GetText(8166);
            appOut.a1Body[1, 8].value = ResourceStrings.GetText(8179);

            int in_row = 1;
            int xnum = drR.LoadingCount();
            var loads = drR.Loads().ToList();

            List<int> mapFrom2DtoStressIndex = drR.ReinforcedConcrete2D.Reinforcements2D.Where(x => x.Value >= 0).Select(x => x.Value).ToList();
            var dict = valueLimitStressCompression.ResultTypes;
            // Without result types there is nothing to evaluate, so the sheet keeps only its
            // header row.
            if (dict == null || dict.Count() == 0) return;

            int origIndexInRow = in_row;
            for (int x1 = 0; x1 < xnum; x1++)
            {
                double od = loads[x1];
                string FV_NR = GetSubCaseLabel(drR.GetSubCaseType(x1));
                // Row 1 holds the header, so loading x1 starts at row x1 + 2.
                in_row = origIndexInRow + x1 + 1;

                List<Tuple<ResultType, IList<Tuple<string, int>>>> allAndExisting = new List<Tuple<ResultType, IList<Tuple<string, int>>>>();

                // ResultTypes values pair a ResultType with an int; grouping by the ResultType
                // gives one entry per distinct type, and only that type is used below.
                var grouped = dict.GroupBy(kvp => kvp.Value.Item1);
                foreach (var item in grouped)
                {
                    IList<Tuple<string, int>> l = new List<Tuple<string, int>>();
                    foreach(var comb in item)
                    {
                        l.Add(Tuple.Create(comb.Key, comb.Value.Item2));
                    }
                    Tuple<ResultType, IList<Tuple<string, int>>> line = Tuple.Create(item.Key, l);
                    allAndExisting.Add(line);
                }

                var results = new Dictionary<ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>>();
                //cache results
                foreach (var req in reinL)
                {
                    foreach (var pair in allAndExisting)
                    {
                        var dictResults = drR.GetResults1DChecks(pair.Item1, req, x1);
                        // A null result set skips this reinforcement for this type, and null
                        // elements inside a set are dropped.
                        IEnumerable<ResultElement1D> resultsList = dictResults != null ? dictResults.Where(x => x != null) : null;
                        if (resultsList != null)
                        {
                            // Each type's list grows across all reinforcements in reinL order, so
                            // an index names the same reinforcement and element in every type only
                            // if each type returns the same number of results per reinforcement.
                            if (!results.TryGetValue(pair.Item1, out var resultAllReinforcements))
                            {
                                resultAllReinforcements = new List<Tuple<IReinforcement2D, ResultElement1D>>();
                                results.Add(pair.Item1, resultAllReinforcements);
                            }
                            foreach (var res in resultsList)
                            {
                                resultAllReinforcements.Add(new Tuple<IReinforcement2D, ResultElement1D>(req, res));
                            }
                        }
                    }
                }

                var concrete = drR.ReinforcedConcrete2D;
                // A loading with no results leaves its rows empty.
                if (results.Count == 0) continue;
                // The first type's list sets how many reinforcement results are written; the other
                // types are read at the same indices.
                var currentResultType = results.Keys.First();
                for (int iReinList = 0; iReinList < results[currentResultType].Count; iReinList++)
                {
                    var combination = results[currentResultType][iReinList];
                    var reinf = combination.Item1;

                    for (int iPos = 0; iPos < combination.Item2.ResultElement1DPositions.Count; iPos++)
                    {
                        var resultsDict = new Dictionary<ResultType, ResultElement1DPosition>();
                        foreach (var resultType in results.Keys)
                        {
                            // Every other type must have at least as many results and positions as
                            // the first type at these indices, or the lookup throws.
                            resultsDict.Add(resultType, results[resultType][iReinList].Item2.ResultElement1DPositions[iPos]);
                        }

                        // This must run before the cells below are filled, because they read
                        // CheckValues from this evaluation.
                        valueLimitStressCompression.Evaluate(resultsDict, reinf, concrete, drR.Settings);

                        appOut.a1Body[in_row, 1].doubleValue = combination.Item2.Element.Id;
                        appOut.a1Body[in_row, 2].value = String.IsNullOrWhiteSpace(reinf.Name) ? "" : reinf.Name;
                        appOut.a1Body[in_row, 3].value = FV_NR;

                        appOut.a1Body[in_row, 4].doubleValue = od;

                        SetCellIfPresent(appOut.a1Body[in_row, 5],
                            valueLimitStressCompression.CheckValues, ResourceStrings.GetText(3204));
                        SetCellIfPresent(appOut.a1Body[in_row, 6],
                            valueLimitStressCompression.CheckValues, ResourceStrings.GetText(8202));
                        SetCellIfPresent(appOut.a1Body[in_row, 7],
                            valueLimitStressCompression.CheckValues, ResourceStrings.GetText(8215));
                        SetCellIfPresent(appOut.a1Body[in_row, 8],
                            valueLimitStressCompression.CheckValues, ResourceStrings.GetText(8236));

                        // Stepping by the loading count interleaves loadings: with three loadings,
                        // loading 1 writes rows 3, 6, 9 and loading 2 writes rows 4, 7, 10.
                        in_row += xnum;
                    }
                }
            }
        }
    }
}

/*
 * Fills a worksheet with reinforcement results. It writes a header row of fourteen localized
 * captions, then data rows for each reinforcement. For each reinforcement it takes two limit
 * dictionaries, a pair list and five result sequences, all from the set returned by
 * `StaticHolder058.GetResultsForLoad(nonLinearResults, 0)`. Each element of the main sequence gets
 * an integer key, and that key picks the matching element from each of the other four sequences.
 * The positions of the five elements are then matched in the same way, and a row is written only
 * when every match exists. The row counter is shared by all reinforcements, so their rows follow
 * each other with no gaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// The sheet name and header row are written before any data, so an empty `reinf2dList`
        /// gives a sheet with only the header. The method also reads the class members
        /// `nonLinearResults`, `Increment`, `bondsById` and `bondNames`, which must be populated
        /// before the call.
        /// </summary>
        private void WriteReinforcementRows(ExcelSheet sheet, IEnumerable<IReinforcement2D> reinf2dList)
        {
            sheet.Name = ResourceStrings.GetText(4158);
            CellGrid.GetCells(sheet)[1, 1].Value = ResourceStrings.GetText(2257);
            CellGrid.GetCells(sheet)[1, 2].Value = ResourceStrings.GetText(2248);
            CellGrid.GetCells(sheet)[1, 3].Value = ResourceStrings.GetText(4213);
            CellGrid.GetCells(sheet)[1, 4].Value = ResourceStrings.GetText(4222);
            CellGrid.GetCells(sheet)[1, 5].Value = ResourceStrings.GetText(4225);
            CellGrid.GetCells(sheet)[1, 6].Value = ResourceStrings.GetText(455);
            CellGrid.GetCells(sheet)[1, 7].Value = ResourceStrings.GetText(4228);
            CellGrid.GetCells(sheet)[1, 8].Value = ResourceStrings.GetText(4247);
            CellGrid.GetCells(sheet)[1, 9].Value = ResourceStrings.GetText(4262);
            CellGrid.GetCells(sheet)[1, 10].Value = ResourceStrings.GetText(4277);
            CellGrid.GetCells(sheet)[1, 11].Value = ResourceStrings.GetText(4290);
            CellGrid.GetCells(sheet)[1, 12].Value = ResourceStrings.GetText(4303);
            CellGrid.GetCells(sheet)[1, 13].Value = ResourceStrings.GetText(4328);
            CellGrid.GetCells(sheet)[1, 14].Value = ResourceStrings.GetText(4353);
            // Row 1 holds the header. `i` is incremented before each data row is written, so the
            // first data row is row 2.
            var i = 1;
            foreach (var reinf in reinf2dList)
            {
                IDictionary<int, MinMaxStrainStress> stressFy;
                IDictionary<int, MinMaxStrainStress> straintFy;
                // Both limit dictionaries are keyed by the same element key that is later stored
                // in `rowContext.ElementKey`, and they are looked up with it once per row.
                YardSentinel.GetStressLimits(reinf,
                    StaticHolder058.GetResultsForLoad(nonLinearResults, 0), out stressFy);
                InstanceHolder1375.GetStrainLimits(reinf,
                    StaticHolder058.GetResultsForLoad(nonLinearResults, 0), out straintFy);
                // The pairs are used only for column 14, on the first and last elements of
                // `results`.
                IList<Tuple<ResultElement1DBase, ResultElement1DBase>> pairs2dFull =
                    InstanceHolder103.GetPairs(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                IEnumerable<ResultElement1D> results =
                    SingletonHolder0222.GetElements(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                IEnumerable<ResultElement1D> resultValue1 =
                    SingletonHolder019.GetResults(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                IEnumerable<ResultElement1D> resultValue2 =
                    StaticHolder75.GetResults(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                IEnumerable<ResultElement1D> resultValue3 =
                    EmptyProbe.GetResults(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                IEnumerable<ResultElement1D> resultValue4 =
                    SingletonHolder095.GetResults(
                        StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinf, Increment);
                // A reinforcement is skipped without writing any rows if the main sequence or
                // either of the first two related sequences is null.
                if (results == null) continue;
                if (!(resultValue1 != null && resultValue2 != null)) continue;
                foreach (var result in results)
                {
                    // Each element gets a new `RowContext` that holds its key. The four `Matches*`
                    // predicates compare against that key when searching the related sequences.
                    var rowContext = new RowContext();
                    rowContext.ElementKey = BushIndexLookup2.GetIndex(ElementKeyGetter.GetKey(result));
                    ResultElement1D element1 = resultValue1.FirstOrDefault(rowContext.MatchesFirst);
                    ResultElement1D element2 = resultValue2.FirstOrDefault(rowContext.MatchesSecond);
                    ResultElement1D element3 = resultValue3.FirstOrDefault(rowContext.MatchesThird);
                    ResultElement1D element4 = resultValue4.FirstOrDefault(rowContext.MatchesFourth);

                    // If any of the four related sequences has no element for this key, the
                    // element is dropped and nothing is written for it.
                    if (element1 == null || element2 == null ||
                        element3 == null || element4 == null)
                        continue;
                    // Each position of the main element can give one row. Its counterpart in each
                    // related element is found through a new `PositionContext` that holds the
                    // position.
                    foreach (var resultPosition in InstanceHolder37.GetPositions(result))
                    {
                        var positionContext = new PositionContext();
                        positionContext.Position = resultPosition;
                        ResultElement1DPosition position1 =
                            InstanceHolder37.GetPositions(element1).FirstOrDefault(positionContext.MatchesFirst);
                        ResultElement1DPosition position2 =
                            InstanceHolder37.GetPositions(element2).FirstOrDefault(positionContext.MatchesSecond);
                        ResultElement1DPosition position3 =
                            InstanceHolder37.GetPositions(element3).FirstOrDefault(positionContext.MatchesThird);
                        ResultElement1DPosition position4 =
                            InstanceHolder37.GetPositions(element4).FirstOrDefault(positionContext.MatchesFourth);
                        if (position1 == null || position2 == null || position3 == null || position4 == null)
                            continue;

                        // `i` advances only after all four counterpart positions are found, so a
                        // skipped position leaves no blank row.
                        i++;
                        CellGrid.GetCells(sheet)[i, 1].Value = rowContext.ElementKey.ToString();
                        // Null names and empty names are both written as an empty string.
                        CellGrid.GetCells(sheet)[i, 2].Value =
                            String.IsNullOrEmpty(ProtectedHolder054.GetName(reinf))
                                ? ""
                                : ProtectedHolder054.GetName(reinf);
                        // The bond is selected with the same key computation used for
                        // `ElementKey`. It supplies the name for column 3 and the coordinates for
                        // columns 12 and 13.
                        DataBondElement1D bond =
                            bondsById[BushIndexLookup2.GetIndex(ElementKeyGetter.GetKey(result))];
                        CellGrid.GetCells(sheet)[i, 3].Value =
                            String.IsNullOrEmpty(bondNames[bond])
                                ? ""
                                : bondNames[bond];
                        CellGrid.GetCells(sheet)[i, 4].Number = LayerSentinel.GetValue(position1, 0);
                        CellGrid.GetCells(sheet)[i, 5].Number = LayerSentinel.GetValue(position2, 0);
                        CellGrid.GetCells(sheet)[i, 6].Number = LayerSentinel.GetValue(positionContext.Position, 0);
                        MinMaxStrainStress maxStres;
                        MinMaxStrainStress maxEps;
                        // The `TryGetValue` results are not checked. If the key is missing, the
                        // out variable keeps the default value of its type, and that default is
                        // what columns 7 to 9 receive.
                        stressFy.TryGetValue(rowContext.ElementKey, out maxStres);
                        straintFy.TryGetValue(rowContext.ElementKey, out maxEps);
                        // Columns 7 to 9 each pass one position value together with an upper and a
                        // lower value from the limit entries to `HollowVault.GetMaxAbsValue`.
                        CellGrid.GetCells(sheet)[i, 7].Number =
                            HollowVault.GetMaxAbsValue(LayerSentinel.GetValue(position1, 0), maxStres.MaxStress,
                                maxStres.MinStress);
                        CellGrid.GetCells(sheet)[i, 8].Number =
                            HollowVault.GetMaxAbsValue(LayerSentinel.GetValue(position1, 0), maxEps.MaxStress,
                                maxEps.MinStress);
                        CellGrid.GetCells(sheet)[i, 9].Number =
                            HollowVault.GetMaxAbsValue(LayerSentinel.GetValue(position2, 0), maxEps.MaxStrain,
                                maxEps.MinStrain);
                        CellGrid.GetCells(sheet)[i, 10].Number = LayerSentinel.GetValue(position3, 0);
                        CellGrid.GetCells(sheet)[i, 11].Number = LayerSentinel.GetValue(position4, 0);
                        // Columns 12 and 13 use symmetric bounds built from bond coordinates 1 and
                        // 3. For example, a coordinate of -2.5 gives the bounds 2.5 and -2.5.
                        CellGrid.GetCells(sheet)[i, 12].Number =
                            HollowVault.GetMaxAbsValue(LayerSentinel.GetValue(position3, 0),
                                Math.Abs(ElementCoordinateAccessor.GetCoordinate(bond, 1)),
                                -(Math.Abs(ElementCoordinateAccessor.GetCoordinate(bond, 1))));
                        CellGrid.GetCells(sheet)[i, 13].Number =
                            HollowVault.GetMaxAbsValue(LayerSentinel.GetValue(position4, 0),
                                Math.Abs(ElementCoordinateAccessor.GetCoordinate(bond, 3)),
                                -(Math.Abs(ElementCoordinateAccessor.GetCoordinate(bond, 3))));
                        // `results.First()` is evaluated again for every position. Column 14 is
                        // therefore written on every row that comes from the first element, using
                        // the first position of the first pair's start element.
                        if (ReferenceEquals(result, results.First()))
                        {
                            var firstPair = pairs2dFull.FirstOrDefault();
                            if (firstPair != null && StaticHolder033.GetStart(firstPair) != null)
                            {
                                CellGrid.GetCells(sheet)[i, 14].Number =
                                    LayerSentinel.GetValue(
                                        InstanceHolder37.GetPositions(StaticHolder033.GetStartElement(firstPair))
                                                        .FirstOrDefault(), 0);
                            }
                        }

                        // If `results` has a single element, it counts as both first and last.
                        // This block then runs after the one above and overwrites column 14 on the
                        // same row.
                        if (ReferenceEquals(result, results.Last()))
                        {
                            // Column 14 on the last element's rows uses the first position of the
                            // pair's end element, and only when both the pair and its end are
                            // non-null.
                            var lastPair = pairs2dFull.FirstOrDefault();
                            if (lastPair != null && InstanceHolder1102.GetEnd(lastPair) != null)
                            {
                                CellGrid.GetCells(sheet)[i, 14].Number =
                                    LayerSentinel.GetValue(
                                        InstanceHolder37.GetPositions(InstanceHolder1102.GetEndElement(lastPair))
                                                        .FirstOrDefault(), 0);
                            }
                        }
                    }
                }
            }
        }
    }
}

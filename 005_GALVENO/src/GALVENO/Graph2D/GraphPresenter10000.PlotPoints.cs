/*
 * Lays out the series of a 2D graph and builds the station labels along its horizontal axis.
 * PlotPoints first resets each series' symbols and splits the series into those whose value range
 * leaves a tiny band around zero and those that stay inside it. From those two counts it derives a
 * margin share and shift, which it applies to every series. It then fills the shared labelEntries
 * dictionary with one entry per distinct X position, marks the boundary entries and sets
 * labelStep. When the presenter asks for the same scale, it pushes one common maximum onto all
 * series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.SceneDrw2D;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using App.Instances;

namespace GALVENO.Graph2D
{
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        private void PlotPoints(Rect graphContainer)
        {
            // An empty Presenting sequence leaves symbols, margins, labelEntries and labelStep as
            // they were.
            if (graph.Presenting.Count() < 1)
                return;
            // The count is taken once, and each series is then reached by position with
            // Skip(i).First().
            Int32 presentingCount = graph.Presenting.Count();

            // The first series is reset here and the loop covers indexes from 1, so every series
            // is reset once.
            graph.Presenting.First().ResetSymbols();

            for (Int32 i = 1; i < presentingCount; i++)
            {
                graph.Presenting.Skip(i).First().ResetSymbols();
            }

            Int32 posCount = 0;
            Int32 negCount = 0;

            for (Int32 i = 0; i < presentingCount; i++)
            {
                // 10E-9 is 1e-8, so a series counts in negCount when its range reaches past that
                // band on either side of zero; all others count in posCount.
                if ((graph.Presenting.Skip(i).First().Value.Range.Max > 10E-9 ||
                   graph.Presenting.Skip(i).First().Value.Range.Min < -10E-9))
                {
                    negCount += 1;
                }
                else
                {
                    posCount += 1;
                }
            }

            DataModelHelper.ResetRect(ref graphContainer);

            double coef = 0;
            double shift = 0;
            // The shares come from a total of 100. With 2 counted series and 1 flat one: coef 6,
            // shift (100 - 10 - 6) / 2 = 42. With no counted series negCount is zero and the
            // shift stays zero.
            if (posCount < 4)
            {
                coef = 6;
                shift = negCount > 0 ? (100 - 5 * negCount - coef * posCount) / negCount : 0;
            }
            // With four or more series in posCount, both shares shrink: with posCount 4 and
            // negCount 2, coef is 3 and shift is (100 - 6 - 12) / 2 = 41.
            if (posCount >= 4)
            {
                coef = 3;
                shift = negCount > 0 ? (100 - 3 * negCount - coef * posCount) / negCount : 0;
            }
            for (Int32 i = 0; i < presentingCount; i++)
            {
                graph.Presenting.Skip(i).First().SetMargineCoef(shift, coef);
            }
            // The bottom stationing and hatch flags start true and are switched off for the None
            // and Extreme presenter modes; they are copied into each label entry added below.
            Boolean showBottomStationing = true;
            if (graph.Presenter.Stationing == TypeStationing.None || graph.Presenter.Stationing == TypeStationing.ExtremeStationing)
            {
                showBottomStationing = false;
            }
            Boolean showBottomHatch = true;
            if (graph.Presenter.Hatch == TypeHatch.None || graph.Presenter.Hatch == TypeHatch.ExtremeHatch)
            {
                showBottomHatch = false;
            }
            // labelEntries is rebuilt from scratch on each call.
            labelEntries.Clear();
            // A positive Period adds a Boundary entry at position 0 before the scan, so the scan's
            // ContainsKey check skips any point at 0 and keeps this entry.
            if (graph.Presenter.Period > 0.0001)
            {
                Tdouble latticeStep = DataModelHelper.ResetDouble(0.0);
                FunctionGraph2D funcGrpah2D = graph.Presenting.First().Functions.First().Value;
                IModelItem first = funcGrpah2D.ScalarData.ElementAt(0).ModelItem;
                Tuple<Boolean, Boolean, IModelItem, LabelKind> frameStationing =
                                Tuple.Create(true, true, first, LabelKind.Boundary);
                labelEntries.Add(latticeStep, frameStationing);
            }
            IPointGraph2D firstStationing = null;
            IPointGraph2D lastStationing = null;
            bool stationingChanged = false;
            IDictionary<int, int> hatchStationing = DataModelHelper.CreateDictionary<int, int>();
            for (Int32 i = 0; i < presentingCount; i++)
            {
                foreach (var funcKey in graph.Presenting.Skip(i).First().Functions)
                {
                    // Once a function has more than 30 points, the flag stays false for every
                    // entry added after it, while entries added earlier keep true.
                    if (funcKey.Value.ScalarData.Count() > 30)
                    {
                        showBottomStationing = false;
                    }
                    for (int j = 0; j < funcKey.Value.ScalarData.Count(); j++)
                    {
                        Point pt = funcKey.Value.ScalarData.ElementAt(j).Position;
                        double dist = pt.X;
                        Tdouble latticeKey = DataModelHelper.ResetDouble(dist);
                        // The first and last stationing pointers track the points with the
                        // smallest and largest X across all functions; on equal X the earliest
                        // point is kept.
                        if (firstStationing == null)
                        {
                            firstStationing = funcKey.Value.ScalarData.ElementAt(j);
                        }
                        double firstDist = firstStationing.Position.X;
                        if (dist < firstDist)
                        {
                            firstStationing = funcKey.Value.ScalarData.ElementAt(j);
                        }
                        if (lastStationing == null)
                        {
                            lastStationing = funcKey.Value.ScalarData.ElementAt(j);
                        }
                        pt = lastStationing.Position;
                        double lastDist = pt.X;
                        if (dist > lastDist)
                        {
                            lastStationing = funcKey.Value.ScalarData.ElementAt(j);
                        }
                        // Only the first point met at each rounded X position creates an entry;
                        // later points at the same key are ignored.
                        if (!labelEntries.ContainsKey(latticeKey))
                        {
                            IModelItem itm = funcKey.Value.ScalarData.ElementAt(j).ModelItem;
                            LabelKind stationing = LabelKind.Repeated;
                            if (itm != null)
                            {
                                // Model items are matched by hash code: the first point of an item
                                // gets Primary and later ones get Repeated, and a point with no
                                // item always gets Repeated.
                                Int32 key = itm.GetHashCode();
                                if (!hatchStationing.ContainsKey(key))
                                {
                                    stationing = LabelKind.Primary;
                                    hatchStationing.Add(key, itm.GetHashCode());
                                }
                            }
                            Tuple<Boolean, Boolean, IModelItem, LabelKind> frameStationing =
                                Tuple.Create(showBottomHatch, showBottomStationing, itm, stationing);
                            labelEntries.Add(latticeKey, frameStationing);
                            stationingChanged = true;
                        }
                    }
                }
            }
            // Past 30 entries the presenter is switched to ExtremeStationing unless stationing is
            // off; flags already stored in the entries are not changed here.
            if (labelEntries.Count() > 30)
            {
                if (graph.Presenter.Stationing != TypeStationing.None)
                {
                    graph.Presenter.SetStationing(TypeStationing.ExtremeStationing);
                }
            }
            // With a Period, the entry at the Period position becomes a Boundary for the first
            // item of the last function of the first series, replacing any entry from the scan.
            if (graph.Presenter.Period > 0.0001)
            {
                Tdouble latticePosition = DataModelHelper.ResetDouble(graph.Presenter.Period);
                if (labelEntries.ContainsKey(latticePosition))
                {
                    FunctionGraph2D funcGraph2D = graph.Presenting.First().Functions.Last().Value;
                    IModelItem last = funcGraph2D.ScalarData.ElementAt(0).ModelItem;
                    Tuple<Boolean, Boolean, IModelItem, LabelKind> frameStationing =
                                Tuple.Create(true, true, last, LabelKind.Boundary);
                    labelEntries[latticePosition] = frameStationing;
                }
                else
                {
                    FunctionGraph2D funcGraph2D = graph.Presenting.First().Functions.Last().Value;
                    IModelItem last = funcGraph2D.ScalarData.ElementAt(0).ModelItem;
                    Tuple<Boolean, Boolean, IModelItem, LabelKind> frameStationing =
                                Tuple.Create(true, true, last, LabelKind.Boundary);
                    labelEntries.Add(latticePosition, frameStationing);
                }
            }
            else if (stationingChanged)
            {
                Point pt = firstStationing.Position;
                Tdouble latticePosition = DataModelHelper.ResetDouble(pt.X);
                Tuple<Boolean, Boolean, IModelItem, LabelKind> frameStationing = Tuple.Create(true, true, firstStationing.ModelItem, LabelKind.Primary);
                labelEntries[latticePosition] = frameStationing;
                pt = lastStationing.Position;
                latticePosition = DataModelHelper.ResetDouble(pt.X);
                frameStationing = Tuple.Create(true, true, lastStationing.ModelItem, LabelKind.Boundary);
                labelEntries[latticePosition] = frameStationing;
            }
            // With fewer than three entries, labelStep and the scaling below are left untouched.
            if (labelEntries.Count() < 3)
            {
                return;
            }
            IList<Tdouble> presentedValues = labelEntries.Keys.ToList();
            Int32 presentedFramesCount = labelEntries.Count();
            // itemsCount grows with the series counts: with negCount 2 and posCount 1 it is (20 +
            // 6 + 100) / 100 = 1.26.
            double itemsCount = (negCount * 10 + posCount * 6 + 100) / 100d;
            // labelStep divides by the key listed last. With a last key of 50, an aspectRatio of 2
            // and the 1.26 above, it is 100 / 50 / 2 * 1.26 = 1.26.
            labelStep = 100.0 / presentedValues[presentedFramesCount - 1].Value / aspectRatio * itemsCount;
            if (graph.Presenter.SameScale)
            {
                // massimo ends as the largest absolute extreme over all series, and minimo as the
                // Origin of the series that holds it. For example, a series with range -5 to 3
                // gives 5, a later one with -2 to 8 gives 8, so massimo is 8.
                double massimo = 1d;
                double minimo = 1d;
                if (Math.Abs(graph.Presenting.Skip(0).First().Value.Min) > Math.Abs(graph.Presenting.Skip(0).First().Value.Max))
                {
                    massimo = Math.Abs(graph.Presenting.Skip(0).First().Value.Min);
                }
                else
                {
                    massimo = Math.Abs(graph.Presenting.Skip(0).First().Value.Max);
                }
                minimo = graph.Presenting.Skip(0).First().Value.Origin;

                for (Int32 i = 1; i < presentingCount; i++)
                {
                    double massimoTemp = 0.0;
                    if (Math.Abs(graph.Presenting.Skip(i).First().Value.Min) > Math.Abs(graph.Presenting.Skip(i).First().Value.Max))
                    {
                        massimoTemp = Math.Abs(graph.Presenting.Skip(i).First().Value.Min);
                    }
                    else
                    {
                        massimoTemp = Math.Abs(graph.Presenting.Skip(i).First().Value.Max);
                    }

                    // The comparison is strict, so on a tie the earlier series keeps its Origin as
                    // minimo.
                    if (massimoTemp > massimo)
                    {
                        massimo = massimoTemp;
                        minimo = graph.Presenting.Skip(i).First().Value.Origin;
                    }
                }
                for (Int32 i = 0; i < presentingCount; i++)
                {
                    // Every series, with or without an axis, gets minimo as its max value. Series
                    // with an axis also get massimo as both their absolute and symmetrical maximum.
                    if (graph.Presenting.Skip(i).First().Value.HasAxis)
                    {
                        graph.Presenting.Skip(i).First().Value.SetMaxAbsoluteValue(massimo);
                        graph.Presenting.Skip(i).First().Value.SetMaxSymmetricalValue(massimo);
                        graph.Presenting.Skip(i).First().Value.SetMaxValue(minimo);
                    }
                    else
                    {
                        graph.Presenting.Skip(i).First().Value.SetMaxValue(minimo);
                    }
                }
            }
        }
    }
}

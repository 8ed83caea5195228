/*
 * Builds a 2D stress-check table in a spreadsheet sheet. Checked result elements are grouped by
 * result type, then result elements are gathered for every member from the first nonlinear result.
 * The first type's elements are walked node by node: the matching node of every type is bundled,
 * the check is evaluated, and one row is written. It relies on the class's nonLinearResults,
 * Increment, GetResultElements and SetCellIfPresent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;

using SyneLin.DRDesignCalculator.Check;

using SyneLin.DRDesignCalculator.Result;

using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteStressTable(ExcelSheet item, IEnumerable<MemberPart2D> members, StressLimitationCheckValue2D checks)
        {

            item.Title = Settings.Default.StressCheck2D;

            // The title is set before this test, so a null check still leaves a titled sheet.
            if (checks == null)
            {
                return;
            }

            // Row 1 holds the seven column headers; data rows follow below it.
            item.Data[1, 1].Block = Settings.Default.MaximalStress;
            item.Data[1, 2].Block = Settings.Default.Value2D;
            item.Data[1, 3].Block = Settings.Default.UtilizationRatio2D;
            item.Data[1, 4].Block = Settings.Default.Check;
            item.Data[1, 5].Block = Settings.Default.CriticalPointOfN;
            item.Data[1, 6].Block = Settings.Default.CriticalPointOfM;
            item.Data[1, 7].Block = Settings.Default.CriticalPointOfQ;

            // Starts on the header row and is incremented before each write, so the first data row
            // is 2.
            int line = 1;

            var elemToRead = checks.GetCheckedResultElements();

            if (elemToRead == null || elemToRead.Count == 0)
            {
                return;
            }

            var resultGroup = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();

            // Each entry pairs a point name with a (type, int) value; one bending-moment type is
            // dropped, and each remaining type becomes a list of (name, int) pairs.
            foreach (var g in elemToRead.Where(e => e.Value.Item1 != ResultElement2DReader.ResultType.ResultBendingMomentOmegaXOmegaYM).GroupBy(k => k.Value.Item1))
            {
                IList<Tuple<string, int>> points = new List<Tuple<string, int>>();

                foreach (var el in g)
                {
                    points.Add(Tuple.Create(el.Key, el.Value.Item2));
                }

                Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> tuple = Tuple.Create(g.Key, points);
                resultGroup.Add(tuple);                               
            }

            // Lists for each type grow in member order, so index i lines up across types only when
            // every type yields the same count per member.
            var dictResult = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();

            foreach (var member in members)
            {
                foreach (var q in resultGroup)
                {
                    var resultElements = GetResultElements(nonLinearResults[0], q.Item2, member, Increment);

                    if (resultElements != null)
                    {
                        List<ResultElement2D> elements;
                        if (!dictResult.TryGetValue(q.Item1, out elements))
                        {
                            elements = new List<ResultElement2D>();
                            dictResult.Add(q.Item1, elements);
                        }

                        elements.AddRange(resultElements);
                    }
                }
            }

            // The converted model supplies member lookup and is passed to Evaluate.
            var model2D = Model2DConverter.ConvertTo2DRDModel(nonLinearResults[0].Model);

            if (dictResult.Count == 0)
            {
                return;
            }

            var first = dictResult.Keys.First();

            // Every other type's list is read at the same i and j as the first type's.
            for (int i = 0; i < dictResult[first].Count; i++)
            {
                var result = dictResult[first][i];

                var member = model2D.AllMembers.OfType<MemberPart2D>().FirstOrDefault(m => m.ID == result.MemberID);

                for (var j = 0; j < result.Results.Count; j++)
                {
                    var dict = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();

                    foreach (var type in dictResult.Keys)
                    {
                        dict.Add(type, dictResult[type][i].Results[j]);
                    }

                    // Evaluate refreshes checks.Results, which the cells below read in the same
                    // pass, so it must run first.
                    checks.Evaluate(dict, member, model2D, nonLinearResults[0].Model);
                    line++;

                    item.Data[line, 1].Value = result.Node.ID;
                    item.Data[line, 2].Value = result.Results[j].LineNumber;
                    item.Data[line, 3].Block = string.IsNullOrEmpty(member.Name) ? "" : member.Name;

                    // SetCellIfPresent fills the cell from checks.Results under the given key.
                    SetCellIfPresent(item.Data[line, 4], checks.Results, Settings.Default.Check);

                    SetCellIfPresent(item.Data[line, 5], checks.Results, Settings.Default.ResultBendingMomentMXY);

                    SetCellIfPresent(item.Data[line, 6], checks.Results, Settings.Default.ResultShearForceQYZ);

                    SetCellIfPresent(item.Data[line, 7], checks.Results, Settings.Default.ResultShearForceQXZ);
                }
            }
        }
    }
}

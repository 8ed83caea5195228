/*
 * Writes one worksheet of bond results for a non-linear analysis, with one row for each matched
 * bond position, reinforcement and step. WriteSheet first fills the shared bondsById and bondNames
 * caches when bondsById is empty, so the category titles are built once and reused by later calls.
 * It then writes a 16-column header row. For each step and reinforcement it fetches the bond,
 * concrete, slip, local-slip, steel-strain and steel-tube element lists, joins them by element id
 * and by equal position, and fills the cells. Rows of different steps are interleaved, using the
 * step count as the row stride.
 */
using System;
using System.Linq;
using C = System.Collections.Generic;
using A = CI.Common;
using D = SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteSheet(string sheetName, IDRDResultNonLinear result, ExcelSheet sheet, C.IEnumerable<D.IReinforcement2D> reinforcements)
        {
            // Numbers the category titles. It grows only when a bond element gets its first title,
            // so titles are numbered 1, 2, 3 in first-seen order.
            int count = 0;
            // The caches are filled only while bondsById is empty, and from nonLinearResults[0]
            // rather than from result, so a later call keeps the titles and ids from the first
            // fill.
            if (bondsById.Count == 0)
            {
                foreach (var reinforcement2D in reinforcements)
                {
                    foreach (var element in nonLinearResults[0].ResultElements1DGroups[reinforcement2D])
                    {
                        var data = element as DataBondElement1D;
                        // An element that already has a title keeps it and does not use up a
                        // number, but its id entry below is still rewritten with the current
                        // object.
                        if (!bondNames.TryGetValue(data, out _))
                        {
                            const string reinforcementBondInfluenceCategory = "Elements_getter.Reinforcement.Bond.WithInfluenceCategory";
                            var nbTitle = KnollLedger.FormatText(reinforcementBondInfluenceCategory, ++count);
                            bondNames.Add(data, nbTitle);
                        }
                        // Ids are converted to int here and in the write loop, so both sides use
                        // the same key.
                        bondsById[Convert.ToInt32(element.Id)] = data;
                    }
                }
            }

            // A null or empty sheetName falls back to "Default".
            sheet.Name = string.IsNullOrEmpty(sheetName) ? "Default" : sheetName;
            // Row 1 holds the headers, so data rows start at row 2.
            sheet.Cells[1, 1].Value = "Bar";
            sheet.Cells[1, 2].Value = "Position";
            sheet.Cells[1, 3].Value = "Influence";
            sheet.Cells[1, 4].Value = "Load";
            sheet.Cells[1, 5].Value = "Net Load";
            sheet.Cells[1, 6].Value = "Slip";
            sheet.Cells[1, 7].Value = "Local slip";
            sheet.Cells[1, 8].Value = "Bond stress";
            sheet.Cells[1, 9].Value = "Stress Concrete";
            sheet.Cells[1, 10].Value = "Stress Steel";
            sheet.Cells[1, 11].Value = "Strain Steel";
            sheet.Cells[1, 12].Value = "f_ct";
            sheet.Cells[1, 13].Value = "f_ck";
            sheet.Cells[1, 14].Value = "psi";
            sheet.Cells[1, 15].Value = "eta";
            sheet.Cells[1, 16].Value = "Stress Tube";

            var rowIndex = 1;
            // The step count is also the row stride between consecutive rows of the same step.
            var columnCount = result.StepCount;

            // Load factors are copied into a list so they can be indexed by step, which needs at
            // least StepCount entries.
            var positions = result.LoadFactors.ToList();

            for (var position = 0; position < columnCount; position++)
            {
                double loadFactor = positions[position];
                var positionString = GetSubCaseLabel(result.GetSubCaseType(position));

                rowIndex = position + 2;

                foreach (var reinforcement2D in reinforcements)
                {
                    // These are dictionaries keyed by element id, holding min and max stress and
                    // strain. Columns 9 to 11 read from them.
                    reinforcement2D.GetMinMaxConcreteStressStrain(result, out var minMaxConcreteStressStrain1);
                    reinforcement2D.GetMinMaxReinforcementStressStrain(result, out var minMaxReinforcementStressStrain2);

                    var bondElements1D = result.GetBondElements(reinforcement2D, position);
                    var concreteElements1D = result.GetConcreteElements(reinforcement2D, position);
                    var slips1D = result.GetSlips(reinforcement2D, position);
                    var localSlips1D = result.GetLocalSlips(reinforcement2D, position);
                    var strainSteel1D = result.GetSteelStrains(reinforcement2D, position);
                    var steelStructElement1D = result.GetSteelTubeElements(reinforcement2D, position);

                    // Only these three lists are checked. If any of them is null, the
                    // reinforcement is skipped for this step and no rows are written.
                    if (bondElements1D == null || concreteElements1D == null || slips1D == null)
                    {
                        continue;
                    }

                    foreach (var bondElement1D in bondElements1D)
                    {
                        var elementId = Convert.ToInt32(bondElement1D.Id);
                        // Each list is searched linearly for the first element whose id equals the
                        // bond element's id.
                        var concreteElement1D = concreteElements1D.FirstOrDefault(x => Convert.ToInt32(x.Id) == elementId);
                        var slip1D = slips1D.FirstOrDefault(x => Convert.ToInt32(x.Id) == elementId);
                        var localSlip1D = localSlips1D.FirstOrDefault(x => Convert.ToInt32(x.Id) == elementId);
                        var strainSteel = strainSteel1D.FirstOrDefault(x => Convert.ToInt32(x.Id) == elementId);

                        // A bond element without a matching concrete and slip element writes no
                        // rows.
                        if (concreteElement1D != null && slip1D != null)
                        {
                            foreach (var bondPosition in bondElement1D.Positions)
                            {
                                // Positions are matched by exact equality of the Position value,
                                // so a bond position with no identical concrete or slip position
                                // is dropped.
                                var concretePosition = concreteElement1D.Positions.FirstOrDefault(p => p.Position == bondPosition.Position);
                                var slipPosition = slip1D.Positions.FirstOrDefault(p => p.Position == bondPosition.Position);
                                var localSlipPosition = localSlip1D != null ? localSlip1D.Positions.FirstOrDefault(p => p.Position == bondPosition.Position) : null;
                                var strainSteelPosition = strainSteel != null ? strainSteel.Positions.FirstOrDefault(p => p.Position == bondPosition.Position) : null;

                                // Skipped positions do not advance rowIndex, so no empty row is
                                // left for them.
                                if (concretePosition == null || slipPosition == null)
                                {
                                    continue;
                                }

                                sheet.Cells[rowIndex, 1].Value = elementId.ToString();
                                sheet.Cells[rowIndex, 2].Value = string.IsNullOrEmpty(reinforcement2D.Name) ? "" : reinforcement2D.Name;

                                // Column 3 stays blank when the id or its title is not in the
                                // caches.
                                if (bondsById.TryGetValue(elementId, out var value))
                                {
                                    if (bondNames.TryGetValue(value, out var findCategory))
                                    {
                                        sheet.Cells[rowIndex, 3].Value = string.IsNullOrEmpty(findCategory) ? "" : findCategory;
                                    }
                                }

                                sheet.Cells[rowIndex, 4].Value = positionString;
                                sheet.Cells[rowIndex, 5].NumberValue = loadFactor;
                                // Columns 6 to 8 take the first value of the concrete, slip and
                                // bond positions.
                                sheet.Cells[rowIndex, 6].NumberValue = concretePosition[0];
                                sheet.Cells[rowIndex, 7].NumberValue = slipPosition[0];
                                sheet.Cells[rowIndex, 8].NumberValue = bondPosition[0];

                                var concreteStressSuccess =
                                    minMaxConcreteStressStrain1.TryGetValue(elementId,
                                        out var concreteStress);
                                var reinforcementStressSuccess =
                                    minMaxReinforcementStressStrain2.TryGetValue(elementId,
                                        out var reinforcementStress);

                                // Column 9 is written only when the element id has concrete
                                // min/max data, and columns 10 and 11 only when it has
                                // reinforcement data. Each value is passed to CsUtil.Clamp with
                                // the max bound first and the min bound second.
                                if (concreteStressSuccess)
                                {
                                    sheet.Cells[rowIndex, 9].NumberValue = A.CsUtil.Clamp(concretePosition[0],
                                        concreteStress.MaxStress, concreteStress.MinStress);
                                }
                                if (reinforcementStressSuccess)
                                {
                                    sheet.Cells[rowIndex, 10].NumberValue = A.CsUtil.Clamp(concretePosition[0],
                                        reinforcementStress.MaxStress, reinforcementStress.MinStress);
                                    sheet.Cells[rowIndex, 11].NumberValue = A.CsUtil.Clamp(slipPosition[0],
                                        reinforcementStress.MaxStrain, reinforcementStress.MinStrain);
                                }

                                // Columns 12 to 15 need the local-slip and steel-strain positions
                                // and the cached bond data. Columns 14 and 15 use plus and minus
                                // the absolute value of BondedStraightBarLength entries 1 and 3 as
                                // bounds, so an entry of -0.4 gives bounds 0.4 and -0.4.
                                if (localSlipPosition != null && strainSteelPosition != null && value != null)
                                {
                                    sheet.Cells[rowIndex, 12].NumberValue = localSlipPosition[0];
                                    sheet.Cells[rowIndex, 13].NumberValue = strainSteelPosition[0];
                                    sheet.Cells[rowIndex, 14].NumberValue = A.CsUtil.Clamp(localSlipPosition[0],
                                        Math.Abs(value.BondedStraightBarLength[1]),
                                        - Math.Abs(value.BondedStraightBarLength[1]));
                                    sheet.Cells[rowIndex, 15].NumberValue = A.CsUtil.Clamp(strainSteelPosition[0],
                                        Math.Abs(value.BondedStraightBarLength[3]),
                                        - Math.Abs(value.BondedStraightBarLength[3]));
                                }

                                // Only the first bond element in the list gets Item1 of the first
                                // steel-tube entry in column 16, once for each of its matched
                                // positions.
                                if (ReferenceEquals(bondElement1D, bondElements1D.First()))
                                {
                                    var sse = steelStructElement1D.FirstOrDefault();

                                    if (sse?.Item1 != null)
                                    {
                                        sheet.Cells[rowIndex, 16].NumberValue =
                                            sse.Item1.Positions.FirstOrDefault()[0];
                                    }
                                }

                                // The last element gets Item2. With a single bond element both
                                // blocks run on the same row, and Item2 overwrites Item1.
                                if (ReferenceEquals(bondElement1D, bondElements1D.Last()))
                                {
                                    var last = steelStructElement1D.FirstOrDefault();

                                    if (last?.Item2 != null)
                                    {
                                        sheet.Cells[rowIndex, 16].NumberValue =
                                            last.Item2.Positions.FirstOrDefault()[0];
                                    }
                                }

                                // Move down one stride to this step's next row.
                                rowIndex += columnCount;
                            }
                        }
                    }
                }
            }
        }
    }
}

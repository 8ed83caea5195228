/*
 * Writes one worksheet of tendon results taken from the first nonlinear result set at the current
 * Increment. A header row of resource captions comes first, then one row for each tendon element
 * position that has stress, strain, bond stress and bond slip values at that position. Raw values
 * sit beside copies passed to Clamp with per-element concrete and tendon limits or symmetric
 * bounds from the element's bond. The fields nonLinearResults, Increment, bondsById and bondNames
 * must be filled before the call.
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
        /// Requires nonLinearResults to hold at least one entry, since every lookup uses index 0,
        /// and bondsById to hold an entry for each element that gets a row.
        /// </summary>
        private void FillTendonSheet(ExcelSheet sheet, IEnumerable<ITendon2D> tendons)
        {
            // The thirteen header captions set the column order, and the data writes below must
            // keep that same order.
            sheet.Name = ResourceStrings.GetText(4360);
            sheet.Cells[1, 1].Text = ResourceStrings.GetText(2257);
            sheet.Cells[1, 2].Text = ResourceStrings.GetText(2248);
            sheet.Cells[1, 3].Text = ResourceStrings.GetText(4213);
            sheet.Cells[1, 4].Text = ResourceStrings.GetText(4222);
            sheet.Cells[1, 5].Text = ResourceStrings.GetText(4225);
            sheet.Cells[1, 6].Text = ResourceStrings.GetText(455);
            sheet.Cells[1, 7].Text = ResourceStrings.GetText(4228);
            sheet.Cells[1, 8].Text = ResourceStrings.GetText(4247);
            sheet.Cells[1, 9].Text = ResourceStrings.GetText(4262);
            sheet.Cells[1, 10].Text = ResourceStrings.GetText(4277);
            sheet.Cells[1, 11].Text = ResourceStrings.GetText(4290);
            sheet.Cells[1, 12].Text = ResourceStrings.GetText(4303);
            sheet.Cells[1, 13].Text = ResourceStrings.GetText(4328);

            // The header takes row 1, and cnt is raised before each write, so the first data row
            // is 2.
            int cnt = 1;

            foreach (var tendon in tendons)
            {
                // The return values are ignored, and a failed lookup is handled by the null checks
                // on v1 and v2 further down.
                tendon.TryGetMinMaxStrainStress(nonLinearResults[0], out var v1);
                tendon.TryGetMinMaxTendonStrainStress(nonLinearResults[0], out var v2);
                var elements = nonLinearResults[0].GetTendonElements(tendon, Increment);
                var stresses = nonLinearResults[0].GetTendonStresses(tendon, Increment);
                var strains = nonLinearResults[0].GetTendonStrains(tendon, Increment);
                var bondStresses = nonLinearResults[0].GetBondStresses(tendon, Increment);
                var bondSlips = nonLinearResults[0].GetBondSlips(tendon, Increment);
                // A tendon with no elements, stresses or strains adds no rows at all.
                if (elements == null)
                    continue;

                if (stresses == null || strains == null)
                    continue;

                foreach (var element in elements)
                {
                    int elementId = element.Element.Id;
                    // Records are matched by element id, and if several match, the first one wins.
                    // An element missing from any of the four series is skipped.
                    var stress = stresses.FirstOrDefault(r => r.Element.Id == elementId);
                    var strain = strains.FirstOrDefault(r => r.Element.Id == elementId);
                    var bondStress = bondStresses.FirstOrDefault(r => r.Element.Id == elementId);
                    var bondSlip = bondSlips.FirstOrDefault(r => r.Element.Id == elementId);
                    if (stress == null || strain == null || bondStress == null || bondSlip == null)
                        continue;

                    // Each position gives at most one row and is matched by equal Position values
                    // in each series.
                    foreach (var position in element.Positions)
                    {
                        var stressPos = stress.Positions.FirstOrDefault(p => p.Position == position.Position);
                        var strainPos = strain.Positions.FirstOrDefault(p => p.Position == position.Position);
                        var bondStressPos = bondStress.Positions.FirstOrDefault(p => p.Position == position.Position);
                        var bondSlipPos = bondSlip.Positions.FirstOrDefault(p => p.Position == position.Position);
                        // A skipped position does not raise cnt, so the written rows stay
                        // contiguous.
                        if (stressPos == null || strainPos == null || bondStressPos == null || bondSlipPos == null)
                            continue;

                        cnt++;
                        sheet.Cells[cnt, 1].Text = elementId.ToString();
                        // A null tendon name becomes an empty cell text.
                        sheet.Cells[cnt, 2].Text = string.IsNullOrEmpty(tendon.Name) ? "" : tendon.Name;
                        // The bond found for the element also serves as the key into bondNames.
                        var bond = bondsById[element.Element.Id];
                        sheet.Cells[cnt, 3].Text = string.IsNullOrEmpty(bondNames[bond]) ? "" : bondNames[bond];
                        // GetValue(0) reads the first component of each position value.
                        sheet.Cells[cnt, 4].Value = stressPos.GetValue(0);
                        sheet.Cells[cnt, 5].Value = strainPos.GetValue(0);
                        sheet.Cells[cnt, 6].Value = position.GetValue(0);
                        // Column 7 limits the tendon stress by the concrete min/max, while column
                        // 8 uses the tendon min/max. A lookup that gave no dictionary, or an
                        // element missing from it, leaves its columns empty.
                        if (v1 != null && v1.TryGetValue(elementId, out var concreteValues))
                        {
                            sheet.Cells[cnt, 7].Value = Clamp(stressPos.GetValue(0), concreteValues.MaxStress, concreteValues.MinStress);
                        }
                        if (v2 != null && v2.TryGetValue(elementId, out var tendonValues))
                        {
                            sheet.Cells[cnt, 8].Value = Clamp(stressPos.GetValue(0), tendonValues.MaxStress, tendonValues.MinStress);
                            sheet.Cells[cnt, 9].Value = Clamp(strainPos.GetValue(0), tendonValues.MaxStrain, tendonValues.MinStrain);
                        }
                        sheet.Cells[cnt, 10].Value = bondStressPos.GetValue(0);
                        sheet.Cells[cnt, 11].Value = bondSlipPos.GetValue(0);
                        // The bounds are symmetric around zero. For example, a coordinate 1 of
                        // -3.5 gives an upper bound of 3.5 and a lower bound of -3.5.
                        sheet.Cells[cnt, 12].Value = Clamp(bondStressPos.GetValue(0), Math.Abs(bond.GetCoordinate(1)), -Math.Abs(bond.GetCoordinate(1)));
                        // The slip column works the same way, using the magnitude of bond
                        // coordinate 3.
                        sheet.Cells[cnt, 13].Value = Clamp(bondSlipPos.GetValue(0), Math.Abs(bond.GetCoordinate(3)), -Math.Abs(bond.GetCoordinate(3)));
                    }
                }
            }
        }
    }
}

/*
 * Computes the SNIP minimum weld throat thickness. A private table holds one set of
 * thickness-to-size steps per weld type code. GetWeldMinTableThickness picks the set matching the
 * weld's type code and reads the step for the thickest connected part. GetWeldMinThickness then
 * caps that value by the thinnest connected part for the fillet weld types.
 */
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck.Detailing;
using System;
using System.Collections.Generic;
using System.Linq;
using WeldingTypeSNIP = PrideZa.ConnectionBasicTypes.Data.WeldingTypeSNIP;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP
{
    /// <summary>
    /// Static calculations for weld detailing constraints for SNIP code
    /// </summary>
    public static class WeldDetailingConstraintsTableSNIP
    {
        /// <summary>
        /// Minimal allowed weld throat thickness for specific plates thickness from weld minimal table
        /// </summary>
        /// <returns></returns>
        private static double GetWeldMinTableThickness(WeldDetailingData weldDetailingData)
        {
            // Takes the matching set with the lowest Ryn, or null when the weld type code has no
            // set. Each of the three listed codes has exactly one set.
            var weldConstraint = weldConstraintTableItems.Where(w => w.weldTypeCode == weldDetailingData.WeldTypeCode).OrderBy(w => w.Ryn).ToList().FirstOrDefault();
            if (weldConstraint != null)
            {
                foreach (var sizes in weldConstraint.WeldSizes)
                {
                    // The comparison is strict, so a thickness of exactly 0.006 skips the first
                    // key and takes the 0.011 step.
                    if (weldDetailingData.ConnPartsMaxThickness < sizes.Key)
                        return sizes.Value;
                }
            }
            // Returned for weld type codes that have no table set, so those welds end with a zero
            // minimum.
            return 0;
        }
        /// <summary>
        /// Minimal weld throat thickness from minimal weld table for smaller plate and weld minimal table for larger plate
        /// </summary>
        /// <returns></returns>
        public static double GetWeldMinThickness(WeldDetailingData weldDetailingData)
        {
            double minWeldGapSizeFromTable = GetWeldMinTableThickness(weldDetailingData);

            if (weldDetailingData.WeldTypeCode == WeldTypeCode.FilletWeldDoubleSided ||
                weldDetailingData.WeldTypeCode == WeldTypeCode.FilletWeldSingleSided)
            {
                // A double-sided fillet with a 0.020 thickest part reads 0.012 from the table, and
                // a 0.008 thinnest part lowers the result to 0.008.
                return Math.Min(minWeldGapSizeFromTable, weldDetailingData.ConnPartsMinThickness);
            }
            else if (weldDetailingData.WeldTypeCode == WeldTypeCode.FilletStructuralWelds)
            {
                // Here the thinnest part is divided by √2 first. A 0.020 thickest part gives 0.010
                // from the table, and a 0.010 thinnest part gives about 0.00707, which is
                // returned.
                return Math.Min(minWeldGapSizeFromTable, weldDetailingData.ConnPartsMinThickness / Math.Sqrt(2));
            }

            // For other welds the value is ok
            return minWeldGapSizeFromTable;
        }

        /// <summary>
        /// Every set passes WeldingTypeSNIP.StructuralWelds and double.MaxValue. The double-sided
        /// and single-sided steps are identical, and the final double.MaxValue key catches any
        /// finite thickness.
        /// </summary>
        private static readonly IList<WeldConstraintTableSet> weldConstraintTableItems = new List<WeldConstraintTableSet>
        { // Minimal weld gap sizes for flare and fillet welds
            new WeldConstraintTableSet(WeldTypeCode.FilletStructuralWelds, WeldingTypeSNIP.StructuralWelds, double.MaxValue,
            new Dictionary<double, double>()
            {
                {0.006, 0.003 },
                {0.011, 0.004 },
                {0.017, 0.006 },
                {0.023, 0.010 },
                {0.033, 0.012 },
                {double.MaxValue, 0.016 }
            }),
            new WeldConstraintTableSet(WeldTypeCode.FilletWeldDoubleSided, WeldingTypeSNIP.StructuralWelds, double.MaxValue,
            new Dictionary<double, double>()
            {
                {0.006, 0.003 },
                {0.011, 0.005 },
                {0.017, 0.008 },
                {0.023, 0.012 },
                {0.033, 0.016 },
                {double.MaxValue, 0.022 }
            }),
            new WeldConstraintTableSet(WeldTypeCode.FilletWeldSingleSided, WeldingTypeSNIP.StructuralWelds, double.MaxValue,
            new Dictionary<double, double>()
            {
                {0.006, 0.003 },
                {0.011, 0.005 },
                {0.017, 0.008 },
                {0.023, 0.012 },
                {0.033, 0.016 },
                {double.MaxValue, 0.022 }
            })
        };
    }
}

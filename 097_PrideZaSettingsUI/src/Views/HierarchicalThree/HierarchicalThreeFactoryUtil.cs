/*
 * Rounds a value for display, picking decimals by units kind and scaling the two length kinds into
 * the selected unit.
 */
using CI.Common.UnitConverters;
using System;
using System.Text;

namespace PrideZa.SettingsUI.Views.HierarchicalThree
{
    /// <summary>
    /// Util methods for HierarchicalThreeFactory
    /// </summary>
    internal static class HierarchicalThreeFactoryUtil
    {
        public static double FormatDouble(double value, UnitsEnum unitsEnum)
        {
            int roundDecimals = 3;
            // Extra-precise dimensionless values, like any unmatched kind, round to two decimals.
            if (unitsEnum == UnitsEnum.DimensionlessExtraPrecise)
            {
                return Math.Round(value, 2);
            }

            IUnitsDataItem udi = null;
            if (unitsEnum == UnitsEnum.Lenght)
            {
                udi = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Lenght);
            }
            else if (unitsEnum == UnitsEnum.LengthSpecial)
            {
                udi = UnitDataControler.Instance.UnitDataObject(UnitsEnum.LengthSpecial);
            }
            if (udi != null)
            {
                // Math.Round throws for more than 15 decimals, so larger settings fall back to
                // three.
                if (udi.Decimals > 15)
                {
                    return Math.Round(value * udi.SelectedUnit.Convert(1.0), roundDecimals);
                }
                // Example: if Convert(1.0) gives 1000 and Decimals is 1, 0.2534 becomes 253.4.
                return Math.Round(value * udi.SelectedUnit.Convert(1.0), udi.Decimals);
            }

            // default
            return Math.Round(value, 2);
        }
    }
}

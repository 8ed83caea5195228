// Stand-in for Revit's units: the unit kinds and display units that the parts name, kept as
// plain data. The parts name no unit of measure (only custom and undefined), so a value converts
// only to its own unit here.
using System;

namespace Autodesk.Revit.DB
{
    public enum UnitType
    {
        UT_Custom = -1,
    }

    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_CUSTOM = -1,
    }

    public static class UnitUtils
    {
        public static bool IsValidDisplayUnit(DisplayUnitType displayUnitType) =>
            displayUnitType != DisplayUnitType.DUT_UNDEFINED && displayUnitType != DisplayUnitType.DUT_CUSTOM
            && Enum.IsDefined(typeof(DisplayUnitType), displayUnitType);

        public static double Convert(double value, DisplayUnitType from, DisplayUnitType to) =>
            from == to ? value : throw new ArgumentException($"No conversion from {from} to {to}.");
    }
}

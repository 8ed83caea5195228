using System;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The deflection limits of a DRD deflection check, as the editor hands them from its check
    /// settings to the calculator's <c>DeflectionCheckValueNode</c>: the total deflection (short and
    /// long term, compared with the total value) and the long-term increment, each with whether it is
    /// checked. Kept with the check value, so serializable.
    /// </summary>
    [Serializable]
    public class DRDeflectionLimitData
    {
        public DRDeflectionLimitData(bool totalDeflectionCheck, double totalDeflectionLimit, bool incrementDeflectionCheck, double incrementDeflectionLimit)
        {
            CalcSTLTDef = totalDeflectionCheck;
            STLTDef = totalDeflectionLimit;
            CalcLongTermDef = incrementDeflectionCheck;
            LongTermDef = incrementDeflectionLimit;
        }

        /// <summary>Whether the total (short and long term) deflection is checked.</summary>
        public bool CalcSTLTDef { get; }

        /// <summary>The limit of the total deflection.</summary>
        public double STLTDef { get; }

        /// <summary>Whether the long-term increment of the deflection is checked.</summary>
        public bool CalcLongTermDef { get; }

        /// <summary>The limit of the long-term increment.</summary>
        public double LongTermDef { get; }
    }
}

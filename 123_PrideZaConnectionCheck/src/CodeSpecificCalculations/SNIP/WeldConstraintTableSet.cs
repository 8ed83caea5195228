using SyneLin.Connections.Data;
using System.Collections.Generic;
using WeldingTypeSNIP = PrideZa.ConnectionBasicTypes.Data.WeldingTypeSNIP;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP
{
    /// <summary>
    /// One row set of the SNIP minimal weld table: for a weld type, welding type and design
    /// resistance Ryn, the minimal weld sizes keyed by the upper limit of the thicker plate.
    /// </summary>
    public class WeldConstraintTableSet
    {
        public WeldConstraintTableSet(WeldTypeCode weldTypeCode, WeldingTypeSNIP weldingType, double ryn, Dictionary<double, double> weldSizes)
        {
            this.weldTypeCode = weldTypeCode;
            WeldingType = weldingType;
            Ryn = ryn;
            WeldSizes = weldSizes;
        }

        /// <summary>
        /// The weld type the set applies to.
        /// </summary>
        public readonly WeldTypeCode weldTypeCode;

        public WeldingTypeSNIP WeldingType { get; }

        public double Ryn { get; }

        /// <summary>
        /// Upper thickness limit (exclusive) to the minimal weld size, in ascending order of limits.
        /// </summary>
        public Dictionary<double, double> WeldSizes { get; }
    }
}

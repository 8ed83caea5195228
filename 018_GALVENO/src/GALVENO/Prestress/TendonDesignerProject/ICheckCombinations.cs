using System;
using System.Runtime.InteropServices;
using GALVENO.StructModel.Loading;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Combination used in a check with its check value.
    /// </summary>
    [Obsolete]
    [Guid("c4cd6b74-3c55-32da-83d5-e88e0288623f")]
    public interface ICheckCombinations
    {
        /// <summary>
        /// Type of the combination.
        /// </summary>
        TypeOfCombi CombiType { get; }

        /// <summary>
        /// The result class.
        /// </summary>
        IResultClass ResultClass { get; }

        /// <summary>
        /// The check value.
        /// </summary>
        double CheckValue { get; set; }
    }
}

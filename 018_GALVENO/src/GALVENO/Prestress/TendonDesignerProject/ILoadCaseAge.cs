using System;
using System.Runtime.InteropServices;
using GALVENO.StructModel.Loading;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Load case with the age of concrete.
    /// </summary>
    [Obsolete]
    [Guid("c7414f11-441d-3c64-923e-eeab8d55e024")]
    public interface ILoadCaseAge
    {
        /// <summary>
        /// The load case.
        /// </summary>
        ILoadCase LoadCase { get; set; }

        /// <summary>
        /// The age of concrete.
        /// </summary>
        GALVENO.Services.Prestress.TimeAxisAge Age { get; set; }

        /// <summary>
        /// Sets the age according to the type of the load case.
        /// </summary>
        void SetAgeByType();
    }
}

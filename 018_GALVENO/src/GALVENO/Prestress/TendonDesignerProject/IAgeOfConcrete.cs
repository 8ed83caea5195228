/*
 * Declares an obsolete, COM-visible contract for load cases tagged with a concrete age. Load cases
 * are merged in or reset from a load-case container, listed for a given TimeAxisAge, and a double
 * is read or written per age through the indexer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.DataModel;
using GALVENO.StructModel.Materials;
using GALVENO.StructModel.Loading;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// The fixed Guid gives the interface a stable COM identity across builds.
    /// </summary>
    [ObsoleteAttribute]
    [Guid("1a43bded-861a-3cd6-ac4f-aa2aec55248c")]
    public interface IAgeOfConcrete
    {

        /// <param name="contLoadCases"></param>
        void UnionLoadCases(IContainer<ILoadCase> contLoadCases);

        /// <param name="contLoadCases"></param>
        void ResetLoadCases(IContainer<ILoadCase> contLoadCases);


        /// <param name="concreteAge"></param>
        /// <returns></returns>
        IEnumerable<ILoadCaseAge> GetLoadCases(Services.Prestress.TimeAxisAge concreteAge);

        IList<ILoadCaseAge> LoadCases { get; }

        /// <param name="concreteAge"></param>
        /// <returns></returns>
        double this[Services.Prestress.TimeAxisAge concreteAge] { get; set; }
    }
}

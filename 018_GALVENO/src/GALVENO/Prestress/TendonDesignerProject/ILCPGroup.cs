using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.StructModel.Loading;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Group of result classes related to a prestress load case.
    /// </summary>
    [Obsolete]
    [Guid("5078eef3-ddfe-3d51-b5a4-54ec39079d30")]
    public interface ILCPGroup : IModelItem, IComparable
    {
        /// <summary>
        /// The prestress load case.
        /// </summary>
        ILoadCase LoadCasePrestress { get; set; }

        /// <summary>
        /// The result classes of the group.
        /// </summary>
        IList<IResultClass> LoadGroup { get; }

        /// <summary>
        /// The SLS combination.
        /// </summary>
        ICombiInput SLSCombination { get; set; }

        /// <summary>
        /// The design status.
        /// </summary>
        CheckResult DesignStatus { get; set; }
    }
}

using System.Collections.Generic;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using PrideZa.Plugin;

namespace SyneLin.StucturalModelFromOpenModel
{
    /// <summary>
    /// Contract for bringing an exchanged Open model and its results into the internal structural
    /// model, and for deriving connection points and substructures from selected BIM items.
    /// </summary>
    public interface IIdeaOpenModelConverter
    {
        /// <summary>
        /// Converts Idea Open model into Idea Structural model
        /// </summary>
        /// <param name="ideaOpenModel">input Open model</param>
        /// <param name="ideaOpenModelResult">id result</param>
        /// <param name="serviceInputParam">service input param</param>
        /// <returns>true on success</returns>
        /// <exception cref="System.Exception">throw error, if error happened</exception>
        bool Import(OpenModel.OpenModel ideaOpenModel, OpenModelResult ideaOpenModelResult, ref IServiceInputParam serviceInputParam);

        /// <summary>
        /// Update connection data
        /// </summary>
        /// <param name="items">items</param>
        /// <param name="serviceInputParam">service input param</param>
        /// <returns>true on success</returns>
        /// <exception cref="System.Exception">throw error, if error happened</exception>
        IList<IConnectionPoint> ConnectionDataUpdate(List<BIMItemId> items, IServiceInputParam serviceInputParam);
        /// <summary>
        /// Builds a substructure from the selected items; unlike Import, the service input
        /// parameter is passed by value, so the caller's reference is never replaced.
        /// </summary>
        ISubStructure SubStructureGenerator(List<BIMItemId> items, IServiceInputParam serviceInputParam);
    }
}

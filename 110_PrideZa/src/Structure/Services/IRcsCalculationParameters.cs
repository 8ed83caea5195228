using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.WsBasicTypes;
using PrideZa.Structure.Results;
using System.Collections.Generic;

namespace PrideZa.Structure.Services
{
    /// <summary>
    /// Data for check ServicePointCommon services
    /// </summary>
    public interface IRcsCalculationParameters : ICalculationParameters
    {
        /// <summary>
        /// database structure
        /// </summary>
        IIdeaProject IdeaProject { get; }

        /// <summary>
        /// adapter for WSRetypingInput
        /// </summary>
        IServiceInputParam ServiceInputParam { get; }

        /// <summary>
        /// unit converter
        /// </summary>
        ISystemLengthProvider SystemLengthProvider { get; }

        /// <summary>
        /// global analysis results
        /// </summary>
        FemResults FemResults { get; }

        /// <summary>
        /// list of model design members
        /// </summary>
        IList<IReinforcedDesignMember> DesignMembers { get; }

        /// <summary>
        /// model sub structure
        /// </summary>
        ISubStructure Substructure { get; }

        /// <summary>
        /// global structural model.
        /// </summary>
        CI.DataModel.IContainerStorage Storage { get; }
    }
}

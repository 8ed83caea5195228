/*
 * Holds a substructure's connection models, member models, point supports, item repository and
 * non-conformity issues, all read-only. It also creates connection and member models and looks up
 * member models.
 */
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections.Structure
{
    public interface IGeometricalModel
    {
        ICollection<IConnInSubstructModel> Connections { get; }

        ICollection<IMemberInSubstructureModel> MembersInSubstructure { get; }

        INonConformityIssues NonConformityIssues { get; }

        IModelItemsRepository Repository { get; }

        IList<IPointSupportNode> Supports { get; }

        IConnectionModel CreateConnection(IConnectionPoint cp);

        /// <summary>
        /// Besides the design member, a script execution context must be passed in.
        /// </summary>
        IMemberInSubstructureModel CreateContMemberModel(IScriptExecutionContext context,IDesignMemberInSubStructure dm);

        /// <summary>
        /// Looks up a member model by an integer design member id.
        /// </summary>
        IMemberInSubstructureModel GetMemberModel(int designMemberId);
    }
}

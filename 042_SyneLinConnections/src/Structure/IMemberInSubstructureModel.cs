/*
 * A connection model for one member, which exposes that design member read-only.
 */
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IMemberInSubstructureModel: IConnectionModel
    {
        IDesignMemberInSubStructure DesignMember { get; }
    }
}

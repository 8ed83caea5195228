/*
 * A connection model that also exposes its connection point in the substructure.
 */
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IConnInSubstructModel: IConnectionModel
    {
        IConnectionPoint ConnectionPoint { get; }
    }
}

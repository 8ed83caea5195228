/*
 * Top-level steel model that joins a substructure, a loading model and a geometrical model, all
 * settable.
 */
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface ISteelStructureModel
    {
        ISubStructure Substructure { get; set; }

        ILoadingModel Loading { get; set; }

        IGeometricalModel Geometry { get; set; }
    }
}

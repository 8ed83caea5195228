/*
 * A rebar connection part that holds its compound assembly, diameter, material, local coordinate
 * system, part type, type sequence number and original model id, and can return its bounding box.
 */
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    public interface IRebar:IConnectionPart
    {
        ICompoundConnectionPart Assembly { get; }

        double Diameter { get; set; }

        IMaterial Material { get; set; }

        new IMatrix44 LCS { get; set; }

        ConnectionPartType PartType { get; set; }

        BoundingBox3D GetBoundingBox() ;

        int PartTypeSequenceNum { get; set; }

        string OriginalModelId { get; set; }
    }
}

/*
 * A solid part of a compound assembly with an original mesh and a current mesh. Both are get-only,
 * so changes to them go through ResetGeometry and SetModifiedGeometry.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Model
{
    public interface ISolidBlock:IConnectionPart
    {
        ICompoundConnectionPart Assembly { get; }

        ISurfaceMesh OriginalGeometry { get; }

        ISurfaceMesh Geometry { get; }

        void ResetGeometry(ISurfaceMesh geometry);

        void SetModifiedGeometry(ISurfaceMesh modifiedGeometry);

    }
}

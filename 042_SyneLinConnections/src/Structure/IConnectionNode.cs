/*
 * A node with a settable id, a 3D position, a connection model and a project path string.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IConnectionNode
    {
        int Id { get; set; }

        IPoint3D Position { get; set; }

        IConnectionModel ConnectionModel { get; set; }

        string PathToProject { get; set; }
    }
}

// Stand-in for Triangle.NET's TriangleNet.Geometry.ITriangle (not served here): a triangle given
// by the identifiers of its three vertices.
namespace TriangleNet.Geometry
{
    public interface ITriangle
    {
        /// <summary>The identifier of the corner at index 0, 1 or 2.</summary>
        int GetVertexID(int index);
    }
}

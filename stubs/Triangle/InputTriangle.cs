// Stand-in for Triangle.NET's TriangleNet.IO.InputTriangle (not served here): a triangle read in
// from its three vertex identifiers.
using TriangleNet.Geometry;

namespace TriangleNet.IO
{
    public class InputTriangle : ITriangle
    {
        private readonly int[] vertices;

        public InputTriangle(int p0, int p1, int p2)
        {
            vertices = new[] { p0, p1, p2 };
        }

        public int GetVertexID(int index)
        {
            return vertices[index];
        }
    }
}

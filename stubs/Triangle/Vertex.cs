// Stand-in for Triangle.NET's TriangleNet.Geometry.Vertex (not served here): a mesh point with
// its coordinates and the identifier its caller gives it.
namespace TriangleNet.Geometry
{
    public class Vertex
    {
        public Vertex()
        {
        }

        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public int ID { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }
}

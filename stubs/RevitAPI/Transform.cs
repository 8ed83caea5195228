// Stand-in for Revit's Transform: a coordinate system's three basis vectors.
namespace Autodesk.Revit.DB
{
    public class Transform
    {
        public Transform(Transform source)
        {
            BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform() { }

        public static Transform Identity =>
            new Transform { BasisX = XYZ.BasisX, BasisY = XYZ.BasisY, BasisZ = XYZ.BasisZ };

        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public bool AlmostEqual(Transform other) =>
            BasisX.IsAlmostEqualTo(other.BasisX)
            && BasisY.IsAlmostEqualTo(other.BasisY) && BasisZ.IsAlmostEqualTo(other.BasisZ);
    }
}

// Stand-in for Advance Steel's Geometry.Matrix3d (host API, not served): a 4x4 affine transform.
namespace Autodesk.AdvanceSteel.Geometry
{
    public class Matrix3d
    {
        private readonly double[,] m = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        public Matrix3d() { }

        public Matrix3d SetCoordSystem(Point3d origin, Vector3d xAxis, Vector3d yAxis, Vector3d zAxis)
        {
            var axes = new[] { xAxis, yAxis, zAxis };
            for (int c = 0; c < 3; c++) { m[0, c] = axes[c].x; m[1, c] = axes[c].y; m[2, c] = axes[c].z; }
            m[0, 3] = origin.x; m[1, 3] = origin.y; m[2, 3] = origin.z;
            return this;
        }

        public void GetCoordSystem(out Point3d origin, out Vector3d xAxis, out Vector3d yAxis, out Vector3d zAxis)
        {
            origin = new Point3d(m[0, 3], m[1, 3], m[2, 3]);
            xAxis = new Vector3d(m[0, 0], m[1, 0], m[2, 0]);
            yAxis = new Vector3d(m[0, 1], m[1, 1], m[2, 1]);
            zAxis = new Vector3d(m[0, 2], m[1, 2], m[2, 2]);
        }

        /// <summary>The inverse of this transform, as a new matrix: this one stays as it is.</summary>
        public Matrix3d GetInverse()
        {
            double a = m[0, 0], b = m[0, 1], c = m[0, 2], d = m[1, 0], e = m[1, 1], f = m[1, 2], g = m[2, 0], h = m[2, 1], i = m[2, 2];
            double det = a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
            if (det == 0) throw new System.InvalidOperationException("The transform has no inverse.");
            var r = new[,]
            {
                { (e * i - f * h) / det, (c * h - b * i) / det, (b * f - c * e) / det },
                { (f * g - d * i) / det, (a * i - c * g) / det, (c * d - a * f) / det },
                { (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det },
            };
            double tx = m[0, 3], ty = m[1, 3], tz = m[2, 3];
            var inverse = new Matrix3d();
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++) inverse.m[row, col] = r[row, col];
                inverse.m[row, 3] = -(r[row, 0] * tx + r[row, 1] * ty + r[row, 2] * tz);
            }
            return inverse;
        }

        public double[,] Values => (double[,])m.Clone();

        internal Point3d Transform(Point3d p) => new Point3d(
            m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3],
            m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3],
            m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]);

        internal Vector3d Transform(Vector3d v) => new Vector3d(
            m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z,
            m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z,
            m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z);
    }
}

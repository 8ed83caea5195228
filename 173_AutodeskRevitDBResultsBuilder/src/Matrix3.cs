using System;
using System.Linq;
using ResultsPackageBuildPanel.ImplementationClasses;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// A simple 3x3 matrix class.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("[{m_matrix[0][0]}, {m_matrix[0][1]}, {m_matrix[0][2]}] / [{m_matrix[1][0]}, {m_matrix[1][1]}, {m_matrix[1][2]}] / [{m_matrix[2][0]}, {m_matrix[2][1]}, {m_matrix[2][2]}]")]
    class Matrix3
    {
        /// <summary>
        /// Dimensions of the matrix.
        /// </summary>
        private const int dim = 3;

        /// <summary>
        /// Swap two values of the same type.
        /// </summary>
        public static void Swap<T>(ref T a, ref T b)
        {
            T c = a; a = b; b = c;
        }

        /// <summary>
        /// The data of the matrix.
        /// </summary>
        public double[][] m_matrix = new double[][] { new double[3],new double[3],new double[3] };


        /// <summary>
        /// Default initialized constructor.
        /// </summary>
        public Matrix3()
        {

        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Matrix3(Matrix3 other)
        {
            for (int i = 0; i < dim; ++i)
            {
                for (int j = 0; j < dim; ++j)
                {
                    m_matrix[i][j] = other.m_matrix[i][j];
                }
            }
        }

        /// <summary>
        /// Returns the identity matrix.
        /// </summary>
        public static Matrix3 Identity()
        {
            Matrix3 result = new Matrix3();

            for (int i = 0; i < dim; ++i)
                result.m_matrix[i][i] = 1.0;

            return result;
        }

        /// <summary>
        /// Construct a rotation matrix by an angle around Z axis.
        /// </summary>
        /// <param name="angle">Rotation angle in radians.</param>
        public static Matrix3 RotateZ(double angle)
        {

            Matrix3 result = Identity();

            double cosine = Math.Cos(angle);
            double sine = Math.Sin(angle);

            result.m_matrix[0][0] = cosine;
            result.m_matrix[1][1] = cosine;
            result.m_matrix[0][1] = sine;
            result.m_matrix[1][0] = -sine;

            return result;
        }

        /// <summary>
        /// Construct a rotation matrix that does rotation by ZX from the direction and the normal.
        /// </summary>
        public static Matrix3 RotationByZX(Vector3 normal, Vector3 directionX)
        {
            Matrix3 result = Identity();

            // This will construct a matrix that aligns normal to z axis, and directionX to x axis.

            Vector3 directionY = normal.CrossProduct(directionX);

            if (directionY.Length < 0.0000001)
            {
                return result;
            }

            normal = normal.Normalize();
            directionY = directionY.Normalize();
            directionX = directionY.CrossProduct(normal);

            result.m_matrix[0][0] = directionX.X;
            result.m_matrix[0][1] = directionX.Y;
            result.m_matrix[0][2] = directionX.Z;
            result.m_matrix[1][0] = directionY.X;
            result.m_matrix[1][1] = directionY.Y;
            result.m_matrix[1][2] = directionY.Z;
            result.m_matrix[2][0] = normal.X;
            result.m_matrix[2][1] = normal.Y;
            result.m_matrix[2][2] = normal.Z;

            return result;
        }

        /// <summary>
        /// Returns the transpose matrix of the current one.
        /// </summary>
        public Matrix3 Transpose()
        {
            Matrix3 result = new Matrix3(this);

            for (int i = 0; i < dim; ++i)
            {
                for (int j = i + 1; j < dim; ++j)
                {
                    Swap(ref result.m_matrix[i][j], ref result.m_matrix[j][i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Access element of the matrix by index.
        /// </summary>
        /// <param name="x">X index.</param>
        /// <param name="y">Y index.</param>
        public double this[int x, int y]
        {
            get { return m_matrix[x][y]; }
            set { m_matrix[x][y]=value; }
        }

        /// <summary>
        /// Matrix multiplication operator.
        /// </summary>
        /// <param name="m1">Left matrix.</param>
        /// <param name="m2">Right matrix.</param>
        public static Matrix3 operator *(Matrix3 m1, Matrix3 m2)
        {
            Matrix3 result = new Matrix3();

            result.m_matrix[0][0] = m1.m_matrix[0][0] * m2.m_matrix[0][0] + m1.m_matrix[0][1] * m2.m_matrix[1][0] + m1.m_matrix[0][2] * m2.m_matrix[2][0];
            result.m_matrix[0][1] = m1.m_matrix[0][0] * m2.m_matrix[0][1] + m1.m_matrix[0][1] * m2.m_matrix[1][1] + m1.m_matrix[0][2] * m2.m_matrix[2][1];
            result.m_matrix[0][2] = m1.m_matrix[0][0] * m2.m_matrix[0][2] + m1.m_matrix[0][1] * m2.m_matrix[1][2] + m1.m_matrix[0][2] * m2.m_matrix[2][2];

            result.m_matrix[1][0] = m1.m_matrix[1][0] * m2.m_matrix[0][0] + m1.m_matrix[1][1] * m2.m_matrix[1][0] + m1.m_matrix[1][2] * m2.m_matrix[2][0];
            result.m_matrix[1][1] = m1.m_matrix[1][0] * m2.m_matrix[0][1] + m1.m_matrix[1][1] * m2.m_matrix[1][1] + m1.m_matrix[1][2] * m2.m_matrix[2][1];
            result.m_matrix[1][2] = m1.m_matrix[1][0] * m2.m_matrix[0][2] + m1.m_matrix[1][1] * m2.m_matrix[1][2] + m1.m_matrix[1][2] * m2.m_matrix[2][2];

            result.m_matrix[2][0] = m1.m_matrix[2][0] * m2.m_matrix[0][0] + m1.m_matrix[2][1] * m2.m_matrix[1][0] + m1.m_matrix[2][2] * m2.m_matrix[2][0];
            result.m_matrix[2][1] = m1.m_matrix[2][0] * m2.m_matrix[0][1] + m1.m_matrix[2][1] * m2.m_matrix[1][1] + m1.m_matrix[2][2] * m2.m_matrix[2][1];
            result.m_matrix[2][2] = m1.m_matrix[2][0] * m2.m_matrix[0][2] + m1.m_matrix[2][1] * m2.m_matrix[1][2] + m1.m_matrix[2][2] * m2.m_matrix[2][2];

            return result;
        }

        /// <summary>
        /// Matrix/vector multiplication operator.
        /// </summary>
        /// <param name="m">The matrix.</param>
        /// <param name="v">The vector.</param>
        public static Vector3 operator *(Matrix3 m, Vector3 v)
        {
            Vector3 result = new Vector3();

            result.X = m.m_matrix[0][0] * v.X + m.m_matrix[0][1] * v.Y + m.m_matrix[0][2] * v.Z;
            result.Y = m.m_matrix[1][0] * v.X + m.m_matrix[1][1] * v.Y + m.m_matrix[1][2] * v.Z;
            result.Z = m.m_matrix[2][0] * v.X + m.m_matrix[2][1] * v.Y + m.m_matrix[2][2] * v.Z;

            return result;
        }
    }
}

namespace StructuralModelTools
{
    using CI.Geometry3D;
    using GALVENO.StructModel.Structure;

    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// The local system at a point of a bar's path, as StructuralModelCreator reads it (its matrix
        /// and x axis). Reinforcement3DOperations.CombineRegions declares this class in another version (LCSys,
        /// Ecc, GetAxisX, ...); this piece stands in for it while .CombineRegions waits, and is joined with it
        /// when .CombineRegions is built (its LCSys is this Matrix).
        /// </summary>
        public partial class LCSysAtPath
        {
            /// <summary>Initializes a new instance of the <see cref="LCSysAtPath"/> class on a local system.</summary>
            public LCSysAtPath(IMatrix44 matrix)
            {
                this.Matrix = matrix;
            }

            /// <summary>Gets or sets the local system.</summary>
            public IMatrix44 Matrix { get; set; }

            /// <summary>Gets the x axis of the local system.</summary>
            public Vector3D AxisX => this.Matrix.AxisX;
        }

        /// <summary>
        /// Moves a bar's shape from the global system into a local one (StructuralModelCreator moves
        /// merged stirrups into their parent's system at their first pattern): each point of its
        /// axis is transformed in place.
        /// </summary>
        public static void TransformShape(RebarShape shape, IMatrix44 lcs)
        {
            if (shape == null || lcs == null)
            {
                return;
            }

            foreach (IRebarPoint3D point in shape.RebarPointsPrimary)
            {
                IPoint3D local = lcs.TransformToLCS(point);
                point.X = local.X;
                point.Y = local.Y;
                point.Z = local.Z;
            }
        }
    }
}

// Stand-in for Tekla Structures' Model.Solid (host API, not served): the box around an object's points; the
// stand-in computes no faces.
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    public class Solid
    {
        internal readonly List<Face> Faces = new List<Face>();

        internal Solid(ModelObject owner)
        {
            var points = owner is Part p ? p.ReferencePoints() : new Point[0];
            if (points.Length == 0) points = new[] { new Point() };
            MinimumPoint = new Point(points.Min(q => q.X), points.Min(q => q.Y), points.Min(q => q.Z));
            MaximumPoint = new Point(points.Max(q => q.X), points.Max(q => q.Y), points.Max(q => q.Z));
        }

        public Point MinimumPoint { get; }
        public Point MaximumPoint { get; }
        public FaceEnumerator GetFaceEnumerator() => new FaceEnumerator(Faces);

        public enum SolidCreationTypeEnum { NORMAL, RAW, FITTED, HIGH_ACCURACY }
    }
}

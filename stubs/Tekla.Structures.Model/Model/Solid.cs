// Stand-in for Tekla Structures' Model.Solid (host API, not served): a part's solid as the faces set on it.
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    public class Solid
    {
        public enum SolidCreationTypeEnum { NORMAL, RAW, FITTED, PLANECUTTED }

        public List<Face> Faces { get; } = new List<Face>();
        public Point MinimumPoint { get; set; } = new Point();
        public Point MaximumPoint { get; set; } = new Point();

        public FaceEnumerator GetFaceEnumerator() => new FaceEnumerator(Faces);
    }
}

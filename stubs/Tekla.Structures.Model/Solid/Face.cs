// Stand-in for Tekla Structures' Solid faces, loops and vertices (host API, not served): a part's solid as
// its faces, each with its normal and its loops of corner points.
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Solid
{
    public class Face
    {
        public Vector Normal { get; set; } = new Vector();
        public List<Loop> Loops { get; } = new List<Loop>();
        public LoopEnumerator GetLoopEnumerator() => new LoopEnumerator(Loops);
    }

    public class Loop
    {
        public List<Point> Vertices { get; } = new List<Point>();
        public VertexEnumerator GetVertexEnumerator() => new VertexEnumerator(Vertices);
    }

    public class ItemEnumerator<T> : System.Collections.IEnumerator where T : class
    {
        private readonly IList<T> items;
        private int index = -1;
        internal ItemEnumerator(IList<T> items) { this.items = items; }
        public T Current => index >= 0 && index < items.Count ? items[index] : null;
        object System.Collections.IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
    }

    public class FaceEnumerator : ItemEnumerator<Face> { internal FaceEnumerator(IList<Face> f) : base(f) { } }
    public class LoopEnumerator : ItemEnumerator<Loop> { internal LoopEnumerator(IList<Loop> l) : base(l) { } }
    public class VertexEnumerator : ItemEnumerator<Point> { internal VertexEnumerator(IList<Point> p) : base(p) { } }
}

// Stand-in for Tekla Structures' Solid faces, loops and vertices (host API, not served): plain lists with
// enumerators over them.
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Solid
{
    public class Face
    {
        public Face(Vector normal, IEnumerable<Loop> loops) { Normal = normal; Loops = new List<Loop>(loops); }
        public Vector Normal { get; }
        internal List<Loop> Loops { get; }
        public LoopEnumerator GetLoopEnumerator() => new LoopEnumerator(Loops);
    }

    public class Loop
    {
        public Loop(IEnumerable<Point> vertices) { Vertices = new List<Point>(vertices); }
        internal List<Point> Vertices { get; }
        public VertexEnumerator GetVertexEnumerator() => new VertexEnumerator(Vertices);
    }

    public class ListEnumerator<T> : IEnumerator where T : class
    {
        private readonly List<T> items;
        private int index = -1;
        internal ListEnumerator(List<T> items) { this.items = items; }
        public T Current => index >= 0 && index < items.Count ? items[index] : null;
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
    }

    public class FaceEnumerator : ListEnumerator<Face> { internal FaceEnumerator(List<Face> items) : base(items) { } }
    public class LoopEnumerator : ListEnumerator<Loop> { internal LoopEnumerator(List<Loop> items) : base(items) { } }
    public class VertexEnumerator : ListEnumerator<Point> { internal VertexEnumerator(List<Point> items) : base(items) { } }
}

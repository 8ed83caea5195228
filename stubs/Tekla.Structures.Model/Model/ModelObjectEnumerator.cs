// Stand-in for Tekla Structures' ModelObjectEnumerator (host API, not served): walks a list of model objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Model
{
    public class ModelObjectEnumerator : IEnumerator, IEnumerable
    {
        public static bool AutoFetch { get; set; }

        private readonly List<ModelObject> items;
        private int index = -1;

        public ModelObjectEnumerator() : this(Enumerable.Empty<ModelObject>()) { }
        internal ModelObjectEnumerator(IEnumerable<ModelObject> items) { this.items = items.ToList(); }

        public ModelObject Current => index >= 0 && index < items.Count ? items[index] : null;
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
        public int GetSize() => items.Count;
        public IEnumerator GetEnumerator() => this;
    }
}

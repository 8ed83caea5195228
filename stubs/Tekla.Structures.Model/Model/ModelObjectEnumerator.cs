// Stand-in for Tekla Structures' ModelObjectEnumerator (host API, not served): walks a list of model objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Model
{
    public class ModelObjectEnumerator : IEnumerator
    {
        private readonly List<ModelObject> items;
        private int index = -1;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> items) { this.items = items.ToList(); }

        public ModelObject Current => index >= 0 && index < items.Count ? items[index] : null;
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
        public int GetSize() => items.Count;
    }
}

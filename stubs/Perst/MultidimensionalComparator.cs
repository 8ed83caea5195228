// Stand-in for Perst's MultidimensionalComparator: compares objects one dimension at a time.
using System;

namespace Perst
{
    [Serializable]
    public abstract class MultidimensionalComparator<T> : Persistent
    {
        public abstract CompareResult Compare(T m1, T m2, int component);

        public abstract int NumberOfDimensions { get; }

        public abstract T CloneField(T src, int component);
    }
}

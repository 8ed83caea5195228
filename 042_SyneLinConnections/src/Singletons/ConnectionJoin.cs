namespace Singletons;

using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

/// <summary>
/// Plate modified by a cut together with the cutting outlines
/// </summary>
internal sealed class PlateCut
{
    public IPlate ModifiedPlate { get; set; }

    public IList<IPolyLine3D> Cut { get; set; }
}

/// <summary>
/// Equality comparer of 3D segments
/// </summary>
internal sealed class SegmentComparer : IEqualityComparer<ISegment3D>
{
    /// <summary>
    /// Created lazily on first read with no locking, so concurrent first reads may each build a
    /// separate comparer; they behave identically.
    /// </summary>
    private static SegmentComparer instance;

    public static SegmentComparer Instance
    {
        get
        {
            SegmentComparer comparer = instance;
            if (comparer == null)
            {
                comparer = new SegmentComparer();
                instance = comparer;
            }

            return comparer;
        }
    }

    /// <summary>
    /// Equality is geometric, delegated to GeomOperation, so GetHashCode must stay consistent with
    /// it for dictionaries and Distinct.
    /// </summary>
    public bool Equals(ISegment3D x, ISegment3D y)
    {
        return GeomOperation.IsEqual(x, y);
    }

    public int GetHashCode(ISegment3D obj)
    {
        return GeomOperation.GetSegmentHash(obj);
    }
}

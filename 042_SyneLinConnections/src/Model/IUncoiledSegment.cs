/*
 * One strip of an uncoiled part, bounded by front and back edges and owned by a plate, with a
 * read-only width and index and an LCS returned by GetLCS.
 */
using CI.Geometry3D;
using System;

namespace SyneLin.Connections.Model
{
    public interface IUncoiledSegment
    {
        ILineSegment3D FrontEdge { get; set; }

        ILineSegment3D BackEdge { get; set; }

        IPlate SegmentOwner { get; set; }

        double Width { get; }

        IMatrix44 GetLCS();

        int Index { get; }
    }
}

// Stand-in for the ClipperLib polygon clipping library: the options that the parts hand to their clipping and offset controllers.
namespace ClipperLib
{
    /// <summary>Whether a path is clipped or clips.</summary>
    public enum PolyType
    {
        ptSubject,
        ptClip,
    }

    /// <summary>Which areas count as inside a path.</summary>
    public enum PolyFillType
    {
        pftNonZero,
    }

    /// <summary>How the corners of an offset path are joined.</summary>
    public enum JoinType
    {
        jtSquare,
        jtRound,
        jtMiter,
    }

    /// <summary>How the ends of an offset path are closed.</summary>
    public enum EndType
    {
        etClosedPolygon,
        etOpenButt,
        etOpenRound,
    }
}

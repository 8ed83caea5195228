namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point given relative to a vertex of a master component or opening: the vertex and the
    /// distances from it.
    /// </summary>
    public interface IRelativeInputPointParam
    {
        MemberPart2D MasterComponent { get; }

        IOpeningParam MasterOpening { get; }

        int VertexInx { get; }

        double DistanceX { get; }

        double DistanceZ { get; }
    }
}

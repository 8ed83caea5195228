namespace SyneLin.DRDesign
{
    /// <summary>
    /// A line given by its two end points, each relative to a master component or opening.
    /// </summary>
    public interface ILine2DInputParam
    {
        IRelativeInputPointParam LineBegPoint { get; }

        IRelativeInputPointParam LineEndPoint { get; }
    }
}

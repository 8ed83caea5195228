namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// A line given directly by its two end points.
    /// </summary>
    public class Line2DInputParam : DRDesignParamBase, ILine2DInputParam
    {
        public IRelativeInputPointParam LineBegPoint { get; set; }

        public IRelativeInputPointParam LineEndPoint { get; set; }
    }
}

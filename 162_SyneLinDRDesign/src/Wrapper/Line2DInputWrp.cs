using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign.Wrapper
{
    /// <summary>
    /// A line's data as the commands read it: its two end points wrapped.
    /// </summary>
    public class Line2DInputWrp : DRDesignParamWrapper<Line2DInputData>, ILine2DInputParam
    {
        public Line2DInputWrp(IDRDesignScriptEngine engine, Line2DInputData data)
            : base(engine, data)
        {
            LineBegPoint = data.LineBegPoint == null ? null : new RelativeInputPointWrp(engine, data.LineBegPoint);
            LineEndPoint = data.LineEndPoint == null ? null : new RelativeInputPointWrp(engine, data.LineEndPoint);
        }

        public IRelativeInputPointParam LineBegPoint { get; }

        public IRelativeInputPointParam LineEndPoint { get; }
    }
}

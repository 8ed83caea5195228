using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign.Wrapper
{
    /// <summary>
    /// A relative point's data as the commands read it: its master component and opening are
    /// found in the model by their paths.
    /// </summary>
    public class RelativeInputPointWrp : DRDesignParamWrapper<RelativeInputPointData>, IRelativeInputPointParam
    {
        public RelativeInputPointWrp(IDRDesignScriptEngine engine, RelativeInputPointData data)
            : base(engine, data)
        {
        }

        public MemberPart2D MasterComponent => EvaluateValue<MemberPart2D>(Data.MasterComponentPath);

        public IOpeningParam MasterOpening => EvaluateValue<IOpeningParam>(Data.MasterOpeningPath);

        public int VertexInx => Data.VertexInx;

        public double DistanceX => Data.DistanceX;

        public double DistanceZ => Data.DistanceZ;
    }
}

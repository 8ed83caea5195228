namespace SyneLin.DRDesign
{
    /// <summary>
    /// A material diagram of the DR 2D model for concrete.
    /// </summary>
    public interface IMaterialDiagramConcrete : AnalysisModel.IMaterialDiagram
    {
    }
}

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A material diagram of the DR 2D model for reinforcing steel.
    /// </summary>
    public interface IMaterialDiagramReinfSteel : AnalysisModel.IMaterialDiagram
    {
    }
}

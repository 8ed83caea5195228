namespace SyneLin.DRDesign
{
    /// <summary>
    /// A material diagram of the DR 2D model for prestressing steel.
    /// </summary>
    public interface IMaterialDiagramPrestressSteel : AnalysisModel.IMaterialDiagram
    {
    }
}

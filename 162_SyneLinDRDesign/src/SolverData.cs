namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of the data of the DR 2D model that only the analysis uses (points and lines where
    /// nodes are made, links between points): it is kept by the member beside its parts.
    /// </summary>
    public abstract class SolverData : Model2DBase
    {
    }
}

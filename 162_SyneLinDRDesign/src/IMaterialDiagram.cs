namespace SyneLin.DRDesign
{
    /// <summary>
    /// A material diagram (stress-strain relation) of the DR 2D model.
    /// </summary>
    public interface IMaterialDiagram
    {
    }
}

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The parameters of a dapped end of the DR 2D model, which inclined bars name as their master.
    /// </summary>
    public interface IDappedEndParam
    {
    }
}

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The parameters of an opening of the DR 2D model, which reinforcements and lines on edges
    /// name as their master.
    /// </summary>
    public interface IOpeningParam
    {
        int OperationId { get; }

        string Name { get; }
    }
}

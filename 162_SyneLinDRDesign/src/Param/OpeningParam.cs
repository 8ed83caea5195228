namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// An opening given directly by its name and operation.
    /// </summary>
    public class OpeningParam : DRDesignParamBase, IOpeningParam
    {
        public int OperationId { get; set; }

        public string Name { get; set; }
    }
}

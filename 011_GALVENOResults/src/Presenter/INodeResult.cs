namespace GALVENO.Results.Presenter {
    /// <summary>
    /// The result value at one node of an element.
    /// </summary>
    public interface INodeResult {
        int Idnode { get; set; }

        double Value { get; set; }
    }
}

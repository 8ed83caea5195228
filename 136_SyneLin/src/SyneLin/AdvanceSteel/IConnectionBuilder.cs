namespace SyneLin.AdvanceSteel
{
    /// <summary>
    /// Implementations recreate one exported connection in the CAD model; Factory must be set
    /// before GenerateModel uses it.
    /// </summary>
    public interface IConnectionBuilder
    {
        /// <summary>
        /// Gets or sets the factory.
        /// </summary>
        /// <value>The factory.</value>
        IFactory Factory { get; set; }

        /// <summary>
        /// Builds the model.
        /// </summary>
        /// <param name="conData">The con data.</param>
        void GenerateModel(SyneLin.OpenModel.Connection.ConnectionData conData);
    }
}

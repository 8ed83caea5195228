namespace PlugIn.DesignSummary
{
    /// <summary>
    /// Design Summary Plugin must implement this interface
    /// </summary>
    public interface IPlugInDesignSummary
    {
        /// <summary>
        /// Design Summary menu command (triggered by menu)
        /// </summary>
        /// <param name="id">ID of the command</param>
        /// <param name="value">Value for the command (depend on type of command)</param>
        void Command(string id, object value);
    }
}

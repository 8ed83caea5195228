namespace SyneLin.ConnectionHelper
{
    /// <summary>
    /// What the connection project manager asks a link to do when it hands a connection over.
    /// </summary>
    public enum TypeOfPrecedure
    {
        /// <summary>
        /// Receive the data of a connection from the model and open it.
        /// </summary>
        Receive,

        /// <summary>
        /// Update the geometry of an existing connection (or of a new one) from the model.
        /// </summary>
        Update,

        /// <summary>
        /// Only create the open model of the selection, without a connection project.
        /// </summary>
        CreateIOM,
    }
}

namespace SyneLin.ConnectionHelper
{
    /// <summary>
    /// Carries one request of the connection project manager to a link: what to do with the
    /// connection (TypeOfPrecedure) and which item of the model it is about.
    /// </summary>
    public class CallerManager
    {
        /// <summary>
        /// What the link is asked to do; a new manager receives.
        /// </summary>
        public TypeOfPrecedure TypeOfPrecedure { get; set; } = TypeOfPrecedure.Receive;

        /// <summary>
        /// The model item (the node or connection point id) the request is about; its text names
        /// the connection file. A new manager has 0.
        /// </summary>
        public object SelectedItem { get; set; } = 0;

        /// <summary>
        /// True when a re-export takes the connection's parts from the model again.
        /// </summary>
        public bool ReInputParts { get; set; }
    }
}

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A view that presents one object of the model and edits it, usually through a copy of its own
    /// (<see cref="PresentedInstance"/>); <see cref="PropEditDialog"/> commits or cancels the edits.
    /// </summary>
    public interface IObjectPresenter
    {
        /// <summary>
        /// The object of the model presented; setting it binds the view to it (or to its copy).
        /// </summary>
        object PresentedModelItem { get; set; }

        /// <summary>
        /// The object the view edits: the presented item itself or its copy.
        /// </summary>
        object PresentedInstance { get; }

        /// <summary>
        /// True when the caller has to read the edits from <see cref="PresentedInstance"/>.
        /// </summary>
        bool WorkWithClone { get; }

        /// <summary>
        /// Accepts the edits; false when they can't be accepted.
        /// </summary>
        bool Commit();

        /// <summary>
        /// Drops the edits.
        /// </summary>
        void Cancel();
    }
}

using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="SetMaterialReadOnlyAction"/> the state
    /// </summary>
    public sealed class SetMaterialReadOnlyAction : IAction
    {
        /// <summary>
        /// Readonly, so the flag stays as given to the constructor for the life of the action.
        /// </summary>
        private readonly bool readOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetMaterialReadOnlyAction"/> class.
        /// </summary>
        public SetMaterialReadOnlyAction(bool readOnly)
        {
            // The value is stored as given; true and false are both accepted without checks.
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        public bool ReadOnly => readOnly;

        /// <summary>
        /// Whether the materials become read-only; another name of <see cref="ReadOnly"/>.
        /// </summary>
        public bool IsReadOnly => readOnly;
    }
}

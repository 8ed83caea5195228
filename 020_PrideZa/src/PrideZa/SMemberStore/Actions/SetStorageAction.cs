using PrideZa.Store.Model;
using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Base class for actions that <see cref="SetStorageAction"/> state
    /// </summary>
    public abstract class SetStorageAction : IChangeModelAction
    {
        /// <summary>
        /// Gets or sets a value indicating storage with material collections
        /// </summary>
        public ContainerStorageImmutable Storage
        {
            // Readable by reducers that replace the state's storage with this value.
            get;
            // Only derived actions assign it, so each subtype decides how the storage is built.
            protected set;
        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public ChangeLogger ChangeLog { get; protected set; }

        /// <summary>
        /// Sets the storage that the action carries (a derived action's new model).
        /// </summary>
        protected void Set(ContainerStorageImmutable storage) => Storage = storage;

        /// <summary>
        /// Sets the storage that the action carries; another name of <see cref="Set(ContainerStorageImmutable)"/>.
        /// </summary>
        protected void SetStorage(ContainerStorageImmutable storage) => Set(storage);

        /// <summary>
        /// Sets the record of the changes that made the carried storage.
        /// </summary>
        protected void Set(ChangeLogger changeLog) => ChangeLog = changeLog;

        /// <summary>
        /// Sets the record of the changes; another name of <see cref="Set(ChangeLogger)"/>.
        /// </summary>
        protected void SetChangeLogger(ChangeLogger changeLog) => Set(changeLog);

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public ConnectionState ChangedConnection { get; set; }

        /// <summary>
        /// Returns an empty string for every storage action, so log output does not show which
        /// storage change was made.
        /// </summary>
        public override string ToString()
        {
            // Same empty text as the results actions' override.
            return "";
        }
    }
}

using System;

namespace SyneLin.Common
{
    /// <summary>
    /// A data wrapper that records the changes of its collections in transactions and writes each
    /// saved transaction to its service (<see cref="IDalWsDataRecorder"/>).
    /// </summary>
    public interface IWrDataRecorder
    {
        IDalWsDataRecorder DalRecorder { get; }

        /// <summary>True while a transaction is open.</summary>
        bool IsOpened { get; }

        /// <summary>True once a change was written since the data was taken.</summary>
        bool IsModified { get; }

        /// <summary>Opens a transaction; the changes until <see cref="Save"/> belong to it.</summary>
        void Open(string idTransaction);

        /// <summary>Opens a transaction named after the edited object (<see cref="Open"/>).</summary>
        void SetObjectName(string name);

        /// <summary>
        /// Closes the transaction and writes its changes; with validate the service checks them
        /// first, and the callback gets false when it refuses them.
        /// </summary>
        void Save(bool validate = true, Action<bool> callback = null);

        /// <summary>Closes the transaction as <see cref="Save"/> does.</summary>
        void Record(bool validate, Action<bool> callback);

        /// <summary>
        /// Lets the service change the data itself from the given data; the changes it makes are
        /// taken into the collections, and the callback gets false when it made none.
        /// </summary>
        void SelfModification(string idTransaction, object data, Action<bool> callback = null);

        void SetModified();
    }
}

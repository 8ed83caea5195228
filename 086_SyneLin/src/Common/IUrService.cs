using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Undo/redo of a program's settings: clients register, each recorded change is one undo step,
    /// and undoing or redoing sets the client's property back or forth.
    /// </summary>
    public interface IUrService
    {
        event EventHandler UndoCountChanged;

        event EventHandler RedoCountChanged;

        int CountUndo { get; }

        int CountRedo { get; }

        void GoUndo();

        void GoRedo();

        void Clear();

        /// <summary>Registers a client whose changes are recorded.</summary>
        void RegistreClient(IUrClient client);

        /// <summary>Registers a client that the service keeps but whose changes are not recorded.</summary>
        void RegisterRetainedWrapper(IUrClient client);

        /// <summary>Records a change of the client's property as an undo step.</summary>
        void Record(IUrClient client, string key, object oldValue, bool oldMissing, object newValue);
    }
}

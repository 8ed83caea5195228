namespace SyneLin.Common
{
    /// <summary>A client whose property changes an undo/redo service (<see cref="IUrService"/>) records and restores.</summary>
    public interface IUrClient
    {
        /// <summary>Connects the client to the service; with record its changes become undo steps.</summary>
        void ConnectUndoRedo(IUrService service, bool record);

        /// <summary>Sets the property back to the value (or to missing) without recording it.</summary>
        void RestoreProperty(string key, object value, bool missing);
    }
}

using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// Keeps the recorded changes of its clients on an undo stack; undoing one moves it to the redo
    /// stack, and a new change empties the redo stack.
    /// </summary>
    public class UrService : IUrService
    {
        private class Step
        {
            public IUrClient Client;
            public string Key;
            public object OldValue;
            public bool OldMissing;
            public object NewValue;
        }

        private readonly Stack<Step> myUndo = new Stack<Step>();
        private readonly Stack<Step> myRedo = new Stack<Step>();
        private readonly List<IUrClient> myClients = new List<IUrClient>();

        public event EventHandler UndoCountChanged;

        public event EventHandler RedoCountChanged;

        public int CountUndo => myUndo.Count;

        public int CountRedo => myRedo.Count;

        public void RegistreClient(IUrClient client)
        {
            myClients.Add(client);
            client.ConnectUndoRedo(this, true);
        }

        public void RegisterRetainedWrapper(IUrClient client)
        {
            myClients.Add(client);
            client.ConnectUndoRedo(this, false);
        }

        public void Record(IUrClient client, string key, object oldValue, bool oldMissing, object newValue)
        {
            myUndo.Push(new Step { Client = client, Key = key, OldValue = oldValue, OldMissing = oldMissing, NewValue = newValue });
            myRedo.Clear();
            RaiseCounts();
        }

        public void GoUndo()
        {
            if (myUndo.Count == 0)
                return;
            Step step = myUndo.Pop();
            step.Client.RestoreProperty(step.Key, step.OldValue, step.OldMissing);
            myRedo.Push(step);
            RaiseCounts();
        }

        public void GoRedo()
        {
            if (myRedo.Count == 0)
                return;
            Step step = myRedo.Pop();
            step.Client.RestoreProperty(step.Key, step.NewValue, false);
            myUndo.Push(step);
            RaiseCounts();
        }

        public void Clear()
        {
            myUndo.Clear();
            myRedo.Clear();
            RaiseCounts();
        }

        private void RaiseCounts()
        {
            UndoCountChanged?.Invoke(this, EventArgs.Empty);
            RedoCountChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

using System;

namespace SyneLin.Controls
{
    /// <summary>
    /// Event args for the MessageDialog event
    /// </summary>
    public class MessageDialogArgs : EventArgs
    {
        /// <summary>
        /// Public fields that carry the same values as the matching ControlMessage properties.
        /// </summary>
        public MessageInputType InputType;
        public Nullable<bool> Result;
        public Object ComboSelectedItem;
        public string InputText;
    }
}

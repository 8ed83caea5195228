using Redux;
using System.Collections.Immutable;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Set messages.
    /// </summary>
    public sealed class SetMessagesAction : IAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetMessagesAction" /> class.
        /// </summary>
        /// <param name="messages">The messages.</param>
        public SetMessagesAction(ImmutableList<OpenMessage> messages)
        {
            // Replaces the whole message list; it is stored as given, including null.
            Messages = messages;
        }

        internal ImmutableList<OpenMessage> Messages { get; }
    }
}

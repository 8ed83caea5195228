namespace SyneLin.Connections.NonConformity
{
    using System;

    /// <summary>
    /// The failure of one operation while the connection model is built: its severity, the
    /// operation's id and the error's message, under the Guid it is made with.
    /// </summary>
    public class OperationError : ConNonconformityBase
    {
        private readonly Guid guid;

        public OperationError(Guid guid)
        {
            this.guid = guid;
        }

        protected override Guid GetMyGuid()
        {
            return this.guid;
        }
    }
}

using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// The client's access to a service's data recorder: a data wrapper's recorded changes go to the
    /// service as <see cref="WsDataRecord"/>s under the id of their transaction, the service may
    /// validate them first, and a change that the service works out itself (a self-modification)
    /// comes back as the records it made.
    /// </summary>
    public interface IDalWsDataRecorder
    {
        /// <summary>The callback gets null when the service accepts the records, else its message.</summary>
        void Validate(string idContract, List<WsDataRecord> data, Action<string> callback);

        void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data, Action callback);

        /// <summary>The callback gets the records of what the service changed (null when it failed).</summary>
        void SelfModif(string idContract, byte[] dataModif, Action<List<WsDataRecord>> callback);
    }
}

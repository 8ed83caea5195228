/*
 * Reads a connection's data by its id and commits new data with change info, reporting success.
 */
using System;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionIO
    {
        Guid ConnectionID { get; }
        bool IsChanged { get; }

        ConnectionDataContract ReadData();

        bool CommitData(ConnectionDataContract newData, WsDataRecorderInfo changeInfo);
    }
}

namespace SyneLin.Common
{
    /// <summary>
    /// What a data recorder writes to the service: the data that the user changed (a client's
    /// recorder writes them as data, the DRD service takes them as the user's: one value), or the
    /// difference to the previous state that a service works out itself.
    /// </summary>
    public enum WsDataRecorder_WriteType
    {
        data,
        User = data,
        Diff,
    }
}

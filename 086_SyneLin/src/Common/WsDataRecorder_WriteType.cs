namespace SyneLin.Common
{
    /// <summary>
    /// What a data recorder writes to the service: the data themselves, the difference to the
    /// previous state, or a change the user made.
    /// </summary>
    public enum WsDataRecorder_WriteType
    {
        data,
        Diff,
        User,
    }
}

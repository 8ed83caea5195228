namespace SyneLin.Common
{
    /// <summary>
    /// What a <see cref="WsDataRecord"/> asks of its receiver.
    /// </summary>
    public enum WsDataRecordAction
    {
        Unknown,
        Add, ADD, Insert, Create, CREATE,
        Update, UPDATE, Edit, Change, Set,
        Delete, DELETE, Remove,
        WA, WC, WD
    }
}

namespace SyneLin.Common
{
    /// <summary>
    /// What a <see cref="WsDataRecord"/> asks of its receiver: add, update or delete the item,
    /// as the receivers (ConnectionDataContract.DataRecorderUpdate) read it. The other names
    /// are those the senders write the same three actions under.
    /// </summary>
    public enum WsDataRecordAction
    {
        Unknown,
        Add,
        Update,
        Delete,
        ADD = Add, Insert = Add, Create = Add, CREATE = Add, WA = Add,
        UPDATE = Update, Edit = Update, Change = Update, Set = Update, WC = Update,
        DELETE = Delete, Remove = Delete, WD = Delete,
    }
}

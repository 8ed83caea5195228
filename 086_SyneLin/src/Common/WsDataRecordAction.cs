namespace SyneLin.Common
{
    /// <summary>
    /// What a <see cref="WsDataRecord"/> asks of its receiver: to add, change or delete the item. The
    /// clients and services name each of the three under several names (a client's Add, Update and
    /// Delete reach the tendon service as its CREATE, UPDATE and DELETE and the DRD service as its
    /// Insert, Change and Remove): the names of one action share its value.
    /// </summary>
    public enum WsDataRecordAction
    {
        Unknown,
        Add, ADD = Add, Insert = Add, Create = Add, CREATE = Add, WA = Add,
        Update, UPDATE = Update, Edit = Update, Change = Update, Set = Update, WC = Update,
        Delete, DELETE = Delete, Remove = Delete, WD = Delete,
    }
}

namespace SyneLin.Connections.Data
{
    public enum ItemType
    {
        /// <summary>
        /// No is 0 and thus the value of an unset field.
        /// </summary>
        No = 0,
        New = 1,
        Existing = 2,
    }
}

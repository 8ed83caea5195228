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

        // Values that files of another version name (ConnectorGridCmd): appended, so stored numbers keep theirs.
        ConcreteBlockNone = 3,
        ConcreteBlockNew = 4,

        // Values that files of another version name (CreateConnectionModelCommand): appended, so stored numbers keep theirs.
        ColumnFlange = 5,
        ColumnWeb = 6
    }
}

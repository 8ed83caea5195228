namespace SyneLin.Connections.Data
{
    /// <summary>
    /// None is 0, so a default value carries no stiffener.
    /// </summary>
    public enum EndPlateStiffener
    {
        None = 0, Full = 1, Partial = 2,

        // Values that files of another version name (EndPlateOnFlangesLibCmd): appended, so stored numbers keep theirs.
        NoStiff = 3,
        ColumnSide = 4
    }
}

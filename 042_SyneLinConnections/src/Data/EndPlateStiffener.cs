namespace SyneLin.Connections.Data
{
    /// <summary>
    /// None is 0, so a default value carries no stiffener.
    /// </summary>
    public enum EndPlateStiffener
    {
        None = 0, Full = 1, Partial = 2
    }
}

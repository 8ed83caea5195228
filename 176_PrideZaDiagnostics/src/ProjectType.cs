namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The kind of project item that a telemetry record is about.
    /// </summary>
    public enum ProjectType
    {
        Model,
        Conn,
        Member,
        Checkbot,
    }
}

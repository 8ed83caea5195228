namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The groups of the program's messages that a logger is asked for under (051's member module).
    /// </summary>
    public enum IdeaMessageGroup
    {
        PluginModule
    }
}

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A BIM plug-in's own program was closed inside its host, with its exit code.
    /// </summary>
    public class BimPluginClosedEvent : IdeaEvent
    {
        public BimPluginClosedEvent(int exitCode)
            : base("bim_plugin_closed")
        {
            Properties["exit_code"] = exitCode;
        }
    }
}

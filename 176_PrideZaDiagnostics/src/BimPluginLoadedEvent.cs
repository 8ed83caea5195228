namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A BIM plug-in was loaded into its host program.
    /// </summary>
    public class BimPluginLoadedEvent : IdeaEvent
    {
        public BimPluginLoadedEvent(string hostName, string hostVersion)
            : base("bim_plugin_loaded")
        {
            Properties["host"] = hostName;
            Properties["host_version"] = hostVersion;
        }
    }
}

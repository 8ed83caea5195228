namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A BIM plug-in was unloaded from its host program.
    /// </summary>
    public class BimPluginUnloadedEvent : IdeaEvent
    {
        public BimPluginUnloadedEvent()
            : base("bim_plugin_unloaded")
        {
        }
    }
}

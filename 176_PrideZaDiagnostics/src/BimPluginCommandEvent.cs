namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A command of a BIM plug-in was run.
    /// </summary>
    public class BimPluginCommandEvent : IdeaEvent
    {
        public BimPluginCommandEvent(string command, string source = null, int count = 0)
            : base("bim_plugin_command")
        {
            Properties["command"] = command;
            Properties["source"] = source;
            Properties["count"] = count;
        }
    }
}

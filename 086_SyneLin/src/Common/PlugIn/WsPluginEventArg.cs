namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The plug-in that a <see cref="WsPluginEvent"/> is about and its new state.
    /// </summary>
    public class WsPluginEventArg
    {
        public enum PluginState
        {
            Activated,
            Deactivated,
        }

        public WsPluginEventArg(IPlugIn plugin, PluginState state)
        {
            Plugin = plugin;
            State = state;
        }

        public IPlugIn Plugin { get; }

        public PluginState State { get; }
    }
}

namespace SyneLin.WsBase
{
    internal class PluginOptions
    {
        string lineList;
        string sessionInstance;

        public PluginOptions()
        {
        }

        internal string Password { get => lineList; set => lineList = value; }
        internal string Username { get => sessionInstance; set => sessionInstance = value; }
    }
}

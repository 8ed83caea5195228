namespace SyneLin.WsBase
{
    internal class WindowSite
    {
        int lineList;
        int sessionInstance;

        public WindowSite()
        {
        }

        internal int Max { get => lineList; set => lineList = value; }
        internal int Available { get => sessionInstance; set => sessionInstance = value; }
    }
}

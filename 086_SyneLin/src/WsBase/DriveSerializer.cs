namespace SyneLin.WsBase
{
    internal class DriveSerializer
    {

        string lineList;
        string sessionInstance;
        string logMap;
        int kx;

        public DriveSerializer()
        {
        }

        internal string Password { get => lineList; set => lineList = value; }
        internal string Username { get => sessionInstance; set => sessionInstance = value; }
        internal string IP { get => logMap; set => logMap = value; }
        internal int Port { get => kx; set => kx = value; }
    }
}

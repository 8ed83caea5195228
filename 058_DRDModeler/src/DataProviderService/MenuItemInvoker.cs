namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Connection data for the daemon. Port defaults to 0 until it is set.
    /// </summary>
    internal class MenuItemInvoker
    {
        private string password;
        private string username;
        private string iP;
        private int port;

        public MenuItemInvoker() { }

        internal string Password { get => password; set => password = value; }
        internal string Username { get => username; set => username = value; }
        internal string IP { get => iP; set => iP = value; }
        internal int Port { get => port; set => port = value; }
    }

}

using System.Security;

namespace GALVENO.PrestressUI
{
    /// <summary>internal class holds services addresses</summary>
    internal class NodeCollection
    {
        /// <summary>user password</summary>
        internal string Password { get => password; set => password = value; }
        string password;

        /// <summary>user Name</summary>
        internal string Username { get => username; set => username = value; }
        string username;

        /// <summary>IP of server</summary>
        internal string IP { get => ip; set => ip = value; }
        string ip;

        /// <summary>server port</summary>
        internal int Port { get => port; set => port = value; }
        int port;
    }
}

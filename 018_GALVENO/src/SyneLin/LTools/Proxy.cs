/*
 * Plain settings holder for a proxy's IP, port and credentials, with no logic of its own.
 */
namespace SyneLin.LTools
{
    internal class Proxy
    {
        public Proxy()
        {
        }

        internal string Password { get; set; }

        internal string Username { get; set; }

        internal string IP { get; set; }

        internal int Port { get; set; }
    }
}

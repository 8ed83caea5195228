/*
 * Holds proxy settings: whether to use a proxy, its credentials, address and port, the port stored
 * as text.
 */
namespace PrideZa.License.Tools
{
    public class ProxySettings
	{
        public ProxySettings() { }
		public bool UseProxy { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string IpAddress { get; set; }
        public string Port { get; set; }
    }
}

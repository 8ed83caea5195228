/*
 * Carries a proxy on/off flag, login values and the endpoint, with the port kept as text.
 */
namespace PrideZa.License
{
	public class ProxySettings
	{
		public bool UseProxy { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		public string IpAddress { get; set; }

		public string Port { get; set; }
	}
}

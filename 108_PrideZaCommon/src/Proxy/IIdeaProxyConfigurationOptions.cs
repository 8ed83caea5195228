/*
 * Contract for the five proxy settings: the on/off switch, address, port, user name and password.
 */
namespace PrideZa.Common.Proxy;

public interface IIdeaProxyConfigurationOptions
{
	bool UseProxy
	{
		get; set; 
	}

	string ProxyUrl
	{
		get; set;
	}

	int ProxyPort
	{
		get; set;
	}

	string ProxyUsername
	{
		get; set;
	}

	string ProxyPassword
	{
		get; set;
	}
}

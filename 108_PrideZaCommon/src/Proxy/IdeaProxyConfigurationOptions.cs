/*
 * Holds proxy settings whose setters store a new value and log the change only when
 * SetLoggingActive is on. Setting a value equal to the current one does nothing. The constructor
 * sets SetLoggingActive to false, so filling an instance, for example in an object initializer,
 * logs nothing unless the flag is turned on first. The password is logged masked.
 */
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;

namespace PrideZa.Common.Proxy;

public class IdeaProxyConfigurationOptions : IIdeaProxyConfigurationOptions
{
	private const string targetCredentialProxy = "PrideZa/v1/ProxyConfiguration";

	private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.cfg.proxyConfiguration", LoggerCreationOptions.CurrentApplicationDomain);

	// by default this is false because it may log sensitive data
	public bool SetLoggingActive
	{
		get; set;
	}

	private bool useProxy;

	public bool UseProxy
	{
		get => useProxy;
		set
		{
			// The comparison comes before the assignment, so setting the same value again writes
			// no log line.
			if (useProxy != value)
			{
				useProxy = value;
				if (SetLoggingActive)
				{
					ideaLogger.LogDebug($"use proxy set to {value}.");
				}
			}
		}
	}

	private string proxyUrl;

	public string ProxyUrl
	{
		get => proxyUrl;
		set
		{
			if (proxyUrl != value)
			{
				proxyUrl = value;
				if (SetLoggingActive)
				{
					ideaLogger.LogDebug("proxy url set to '" + value + "'.");
				}
			}
		}
	}

	private int proxyPort;

	public int ProxyPort
	{
		get => proxyPort;
		set
		{
			if (proxyPort != value)
			{
				proxyPort = value;
				if (SetLoggingActive)
				{
					ideaLogger.LogDebug($"proxy port set to {value}.");
				}
			}
		}
	}

	private string proxyUsername;

	public string ProxyUsername
	{
		get => proxyUsername;
		set
		{
			if (proxyUsername != value)
			{
				proxyUsername = value;
				if (SetLoggingActive)
				{
					ideaLogger.LogDebug("proxy user name set to '" + value + "'.");
				}
			}
		}
	}

	private string proxyPassword;

	public string ProxyPassword  
	{
		get => proxyPassword;
		set
		{
			if (proxyPassword != value)
			{
				proxyPassword = value;
				if (SetLoggingActive)
				{
					ideaLogger.LogDebug("proxy password set to '" + GetPasswordForLogging(value) + "'.");
				}
			}
		}
	}
	public IdeaProxyConfigurationOptions()
	{
		SetLoggingActive = false;
	}

	/// <summary>
	/// Returns empty text for a null or empty password and "***" for any other, so neither the
	/// length nor the content of the password reaches the log.
	/// </summary>
	private string GetPasswordForLogging(string password)
	{
		if (string.IsNullOrEmpty(password))
		{
			return "";
		}
		return "***";
	}
}

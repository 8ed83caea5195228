/*
 * Keeps the proxy settings as JSON in the Password of one credential under a fixed target, read
 * and written through the injected credential manager. LoadConfigurationOptions always returns an
 * instance, with the proxy disabled when nothing is stored or reading fails.
 * SaveProxyConfiguration loads the settings, lets the caller edit them, then writes them back.
 */
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using System;
using System.Text.Json;

namespace PrideZa.Common.Proxy;


public class IdeaProxyConfigurationStorage : IIdeaProxyConfigurationStorage
{
	private const string targetCredentialProxy = "PrideZa/v1/ProxyConfiguration";
	private const string credentialsUsername = "PrideZa";

	private readonly static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.proxyconfigurationstorage", LoggerCreationOptions.CurrentApplicationDomain);

	private IWindowsCredentialManager credentialManager;

	public IdeaProxyConfigurationStorage(IWindowsCredentialManager credentialManager)
	{
		this.credentialManager = credentialManager;
	}

	public IdeaProxyConfigurationOptions LoadConfigurationOptions()
	{
		try
		{
			var credentials = credentialManager.LoadCredential(targetCredentialProxy);

			if (credentials != null)
			{
				// System.Text.Json matches property names case-sensitively by default, and the
				// save step writes these same names.
				var configuration = JsonSerializer.Deserialize<IdeaProxyConfigurationOptions>(credentials.Password);
				ideaLogger.LogDebug($"Loaded proxy settings: use proxy = {configuration.UseProxy}, url = '{configuration.ProxyUrl}', port = {configuration.ProxyPort}, user name = '{configuration.ProxyUsername}'.");
				// The copy takes only the five proxy values, so SetLoggingActive keeps its
				// constructor value of false.
				return new IdeaProxyConfigurationOptions()
				{
					UseProxy = configuration.UseProxy,
					ProxyUrl = configuration.ProxyUrl,
					ProxyPort = configuration.ProxyPort,
					ProxyUsername = configuration.ProxyUsername,
					ProxyPassword = configuration.ProxyPassword
				};
			}
		}
		catch (Exception ex)
		{
			// Any exception, including one from JSON that cannot be read or from a null result, is
			// logged and falls through to the disabled default.
			ideaLogger.LogDebug("Proxy settings loading failed", ex);
		}
		ideaLogger.LogDebug($"Loaded proxy settings: use proxy = false.");
		return new IdeaProxyConfigurationOptions() { UseProxy = false };
	}
	/// <summary>
	/// Changes proxy configuration options in an action and saves it to windows credentials locker.
	/// </summary>
	public void SaveProxyConfiguration(Action<IIdeaProxyConfigurationOptions> optionsAction)
	{
		var proxyConfiguration = LoadConfigurationOptions();
		// The action edits the loaded copy, so settings it leaves alone keep their stored values.
		optionsAction(proxyConfiguration);
		WindowsCredentialManagerUserCredentials windowsCredentialManagerUserCredentials = null;

		if (proxyConfiguration.UseProxy)
		{
			var jsonConfiguration = JsonSerializer.Serialize(new
			{
				proxyConfiguration.UseProxy,
				proxyConfiguration.ProxyPort,
				proxyConfiguration.ProxyUrl,
				proxyConfiguration.ProxyUsername,
				proxyConfiguration.ProxyPassword
			});

			// Length limit on the JSON text: 449 characters are written, while 450 or more throw
			// before anything is saved.
			if (jsonConfiguration.Length >= 450) throw new Exception("Proxy settings have passed the maximum length (450)!");

			windowsCredentialManagerUserCredentials = new WindowsCredentialManagerUserCredentials()
			{
				Username = credentialsUsername,
				Password = jsonConfiguration
			};
		}

		// When the proxy is off, null is passed in place of the credentials, so no settings text
		// reaches the manager.
		credentialManager.SaveCredential(targetCredentialProxy, "Proxy values", windowsCredentialManagerUserCredentials);
	}
}

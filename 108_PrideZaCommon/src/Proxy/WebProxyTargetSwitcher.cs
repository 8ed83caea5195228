/*
 * IWebProxy that forwards GetProxy and Credentials to whichever proxy SwitchProxy set last, and
 * guards each access with one lock so that a swap cannot land in the middle of a call. IsBypassed
 * answers from the public isBypassed flag, not from the inner proxy.
 */
using PrideZa.Diagnostics;
using System;
using System.Net;

namespace PrideZa.Common.Proxy;

public class WebProxyTargetSwitcher : IWebProxy
{
	/// <summary>
	/// Null until SwitchProxy is first called, which ProxyHttpClientHandler does in its
	/// constructor.
	/// </summary>
	private IWebProxy proxy;

	private object proxyLock = new object();

	public ICredentials Credentials
	{
		get
		{
			lock (proxyLock)
			{
				return proxy.Credentials;
			}
		}

		set
		{
			lock (proxyLock)
			{
				proxy.Credentials = value;
			}
		}
	}

	private readonly static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("http.proxy.switcher", LoggerCreationOptions.EnsureUniqueName);

	/// <summary>
	/// Is used for logging.
	/// </summary>
	public bool isBypassed = true;

	public WebProxyTargetSwitcher()
	{
	}

	public Uri GetProxy(Uri destination)
	{
		lock (proxyLock)
		{
			var uri = proxy.GetProxy(destination);
			ideaLogger.LogTrace($"Using proxy URI '{uri}' to connect to destination '{destination}'.");
			return uri;
		}
	}

	public bool IsBypassed(Uri host)
	{
		lock (proxyLock)
		{
			if (isBypassed)
			{
				ideaLogger.LogTrace($"Connecting without proxy to host '{host}'.");
			}
			return isBypassed;
		}
	}

	public void SwitchProxy(IWebProxy proxy)
	{
		lock (proxyLock)
		{
			this.proxy = proxy;
		}
	}
}

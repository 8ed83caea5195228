using System;
using System.Net;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;

namespace PrideZa.Common.Proxy;

/// <summary>
/// Opens a program's diagnostics (its log, as <see cref="IdeaDiagnostics.Init"/>, with the
/// arguments in that order) with the web traffic of the process going through the user's proxy:
/// the process's default web proxy becomes the proxy-aware handler's proxy. Disposing what it
/// hands back closes the log.
/// </summary>
public static class ProxyIO
{
	public static IDisposable EnableProxyIO(string fileName, bool exposedLogEnabled, string sentryDsn, bool sendErrorReports, string applicationName, string settingFilePath, bool sendSessionReports, IdeaWindowsInformationGetter ideaWindowsInformationGetter, IIdeaCurrentUserInformationGetter ideaCurrentUserInformationGetter, string ideaWcfLogFilePath, ProxyHttpClientHandler proxyHttpClientHandler)
	{
		if (proxyHttpClientHandler != null)
		{
			WebRequest.DefaultWebProxy = proxyHttpClientHandler.Proxy;
		}

		return IdeaDiagnostics.Init(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath);
	}
}

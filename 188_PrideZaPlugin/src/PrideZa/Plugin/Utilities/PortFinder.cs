namespace PrideZa.Plugin.Utilities
{
	using System;
	using System.Linq;
	using System.Net.NetworkInformation;

	/// <summary>
	/// Finds a port of a range that no program on this machine listens on.
	/// </summary>
	public static class PortFinder
	{
		public static int FindPort(int from, int to)
		{
			var used = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(endPoint => endPoint.Port).ToList();
			for (int port = from; port <= to; port++)
			{
				if (!used.Contains(port))
				{
					return port;
				}
			}

			throw new InvalidOperationException($"No free port between {from} and {to}.");
		}
	}
}

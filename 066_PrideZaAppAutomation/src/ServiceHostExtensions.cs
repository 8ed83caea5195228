using System;
using System.ServiceModel;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// A service host's <see cref="IDisposable.Dispose"/> (which it implements explicitly) under
	/// the name its callers use.
	/// </summary>
	public static class ServiceHostExtensions
	{
		public static void Dispose(this ServiceHost host)
		{
			((IDisposable)host).Dispose();
		}
	}
}

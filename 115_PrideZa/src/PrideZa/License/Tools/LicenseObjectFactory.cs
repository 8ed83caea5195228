using System;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Creates the licence services for a program: one container of AddLicenseServices for the
	/// process, so its singletons (the access token holder, the hardware id) are shared by every
	/// caller.
	/// </summary>
	public static class LicenseObjectFactory
	{
		private static readonly Lazy<IServiceProvider> provider = new Lazy<IServiceProvider>(() => new ServiceCollection().AddLicenseServices().BuildServiceProvider());

		public static T CreateInstance<T>()
		{
			return provider.Value.GetRequiredService<T>();
		}
	}
}

using PrideZa.Common.Tools;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.WindowsTools
{
    /// <summary>
    /// Class, service collection extensions.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Adds services from this project into existing service collection.
        /// </summary>
        /// <param name="serviceCollection">Service collection.</param>
        /// <returns>Modified collection with added services.</returns>
        public static IServiceCollection AddWindowsToolsServices(this IServiceCollection serviceCollection)
        {
            // Both services are transient, so every resolution gets a fresh instance; neither
            // holds state between calls, so sharing is not needed.
            serviceCollection.AddTransient<IWindowsCredentialManager, WindowsCredentialManager>();
            // Each access to a hive property builds a new key wrapper, so a longer lifetime would
            // not share open keys either.
            serviceCollection.AddTransient<IWindowsRegistry, WindowsRegistry>();
            return serviceCollection;
        }
    }
}

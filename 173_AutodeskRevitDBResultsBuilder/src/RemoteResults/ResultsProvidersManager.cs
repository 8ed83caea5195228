using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// This class is used to store an instance of registered provider.
    /// Next to storing an instance of registered results providers ,the ResultsProviderManager sets up a logic to fire ProviderRegistered 
    /// and ProviderUnRegistered events in occurrance of registration and unregistration of a new provider, respectively.
    /// </summary>
    public class ProvidersManagerEventArgs : EventArgs
    {
        /// <summary>
        /// Instantiates a new <see cref="ProvidersManagerEventArgs" /> .
        /// </summary>
        /// <param name="provider">the provider instance that has been registered/unregistered</param>
        public ProvidersManagerEventArgs(IResultsProvider provider)
        {
            Provider = provider;
        }

        /// <summary>
        /// Register instance of a results provider
        /// </summary>
        public IResultsProvider Provider { get; set; }
    }


    /// <summary>
    /// this class handles the results platform environment integrity and is a repository for existing registered Results Providers, 
    /// the class provides the functionalities to store an instance of registered results providers and to enumerate a list of registered providers.
    /// ResultsProvidersManager provides clients with lists of providers with additional information.  
    /// </summary>
    public class ResultsProvidersManager
    {
        /// <summary>
        /// Created lazily by the first Register or Providers access, so it is null until then.
        /// </summary>
        private static List<IResultsProvider> providers;
  
        #region Events
        /// <summary>
        /// This event is fired when new provider is registered.
        /// </summary>
        public static event ProviderRegistered ProviderRegistered;

        /// <summary>
        /// This event is fired when registered provider is unregistered.
        /// </summary>
        public static event ProviderUnRegistered ProviderUnRegistered;

        #endregion

       #region Methods

        /// <summary>
        /// Registers a provider implementing the IResultsProvider Interface.
        /// </summary>
        /// <param name="provider">The provider instance to be registered. If the instance is currently unregistered,
        /// the RegistrationManager registers it. Otherwise, an ArgumentException is thrown.</param>
        public static void Register(IResultsProvider provider)
        {
            if (providers == null)
                providers = new List<IResultsProvider>();
            // Three checks run in order: same instance, same GUID, same Name. Any match throws an
            // ArgumentException with the same message, so the caller cannot tell which one
            // clashed.
            if (providers.Contains(provider))
                throw new ArgumentException("Provider already registered.");
            if (providers.Find(p => p.GUID == provider.GUID) != null)
                throw new ArgumentException("Provider already registered.");
            if (providers.Find(p => p.Name == provider.Name) != null)
                throw new ArgumentException("Provider already registered.");

            providers.Add(provider);
            // Raised after the add, so handlers already see the new provider in Providers.
            if (ProviderRegistered != null)
                ProviderRegistered(null, new ProvidersManagerEventArgs(provider));
        }


        /// <summary>
        /// Unregisters a registered provider.
        /// </summary>
        /// <param name="provider"> An instance of the provider to be removed.</param>
        public static void UnRegister(IResultsProvider provider)
        {
            // Unregistering before anything was registered returns silently and raises no event.
            if (providers == null)
                return;
            if (!providers.Contains(provider))
                return;
            providers.Remove(provider);
            // Raised only when the provider was in the list and has been removed.
            if (ProviderUnRegistered != null)
                ProviderUnRegistered(null, new ProvidersManagerEventArgs(provider));
        }
        #endregion

        #region properties
        /// <summary>
        /// Returns a list of provider instances currently registered with the results platform.
        /// This property is never null , but if no providers are currently registered, then it returns an empty list.
        /// </summary>
        public static List<IResultsProvider> Providers
        {
            get
            {
                if (providers == null)
                    providers = new List<IResultsProvider>();
                // Returns the live list, not a copy. Adding to it directly bypasses the duplicate
                // checks and ProviderRegistered.
                return providers;
            }
        }
#endregion
    }
}

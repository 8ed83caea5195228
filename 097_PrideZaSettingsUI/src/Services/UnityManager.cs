using Unity;

namespace PrideZa.SettingsUI.Services
{
    /// <summary>
    /// Manages Unity dependency injection container.
    /// </summary>
    public static class UnityManager
    {
        /// <summary>
        /// Created once per application domain and never replaced, so every caller shares one
        /// container.
        /// </summary>
        static UnityManager()
        {
            Container = new UnityContainer();
        }

        public static IUnityContainer Container { get; }
    }
}

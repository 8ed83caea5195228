// Stand-in for Prism's IModule (Prism is not served here): a module registers its types, then is
// initialised once every registration of the application is done.
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }
}

// Stand-in for Prism's GetContainer (Prism is not served here): the Unity container behind
// Prism's container.
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    public static class UnityExtensions
    {
        public static IUnityContainer GetContainer(this IContainerProvider containerProvider)
        {
            return ((UnityContainerExtension)containerProvider).Instance;
        }
    }
}

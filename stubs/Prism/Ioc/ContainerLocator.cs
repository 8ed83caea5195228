// Stand-in for Prism's ContainerLocator (Prism is not served here): the application's container,
// set by the application when it creates it.
namespace Prism.Ioc
{
    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; private set; }

        public static void SetContainerExtension(IContainerExtension container)
        {
            Container = container;
        }
    }
}

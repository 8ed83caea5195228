// Stand-in for Prism's IContainerExtension (Prism is not served here): a container that both
// registers and resolves.
namespace Prism.Ioc
{
    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }
}

// Stand-in for Prism's IContainerProvider (Prism is not served here): resolution, handed to each
// module's OnInitialized.
using System;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type, string name);
    }
}

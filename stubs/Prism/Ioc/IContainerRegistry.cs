// Stand-in for Prism's IContainerRegistry (Prism is not served here): registration, handed to
// each module's RegisterTypes.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance, string name);

        IContainerRegistry RegisterSingleton(Type from, Type to);
    }
}

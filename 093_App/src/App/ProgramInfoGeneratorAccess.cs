using Unity;

namespace App
{
    /// <summary>
    /// The container of the BIM link's services (the MPRL manager, units, fastener library), as
    /// BIMLinkIDEA's static constructor sets it up in SyneLin.Common.ContainerHolder.
    /// </summary>
    internal static class ProgramInfoGeneratorAccess
    {
        internal static IUnityContainer GetContainer()
        {
            return SyneLin.Common.ContainerHolder.Container;
        }
    }
}

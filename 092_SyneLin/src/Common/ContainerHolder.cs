using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// The container that a front end sets up once (093's BIMLinkIDEA makes it when it finds
    /// none) and that is then taken from here.
    /// </summary>
    public static class ContainerHolder
    {
        public static IUnityContainer Container { get; set; }
    }
}

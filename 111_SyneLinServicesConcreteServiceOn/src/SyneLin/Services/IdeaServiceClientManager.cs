using System;
using System.Linq;
using Unity;

namespace SyneLin.Services
{
    /// <summary>
    /// Starts the check services (steel, concrete, prestressing) in the program's own process: the
    /// service's type is found by its name (in its assembly, or in those already loaded), made
    /// with the program's container where it takes one, and handed back behind a client that
    /// opens the current project in it.
    /// </summary>
    public class IdeaServiceClientManager
    {
        private readonly IUnityContainer myContainer;
        private readonly Func<string> myProjectId;

        public IdeaServiceClientManager(IUnityContainer container, Func<string> projectId)
        {
            myContainer = container;
            myProjectId = projectId;
        }

        public IIdeaServiceClient GetServiceClient(string assemblyName, string serviceTypeName)
        {
            Type type = Type.GetType(serviceTypeName + ", " + assemblyName)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(serviceTypeName)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new TypeLoadException(serviceTypeName + ", " + assemblyName);
            object service = type.GetConstructor(new[] { typeof(IUnityContainer) }) != null
                ? Activator.CreateInstance(type, myContainer)
                : Activator.CreateInstance(type);
            return new IdeaServiceClient((IIdeaService)service, myProjectId());
        }
    }
}

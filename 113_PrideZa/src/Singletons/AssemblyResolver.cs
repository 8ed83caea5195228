/*
 * Supplies assemblies to the current application domain from a resource of the assembly returned
 * by Holder036. The static constructor registers both resolve handlers and loads embeddedAssembly
 * once. Touch has an empty body; calling it only makes sure that constructor has run.
 * OnResourceResolve decodes the resource through StreamDecoder and builds an assembly from the
 * bytes, while OnAssemblyResolve hands out the preloaded embeddedAssembly.
 */
namespace Singletons
{
    using System;
    using System.IO;
    using System.Reflection;

    internal class AssemblyResolver
    {
        private static readonly Assembly embeddedAssembly;

        static AssemblyResolver()
        {
            AssemblyResolveSubscriber.Invoke(CurrentDomainHolder.InvokeStatic(), new ResolveEventHandler(OnAssemblyResolve));
            Holder091.Invoke(CurrentDomainHolder.InvokeStatic(), new ResolveEventHandler(OnResourceResolve));
            Assembly assembly = Holder036.InvokeStatic();
            string resourceName = GetResourceName(assembly);
            // The handlers are registered before this load, so a resolve request raised during it
            // sees embeddedAssembly still null.
            embeddedAssembly = SingletonHolder100.InvokeStatic(resourceName);
        }

        public AssemblyResolver()
        {
        }

        internal static void Touch()
        {
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = Holder036.InvokeStatic();
            string resourceName = GetResourceName(assembly);
            // The resource name is recomputed on every request; only a requested name that
            // SingletonHolder140 accepts against it gets an assembly, and any other returns null.
            if (SingletonHolder140.Invoke(Holder062.Invoke(args), resourceName))
            {
                Stream stream = Holder076.Invoke(assembly, resourceName);
                byte[] data = StreamDecoder.DecodeOrFallback(97L, stream);
                return ServiceHolder04.InvokeStatic(data);
            }
            return null;
        }

        private static string GetResourceName(Assembly assembly)
        {
            string name = AssemblyFullNameHolder.Invoke(assembly);
            int commaIndex = IndexOfCharHolder.Invoke(name, ',');
            if (commaIndex >= 0)
            {
                name = SingletonHolder136.Invoke(name, 0, commaIndex);
            }
            return Holder031.InvokeStatic(name, (object)'&');
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Returns embeddedAssembly only when one of its resource names equals the requested
            // name, otherwise null. It also returns null when embeddedAssembly was never loaded.
            if (embeddedAssembly != null)
            {
                foreach (string resourceName in ResourceNamesHolder.Invoke(embeddedAssembly))
                {
                    if (StringEqualsHolder.InvokeStatic(resourceName, Holder062.Invoke(args)))
                    {
                        return embeddedAssembly;
                    }
                }
                return null;
            }
            return embeddedAssembly;
        }
    }
}

/*
 * Lets the current application domain obtain assemblies through AssemblyResolve, using an assembly
 * embedded as a manifest resource. The static constructor registers two handlers and then loads
 * that assembly by a name derived from the executing assembly. Initialize has an empty body, so
 * calling it only forces the static constructor to run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace App.Holders
{
    internal class AssemblyLoader
    {
        /// <summary>
        /// Stays null until the load in the static constructor returns, so the name-matching
        /// handler returns null for any resolve raised during that load.
        /// </summary>
        static private readonly Assembly _Assembly;

        static AssemblyLoader()
        {
            // The handlers are registered before Assembly.Load so that a resolve event raised by
            // the load below can be answered from the embedded resource.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolveDLL;

            Assembly parentAssembly = Assembly.GetExecutingAssembly();
            string resourceName = getResourceName(parentAssembly);
            _Assembly = Assembly.Load(resourceName);
        }

        internal static void Initialize()
        {
        }

        static Assembly CurrentDomain_AssemblyResolveDLL(object sender, ResolveEventArgs args)
        {
            Assembly parentAssembly = Assembly.GetExecutingAssembly();
            string resourceName = getResourceName(parentAssembly);
            // Matches by substring, so any requested name containing the derived name is read from
            // the resource stream that has that name.
            if (args.Name.Contains(resourceName))
            {
                using (Stream stream = parentAssembly.GetManifestResourceStream(resourceName))
                {

                    Byte[] assemblyData = new Byte[stream.Length];

                    stream.Read(assemblyData, 0, assemblyData.Length);
                    return Assembly.Load(assemblyData);
                }
            }
            return null;
        }
        /// <summary>
        /// Keeps the simple name before the first comma and appends '&amp;'. For example, "Name,
        /// Culture=neutral, PublicKeyToken=null" gives "Name&amp;".
        /// </summary>
        static string getResourceName(Assembly parentAssembly)
        {
            string resourceName = parentAssembly.FullName;
            int indexend = resourceName.IndexOf(',');
            if (indexend >= 0)
                resourceName = resourceName.Substring(0, indexend);
            return resourceName + '&';
        }
        /// <summary>
        /// Returns the embedded assembly when one of its manifest resource names exactly equals the
        /// requested name, and null otherwise.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (_Assembly != null)
            {
                foreach (var resource_name in _Assembly.GetManifestResourceNames())
                {
                    if (resource_name == args.Name)
                        return _Assembly;
                }
                return null;
            }
            else
                return _Assembly;
        }
    }
}

/*
 * Forwards a set of int-returning calls to public static methods of a type loaded at run time from
 * an assembly. The assembly is found through a directory derived from a code-base path.
 * InvokeExport loads that type once, under a lock with a second null check, and caches it in
 * loadedType. Every public wrapper resolves its method name through ResolveName and hands its
 * arguments over as an object array. The assembly file name ends in one of two suffixes, picked by
 * a boolean check.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler
{
    internal static class ResourceContext
    {
        /// <summary>
        /// Cached loaded type: null until the first load succeeds, and still null if loading
        /// throws, so the next call tries again.
        /// </summary>
        private static Object loadedType;
        /// <summary>
        /// Lock object shared by every caller of InvokeExport.
        /// </summary>
        private static readonly object syncRoot = ProcessSerializerPcitureEditor.QuotePlugin();
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerStepThrough]
        private static object InvokeExport(string methodName, object[] arguments)
        {
            // Fast path: once the type is cached, calls skip the lock entirely.
            if (ResourceContext.loadedType == null)
            {
                object lockObject = ResourceContext.syncRoot;
                bool lockTaken = false;
                try
                {
                    // lockTaken is set by reference so the finally block releases only a lock that
                    // was actually taken.
                    FileResolverPcitureEditor.QuotePlugin(lockObject, ref lockTaken);
                    // Second check inside the lock, so two threads that both pass the first check
                    // still load the type only once.
                    if (ResourceContext.loadedType == null)
                    {
                        System.UriBuilder codeBase = ActivatorContextPcitureEditor.QuotePlugin(DirectoryLoaderPcitureEditor.QuotePlugin(DockingPaneDesigner.QuotePlugin()));
                        string directory = ViewStack.QuotePlugin(EditorManagerPcitureEditor.QuotePlugin(ActivatorHelper.QuotePlugin(FunctionTokenPcitureEditor.QuotePlugin(codeBase), ProcessScopePcitureEditor.QuotePlugin(codeBase))));
                        string defaultSuffix = ResolveName(() => OutlineTree.QuotePlugin(85702));
                        string separator = ResolveName(() => OutlineTree.QuotePlugin(85717));
                        string alternateSuffix = ResolveName(() => OutlineTree.QuotePlugin(85724));
                        Assembly library;
                        // The two branches differ only in the suffix; the directory, the base name
                        // and the separator are the same.
                        if (FileCollectionPcitureEditor.QuotePlugin())
                        {
                            library = ClientLoaderPcitureEditor.QuotePlugin(GroupSettingsResourceContext.QuotePlugin(directory, ResolveName(() => OutlineTree.QuotePlugin(85747)), separator, alternateSuffix));
                        }
                        else
                        {
                            library = ClientLoaderPcitureEditor.QuotePlugin(GroupSettingsResourceContext.QuotePlugin(directory, ResolveName(() => OutlineTree.QuotePlugin(85747)), separator, defaultSuffix));
                        }
                        // The type name is two resolved parts joined by the same separator used in
                        // the file name.
                        string typeName = ToolboxScope.QuotePlugin(ResolveName(() => OutlineTree.QuotePlugin(85762)), separator, ResolveName(() => OutlineTree.QuotePlugin(85775)));
                        // Assigned last, so an exception in any step above leaves the cache empty.
                        ResourceContext.loadedType = ViewTokenResourceContext.QuotePlugin(library, typeName);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        DirectoryResolverPcitureEditor.QuotePlugin(lockObject);
                    }
                }
            }
            // Looks up methodName among public static members only and returns the call result as
            // object; each wrapper below unboxes it.
            return PluginCollectionPcitureEditor.QuotePlugin(ImageLayoutPcitureEditor.QuotePlugin(
            AddinFactory.QuotePlugin(ResourceContext.loadedType), methodName, BindingFlags.Public | BindingFlags.Static), ResourceContext.loadedType, arguments);
        }
        /// <summary>
        /// Each wrapper throws if the export returns null or anything other than a boxed int,
        /// because of the (int) cast.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85782)), new object[] { product, ver, storage });
        }
        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85807)), new object[] { arg });
        }
        public static int DoPhdl_StaCS()
        {
            // Parameterless exports pass null instead of an empty argument array.
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85828)), null);
        }
        public static int DoPhdl_StoCS()
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85853)), null);
        }
        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85878)), null);
        }
        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85903)), null);
        }
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85930)), new object[] { msg, overwrite });
        }
        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85953)), new object[] { msg, overwrite });
        }
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeExport(ResolveName(() => OutlineTree.QuotePlugin(85978)), new object[] { msg, name, overwrite });
        }
        /// <summary>
        /// Passes the delegate itself rather than a string, so each numbered name is produced only
        /// when the resolver invokes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerStepThrough]
        private static string ResolveName(System.Func<string> nameProvider)
        {
            return EmulatorTablePcitureEditor.QuotePlugin(nameProvider);
        }
    }
}

using System;
using System.Reflection;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Static gateway that loads the provider assembly on first use and then calls its public
    /// static methods by name.
    /// </summary>
    internal static class XmlFileManager
    {
        private static object childWrapper;
        /// <summary>
        /// Lock object for the lazy load below. It is created once per AppDomain.
        /// </summary>
        private static readonly object nextHandler = NetworkTable.RegisterBitmap();

        private static object SearchDevice(string childWrapper, object[] nextHandler)
        {
            // Double-checked load. The outer test avoids taking the lock after the first load, and
            // the inner test stops two threads from both loading the assembly.
            if (XmlFileManager.childWrapper == null)
            {
                object @lock = XmlFileManager.nextHandler;
                bool flag = false;
                try
                {
                    // The flag reports whether the lock was really taken, so the finally block
                    // releases it only in that case.
                    ConnectionDictionary.RegisterBitmap(@lock, ref flag);
                    if (XmlFileManager.childWrapper == null)
                    {
                        UriBuilder uriBuilder = ContextScope.RegisterBitmap(OutlineSite.RegisterBitmap(TemplateLayout.RegisterBitmap()));
                        // The provider is looked up in the folder of this module's own assembly,
                        // worked out from its code-base URI rather than the current directory.
                        string directory = MethodProvider.RegisterBitmap(ComponentResolver.RegisterBitmap(ToolboxSettings.RegisterBitmap(VectorType.RegisterBitmap(uriBuilder), TreeNodeSet.RegisterBitmap(uriBuilder))));
                        string defaultFileName = SearchDevice(() => AssistantDictionary.RegisterBitmap(245));
                        string baseName = SearchDevice(() => AssistantDictionary.RegisterBitmap(260));
                        string alternateFileName = SearchDevice(() => AssistantDictionary.RegisterBitmap(267));
                        Assembly assembly;
                        // One of two file names is chosen by this check. Both use the same
                        // subfolder and base name.
                        if (NetworkSerializer.RegisterBitmap())
                        {
                            assembly = SymbolSet.RegisterBitmap(AssistantDesigner.RegisterBitmap(directory, SearchDevice(() => AssistantDictionary.RegisterBitmap(290)), baseName, alternateFileName));
                        }
                        else
                        {
                            assembly = SymbolSet.RegisterBitmap(AssistantDesigner.RegisterBitmap(directory, SearchDevice(() => AssistantDictionary.RegisterBitmap(290)), baseName, defaultFileName));
                        }
                        // The cached target is built from the loaded assembly and a three-part
                        // type name. It is stored only after loading succeeds, so a failed load is
                        // retried on the next call.
                        XmlFileManager.childWrapper = MemoryEditor.RegisterBitmap(assembly, AspectSet.RegisterBitmap(SearchDevice(() => AssistantDictionary.RegisterBitmap(305)), baseName, SearchDevice(() => AssistantDictionary.RegisterBitmap(318))));
                    }
                }
                finally
                {
                    if (flag)
                    {
                        DomainLayout.RegisterBitmap(@lock);
                    }
                }
            }
            // Each call resolves the named public static method again on the cached target's type
            // and invokes it with the given arguments. A null array is used for methods with no
            // parameters.
            return DockingPaneSerializer.RegisterBitmap(
                ActivatorHelper.RegisterBitmap(StubToken.RegisterBitmap(XmlFileManager.childWrapper), childWrapper, BindingFlags.Static | BindingFlags.Public),
                XmlFileManager.childWrapper,
                nextHandler);
        }

        /// <summary>
        /// The results of all Do methods are unboxed straight to int, so a provider method
        /// returning any other type throws InvalidCastException.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(325)), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(350)), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(371)), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(396)), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(421)), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(446)), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(473)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(496)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)XmlFileManager.SearchDevice(XmlFileManager.SearchDevice(() => AssistantDictionary.RegisterBitmap(521)), new object[] { msg, name, overwrite });
        }

        private static string SearchDevice(Func<string> childWrapper)
        {
            return VectorService.RegisterBitmap(childWrapper);
        }
    }
}

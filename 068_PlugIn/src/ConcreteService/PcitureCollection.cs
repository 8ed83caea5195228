/*
 * Loads a type from an assembly on disk once, on first use, and forwards calls by name to its
 * public static methods through reflection. The folder, file and type-name pieces, and every
 * method name, come from delegates on Texts that fetch strings by index through ActionHelper and
 * are read through GetText. InvokeStatic guards the load with a double-checked lock on syncRoot.
 * On every call it then looks up the named method and invokes it with the given arguments, and
 * each public wrapper casts the result to int.
 */
using System;
using System.Reflection;

namespace PlugIn.ConcreteService
{
        internal static class PcitureCollection
        {
                /// <summary>
                /// Null until the first successful load. It is read without the lock on the fast
                /// path and written only inside the lock, after the type has been fully resolved.
                /// </summary>
                private static object loadedType;
                private static readonly object syncRoot = ContextInfo.ToggleActivity();

                /// <summary>
                /// An exception from any load step propagates after the lock is released and leaves
                /// loadedType null, so the next call tries the whole load again.
                /// </summary>
                private static object InvokeStatic(string methodName, object[] args)
                {
                        if (loadedType == null)
                        {
                                object lockObject = syncRoot;
                                bool lockTaken = false;
                                try
                                {
                                        // lockTaken is passed by ref so the finally block releases
                                        // the lock only if it was actually acquired.
                                        MethodSite.ToggleActivity(lockObject, ref lockTaken);
                                        // Checked again under the lock because another thread may
                                        // have finished the load while this one waited.
                                        if (loadedType == null)
                                        {
                                                UriBuilder codeBase = SelectionService.ToggleActivity(DialogContext.ToggleActivity(MenuCollection.ToggleActivity()));
                                                // ConnectionLoader and ConfigType both read the same
                                                // UriBuilder, and IconSite joins their results
                                                // before they are reduced to the directory string
                                                // that serves as the base for either folder.
                                                string directory = VectorStream.ToggleActivity(PluginEditor.ToggleActivity(IconSite.ToggleActivity(ConnectionLoader.ToggleActivity(codeBase), ConfigType.ToggleActivity(codeBase))));
                                                // All three names are resolved before the branch,
                                                // though the branch uses only one of the two file
                                                // names.
                                                string alternateFileName = GetText(Texts.AlternateFileName ?? (Texts.AlternateFileName = new Func<string>(Texts.Instance.GetAlternateFileName)));
                                                string moduleName = GetText(Texts.ModuleName ?? (Texts.ModuleName = new Func<string>(Texts.Instance.GetModuleName)));
                                                string primaryFileName = GetText(Texts.PrimaryFileName ?? (Texts.PrimaryFileName = new Func<string>(Texts.Instance.GetPrimaryFileName)));
                                                Assembly assembly;
                                                // SelectionHelper decides between the primary folder
                                                // and file name and the alternate pair; the
                                                // directory and module name are the same in both
                                                // cases.
                                                if (SelectionHelper.ToggleActivity())
                                                {
                                                        assembly = XmlFileEditor.ToggleActivity(ViewScope.ToggleActivity(directory, GetText(Texts.PrimaryFolder ?? (Texts.PrimaryFolder = new Func<string>(Texts.Instance.GetPrimaryFolder))), moduleName, primaryFileName));
                                                }
                                                else
                                                {
                                                        assembly = XmlFileEditor.ToggleActivity(ViewScope.ToggleActivity(directory, GetText(Texts.AlternateFolder ?? (Texts.AlternateFolder = new Func<string>(Texts.Instance.GetAlternateFolder))), moduleName, alternateFileName));
                                                }
                                                // The type name is built from the prefix, the module
                                                // name and the suffix. Because loadedType is
                                                // assigned only here, no thread can see a
                                                // half-finished load.
                                                loadedType = GroupDesigner.ToggleActivity(assembly, ImageEditor.ToggleActivity(GetText(Texts.TypeNamePrefix ?? (Texts.TypeNamePrefix = new Func<string>(Texts.Instance.GetTypeNamePrefix))), moduleName, GetText(Texts.TypeNameSuffix ?? (Texts.TypeNameSuffix = new Func<string>(Texts.Instance.GetTypeNameSuffix)))));
                                        }
                                }
                                finally
                                {
                                        if (lockTaken)
                                        {
                                                StubManager.ToggleActivity(lockObject);
                                        }
                                }
                        }
                        // The method is looked up on every call with public static binding, and
                        // loadedType is passed as the target argument; parameterless targets
                        // receive a null argument array.
                        return MethodInvoker.ToggleActivity(PaneInvoker.ToggleActivity(PaneConverter.ToggleActivity(loadedType), methodName, BindingFlags.Static | BindingFlags.Public), loadedType, args);
                }

                /// <summary>
                /// Each wrapper unboxes the reflected result to int, so a null return throws
                /// NullReferenceException and a non-int return throws InvalidCastException; the
                /// object array must match the target's parameter order.
                /// </summary>
                public static int DoInitialize(string product, string ver, string storage) => (int)InvokeStatic(GetText(Texts.InitializeName ?? (Texts.InitializeName = new Func<string>(Texts.Instance.GetInitializeName))), new object[] { product, ver, storage });
                public static int DoPhdl_SAC(int arg) => (int)InvokeStatic(GetText(Texts.SacName ?? (Texts.SacName = new Func<string>(Texts.Instance.GetSacName))), new object[] { arg });
                /// <summary>
                /// The four parameterless calls differ only in the method name they resolve.
                /// </summary>
                public static int DoPhdl_StaCS() => (int)InvokeStatic(GetText(Texts.StaCsName ?? (Texts.StaCsName = new Func<string>(Texts.Instance.GetStaCsName))), null);
                public static int DoPhdl_StoCS() => (int)InvokeStatic(GetText(Texts.StoCsName ?? (Texts.StoCsName = new Func<string>(Texts.Instance.GetStoCsName))), null);
                public static int DoPhdl_SDOTF() => (int)InvokeStatic(GetText(Texts.SdotfName ?? (Texts.SdotfName = new Func<string>(Texts.Instance.GetSdotfName))), null);
                public static int DoPhdl_SDOTFA() => (int)InvokeStatic(GetText(Texts.SdotfaName ?? (Texts.SdotfaName = new Func<string>(Texts.Instance.GetSdotfaName))), null);
                /// <summary>
                /// These three pass the message first and the bool last, with DoPhdl_RPLIW adding a
                /// name between them.
                /// </summary>
                public static int DoPhdl_RAIW(string msg, bool overwrite) => (int)InvokeStatic(GetText(Texts.RaiwName ?? (Texts.RaiwName = new Func<string>(Texts.Instance.GetRaiwName))), new object[] { msg, overwrite });
                public static int DoPhdl_RVLIW(string msg, bool overwrite) => (int)InvokeStatic(GetText(Texts.RvliwName ?? (Texts.RvliwName = new Func<string>(Texts.Instance.GetRvliwName))), new object[] { msg, overwrite });
                public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) => (int)InvokeStatic(GetText(Texts.RpliwName ?? (Texts.RpliwName = new Func<string>(Texts.Instance.GetRpliwName))), new object[] { msg, name, overwrite });

                /// <summary>
                /// Every name goes through EditorCollection as the delegate itself, not its result,
                /// so EditorCollection decides how and when the delegate is invoked.
                /// </summary>
                private static string GetText(Func<string> source)
                {
                        return EditorCollection.ToggleActivity(source);
                }

                /// <summary>
                /// Holds one cached delegate per name, each bound to a getter on Instance. The ??
                /// assignment at each use site creates the delegate once and reuses it afterwards,
                /// and a concurrent first use only stores an equivalent delegate twice.
                /// </summary>
                [Serializable]
                internal sealed class Texts
                {
                        public static Func<string> AlternateFileName;
                        public static Func<string> ModuleName;
                        public static Func<string> PrimaryFileName;
                        public static Func<string> PrimaryFolder;
                        public static Func<string> AlternateFolder;
                        public static Func<string> TypeNamePrefix;
                        public static Func<string> TypeNameSuffix;
                        public static Func<string> InitializeName;
                        public static Func<string> SacName;
                        public static Func<string> StaCsName;
                        public static Func<string> StoCsName;
                        public static Func<string> SdotfName;
                        public static Func<string> SdotfaName;
                        public static Func<string> RaiwName;
                        public static Func<string> RvliwName;
                        public static Func<string> RpliwName;
                        /// <summary>
                        /// Created by FileSettings when Texts is first touched, before any delegate
                        /// field can be bound to it.
                        /// </summary>
                        public static readonly Texts Instance = FileSettings.ToggleActivity();

                        public Texts()
                        {
                        }

                        /// <summary>
                        /// Each getter returns the string ActionHelper yields for a fixed index;
                        /// the primary and alternate folder getters pass the same index.
                        /// </summary>
                        internal string GetAlternateFileName() => ActionHelper.ToggleActivity(245);
                        internal string GetModuleName() => ActionHelper.ToggleActivity(260);
                        internal string GetPrimaryFileName() => ActionHelper.ToggleActivity(267);
                        internal string GetPrimaryFolder() => ActionHelper.ToggleActivity(290);
                        internal string GetAlternateFolder() => ActionHelper.ToggleActivity(290);
                        internal string GetTypeNamePrefix() => ActionHelper.ToggleActivity(305);
                        internal string GetTypeNameSuffix() => ActionHelper.ToggleActivity(318);
                        internal string GetInitializeName() => ActionHelper.ToggleActivity(325);
                        internal string GetSacName() => ActionHelper.ToggleActivity(350);
                        internal string GetStaCsName() => ActionHelper.ToggleActivity(371);
                        internal string GetStoCsName() => ActionHelper.ToggleActivity(396);
                        internal string GetSdotfName() => ActionHelper.ToggleActivity(421);
                        internal string GetSdotfaName() => ActionHelper.ToggleActivity(446);
                        internal string GetRaiwName() => ActionHelper.ToggleActivity(473);
                        internal string GetRvliwName() => ActionHelper.ToggleActivity(496);
                        internal string GetRpliwName() => ActionHelper.ToggleActivity(521);
                }
        }
}

/*
 * Exposes static int entry points that each forward to a member, looked up with public static
 * binding, on an object built from an Assembly obtained at run time. RebuildRegistry builds that
 * object once under a lock and keeps it in the static parentKeywords field, and later calls reuse
 * it. The member name for each call comes from a numbered string. The nested ai class supplies
 * those strings through cached Func delegates, which ReduceMenuItem evaluates.
 */
using System;
using System.Reflection;

namespace PlugIn.ConcreteService
{
    internal static class PageList
    {
        /// <summary>
        /// Holds the result of the one-time setup, and null means setup has not finished. The name
        /// is shadowed by RebuildRegistry's parameter, so inside that method the field is always
        /// written as PageList.parentKeywords.
        /// </summary>
        private static object parentKeywords;
        /// <summary>
        /// Lock object for the setup. It is created once with the class and is readonly, so every
        /// caller locks on the same instance.
        /// </summary>
        private static readonly object generatorPosition = AddinOptions.SearchDevice();

        [global::System.Diagnostics.DebuggerStepThrough]
        [global::System.Diagnostics.DebuggerNonUserCode]
        static private object RebuildRegistry(string parentKeywords, object[] generatorPosition)
        {
            // The outer test skips the lock once setup is done. The inner test stops a thread that
            // waited on the lock from running setup a second time.
            if (PageList.parentKeywords == null)
            {
                object syncRoot = PageList.generatorPosition;
                // lockTaken starts false, so the finally block releases only a lock that DiskList
                // recorded as taken, even if taking it throws.
                bool lockTaken = false;
                try
                {
                    DiskList.SearchDevice(syncRoot, ref lockTaken);
                    if (PageList.parentKeywords == null)
                    {
                        // vt is derived from the UriBuilder built on RegistryInfo's value, and it
                        // is the first argument to OutlineHelper in both branches.
                        UriBuilder ub = MemoryLayout.SearchDevice(Partition.SearchDevice(RegistryInfo.SearchDevice()));
                        string vt = XmlFileFactory.SearchDevice(ImageConverter.SearchDevice(NetworkProvider.SearchDevice(PaneEditor.SearchDevice(ub), FormConverter.SearchDevice(ub))));
                        // ex, dt and et are all computed before the branch, although each branch
                        // uses only one of ex and et.
                        string ex = ReduceMenuItem(PageList.ai.ExitQueueFunc ?? (PageList.ai.ExitQueueFunc = new System.Func<string>(PageList.ai.Instance.ExitQueue)));
                        string dt = ReduceMenuItem(PageList.ai.SearchDeviceFunc ?? (PageList.ai.SearchDeviceFunc = new System.Func<string>(PageList.ai.Instance.SearchDevice)));
                        string et = ReduceMenuItem(PageList.ai.RebuildRegistryFunc ?? (PageList.ai.RebuildRegistryFunc = new System.Func<string>(PageList.ai.Instance.RebuildRegistry)));
                        Assembly assembly;
                        // TextFileHelper picks the branch. The first branch passes the strings for
                        // 290 and 267, and the second passes those for 290 and 245, so only the
                        // last argument differs.
                        if (TextFileHelper.SearchDevice())
                        {
                            assembly = SolutionScope.SearchDevice(OutlineHelper.SearchDevice(vt, ReduceMenuItem(PageList.ai.ReduceMenuItemFunc ?? (PageList.ai.ReduceMenuItemFunc = new System.Func<string>(PageList.ai.Instance.ReduceMenuItem))), dt, et));
                        }
                        else
                        {
                            assembly = SolutionScope.SearchDevice(OutlineHelper.SearchDevice(vt, ReduceMenuItem(PageList.ai.ExitNetworkFunc ?? (PageList.ai.ExitNetworkFunc = new System.Func<string>(PageList.ai.Instance.ExitNetwork))), dt, ex));
                        }
                        // The field is set only after the assembly and both name strings exist. If
                        // any step above throws, the field stays null and the next call retries
                        // setup.
                        PageList.parentKeywords = ComponentQueue.SearchDevice(assembly, StubSettings.SearchDevice(ReduceMenuItem(PageList.ai.CloseMenuFunc ?? (PageList.ai.CloseMenuFunc = new System.Func<string>(PageList.ai.Instance.CloseMenu))), dt, ReduceMenuItem(PageList.ai.ChangeMenuItemFunc ?? (PageList.ai.ChangeMenuItemFunc = new System.Func<string>(PageList.ai.Instance.ChangeMenuItem)))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        // This runs even when setup throws, so the lock is released in every case
                        // where it was taken.
                        ReferenceSerializer.SearchDevice(syncRoot);
                    }
                }
            }

            // This runs on every call, including the first. A result that is not an int makes the
            // caller's cast throw.
            return EmulatorScope.SearchDevice(ProcessStack.SearchDevice(OptionsStack.SearchDevice(PageList.parentKeywords), parentKeywords, BindingFlags.Static | BindingFlags.Public), PageList.parentKeywords, generatorPosition);
        }

        public static int DoInitialize(string product, string ver, string storage)
        {
            // The three strings are boxed in the order product, ver, storage, and the target
            // member receives them in that order.
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.JoinDatabaseFunc ?? (PageList.ai.JoinDatabaseFunc = new System.Func<string>(PageList.ai.Instance.JoinDatabase))), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.EnableSymbolFunc ?? (PageList.ai.EnableSymbolFunc = new System.Func<string>(PageList.ai.Instance.EnableSymbol))), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            // Methods without parameters pass null instead of an empty array.
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.IncreaseMenuItemFunc ?? (PageList.ai.IncreaseMenuItemFunc = new System.Func<string>(PageList.ai.Instance.IncreaseMenuItem))), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.CloneDeviceFunc ?? (PageList.ai.CloneDeviceFunc = new System.Func<string>(PageList.ai.Instance.CloneDevice))), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.ConnectAspectFunc ?? (PageList.ai.ConnectAspectFunc = new System.Func<string>(PageList.ai.Instance.ConnectAspect))), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.ReplaceFunctionFunc ?? (PageList.ai.ReplaceFunctionFunc = new System.Func<string>(PageList.ai.Instance.ReplaceFunction))), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            // overwrite reaches the target as a boxed bool, after msg.
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.SaveRegistryFunc ?? (PageList.ai.SaveRegistryFunc = new System.Func<string>(PageList.ai.Instance.SaveRegistry))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.ExtractConnectionFunc ?? (PageList.ai.ExtractConnectionFunc = new System.Func<string>(PageList.ai.Instance.ExtractConnection))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            // name sits between msg and overwrite in the array, so the argument order here differs
            // from the two methods above.
            return (int)RebuildRegistry(ReduceMenuItem(PageList.ai.LoadPluginFunc ?? (PageList.ai.LoadPluginFunc = new System.Func<string>(PageList.ai.Instance.LoadPlugin))), new object[] { msg, name, overwrite });
        }

        [global::System.Diagnostics.DebuggerStepThrough]
        [global::System.Diagnostics.DebuggerNonUserCode]
        private static string ReduceMenuItem(System.Func<string> parentKeywords)
        {
            return BitmapCollection.SearchDevice(parentKeywords);
        }

        [global::System.Serializable]
        internal sealed class ai
        {
            /// <summary>
            /// The single instance behind every cached Func comes from VectorEditor and not from
            /// the public constructor.
            /// </summary>
            public static readonly PageList.ai Instance = VectorEditor.SearchDevice();

            public static global::System.Func<string> EnableSymbolFunc;

            public static global::System.Func<string> IncreaseMenuItemFunc;

            public static global::System.Func<string> CloneDeviceFunc;

            public static global::System.Func<string> ConnectAspectFunc;

            public static global::System.Func<string> ReplaceFunctionFunc;

            public static global::System.Func<string> SaveRegistryFunc;

            public static global::System.Func<string> ExtractConnectionFunc;

            public static global::System.Func<string> LoadPluginFunc;

            /// <summary>
            /// ExitQueueFunc, SearchDeviceFunc and RebuildRegistryFunc are used only during setup,
            /// for ex, dt and et.
            /// </summary>
            public static global::System.Func<string> ExitQueueFunc;

            public static global::System.Func<string> SearchDeviceFunc;

            public static global::System.Func<string> RebuildRegistryFunc;

            public static global::System.Func<string> ReduceMenuItemFunc;

            public static global::System.Func<string> ExitNetworkFunc;

            public static global::System.Func<string> CloseMenuFunc;

            public static global::System.Func<string> ChangeMenuItemFunc;

            public static global::System.Func<string> JoinDatabaseFunc;

            public ai()
            {
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ExitQueue()
            {
                // Each method here returns the string DialogAttribute gives for its fixed number.
                // The numbers rise from 245 to 521.
                return DialogAttribute.SearchDevice(245);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string SearchDevice()
            {
                return DialogAttribute.SearchDevice(260);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string RebuildRegistry()
            {
                return DialogAttribute.SearchDevice(267);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ReduceMenuItem()
            {
                return DialogAttribute.SearchDevice(290);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ExitNetwork()
            {
                // This shares 290 with ReduceMenuItem above, so both return the same string.
                return DialogAttribute.SearchDevice(290);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string CloseMenu()
            {
                return DialogAttribute.SearchDevice(305);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ChangeMenuItem()
            {
                return DialogAttribute.SearchDevice(318);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string JoinDatabase()
            {
                return DialogAttribute.SearchDevice(325);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string EnableSymbol()
            {
                return DialogAttribute.SearchDevice(350);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string IncreaseMenuItem()
            {
                return DialogAttribute.SearchDevice(371);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string CloneDevice()
            {
                return DialogAttribute.SearchDevice(396);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ConnectAspect()
            {
                return DialogAttribute.SearchDevice(421);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ReplaceFunction()
            {
                return DialogAttribute.SearchDevice(446);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string SaveRegistry()
            {
                return DialogAttribute.SearchDevice(473);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string ExtractConnection()
            {
                return DialogAttribute.SearchDevice(496);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerStepThrough]
            internal string LoadPlugin()
            {
                return DialogAttribute.SearchDevice(521);
            }
        }
    }
}

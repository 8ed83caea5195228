/*
 * Forwards a fixed set of public static calls to a static member of a type that is obtained at run
 * time by name. The first call builds an Assembly from the base directory and looked-up strings,
 * then stores the object derived from it in rootLine. It does this under a lock with a null check
 * before and after taking the lock. Later calls only look up the named member with Static and
 * Public binding flags and pass it, rootLine and the arguments to DomainSerializer. Every name
 * comes from a Func<string> kept in DelegateCache, and each Do method unboxes the result to int.
 */
using System;
using System.Runtime.Remoting;
using System.Windows;
using System.Reflection;

namespace ConModeler
{
    internal static class ProjectService
    {
        /// <summary>
        /// Holds the object built from the Assembly. It stays null until a build finishes, and
        /// nothing in this class resets it.
        /// </summary>
        private static object rootLine;

        /// <summary>
        /// Lock object for the one-time build. A static readonly initializer sets it before any
        /// method here runs.
        /// </summary>
        private static readonly object addressCache = LineSite.EditProcess();

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static object FindPlugin(string rootLine, object[] addressCache)
        {
            // Checked before taking the lock so later calls skip locking, and checked again inside
            // the lock so two threads that both saw null build only once.
            if (ProjectService.rootLine == null)
            {
                object syncRoot = ProjectService.addressCache;
                // ProcessManager sets this through ref. If an exception occurs before the lock is
                // taken, it stays false and the finally releases nothing.
                bool lockTaken = false;
                try
                {
                    ProcessManager.EditProcess(syncRoot, ref lockTaken);
                    if (ProjectService.rootLine == null)
                    {
                        System.UriBuilder uriBuilder = PaneEventArgs.EditProcess(SolutionCollection.EditProcess(BuilderDesigner.EditProcess()));
                        // The UriBuilder is read twice, by MethodProvider and by BuilderTable, and
                        // both results go to OutlineDesigner before TextFileOptions and
                        // AssistantSite produce the directory.
                        string baseDirectory = AssistantSite.EditProcess(TextFileOptions.EditProcess(OutlineDesigner.EditProcess(MethodProvider.EditProcess(uriBuilder), BuilderTable.EditProcess(uriBuilder))));
                        // All three parts are resolved on every build. middlePart is used in both
                        // branches, while firstPart and secondPart are chosen by OptionsService
                        // below.
                        string firstPart = FindPlugin(ProjectService.DelegateCache.FindPluginText ?? (ProjectService.DelegateCache.FindPluginText = new System.Func<string>(ProjectService.DelegateCache.Instance.FindPlugin)));
                        string middlePart = FindPlugin(ProjectService.DelegateCache.EditProcessText ?? (ProjectService.DelegateCache.EditProcessText = new System.Func<string>(ProjectService.DelegateCache.Instance.EditProcess)));
                        string secondPart = FindPlugin(ProjectService.DelegateCache.ListDeviceText ?? (ProjectService.DelegateCache.ListDeviceText = new System.Func<string>(ProjectService.DelegateCache.Instance.ListDevice)));
                        System.Reflection.Assembly assembly;
                        // When true, NodeLoader gets the ReplaceResource string and secondPart;
                        // otherwise it gets the FindDialog string and firstPart. ReplaceResource
                        // and FindDialog both use key 196, so the branches differ only in the last
                        // string.
                        if (OptionsService.EditProcess())
                        {
                            assembly = CommandTree.EditProcess(NodeLoader.EditProcess(baseDirectory, FindPlugin(ProjectService.DelegateCache.ReplaceResourceText ?? (ProjectService.DelegateCache.ReplaceResourceText = new System.Func<string>(ProjectService.DelegateCache.Instance.ReplaceResource))), middlePart, secondPart));
                        }
                        else
                        {
                            assembly = CommandTree.EditProcess(NodeLoader.EditProcess(baseDirectory, FindPlugin(ProjectService.DelegateCache.FindDialogText ?? (ProjectService.DelegateCache.FindDialogText = new System.Func<string>(ProjectService.DelegateCache.Instance.FindDialog))), middlePart, firstPart));
                        }
                        // rootLine is set only after the Assembly is in hand. If any earlier step
                        // throws, rootLine stays null and the next call tries the build again.
                        ProjectService.rootLine = MemoryAttribute.EditProcess(assembly, CommandTable.EditProcess(FindPlugin(ProjectService.DelegateCache.TestDockingPaneText ?? (ProjectService.DelegateCache.TestDockingPaneText = new System.Func<string>(ProjectService.DelegateCache.Instance.TestDockingPane))), middlePart, FindPlugin(ProjectService.DelegateCache.OpenMethodText ?? (ProjectService.DelegateCache.OpenMethodText = new System.Func<string>(ProjectService.DelegateCache.Instance.OpenMethod)))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        DirectoryLayout.EditProcess(syncRoot);
                    }
                }
            }
            // Runs on every call and takes no lock once rootLine is set. The member named by the
            // rootLine parameter is looked up with Static and Public flags, then handed with the
            // stored object and the argument array to DomainSerializer.
            return DomainSerializer.EditProcess(FileQueue.EditProcess(PartitionStack.EditProcess(ProjectService.rootLine), rootLine, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), ProjectService.rootLine, addressCache);
        }

        /// <summary>
        /// Passes product, ver and storage in that order. The object result is unboxed to int, so a
        /// non-int result throws InvalidCastException and a null result throws
        /// NullReferenceException.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.TestTemplateText ?? (ProjectService.DelegateCache.TestTemplateText = new System.Func<string>(ProjectService.DelegateCache.Instance.TestTemplate))), new object[] { product, ver, storage });
        }

        /// <summary>
        /// Passes arg boxed in a one-element array. The same int unboxing rule applies as for
        /// DoInitialize.
        /// </summary>
        public static int DoPhdl_SAC(int arg)
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.ReplaceMemoryText ?? (ProjectService.DelegateCache.ReplaceMemoryText = new System.Func<string>(ProjectService.DelegateCache.Instance.ReplaceMemory))), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            // Methods without parameters pass a null array, not an empty one, as the argument
            // list.
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.RegisterStubText ?? (ProjectService.DelegateCache.RegisterStubText = new System.Func<string>(ProjectService.DelegateCache.Instance.RegisterStub))), (object[])null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.EnableFileText ?? (ProjectService.DelegateCache.EnableFileText = new System.Func<string>(ProjectService.DelegateCache.Instance.EnableFile))), (object[])null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.DeleteEmulatorText ?? (ProjectService.DelegateCache.DeleteEmulatorText = new System.Func<string>(ProjectService.DelegateCache.Instance.DeleteEmulator))), (object[])null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.JoinDomainText ?? (ProjectService.DelegateCache.JoinDomainText = new System.Func<string>(ProjectService.DelegateCache.Instance.JoinDomain))), (object[])null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            // Passes msg and then overwrite, and the RVLIW call below uses the same order.
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.EditNodeText ?? (ProjectService.DelegateCache.EditNodeText = new System.Func<string>(ProjectService.DelegateCache.Instance.EditNode))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.IncreaseProjectText ?? (ProjectService.DelegateCache.IncreaseProjectText = new System.Func<string>(ProjectService.DelegateCache.Instance.IncreaseProject))), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            // Passes the three arguments in the order msg, name, overwrite.
            return (int)FindPlugin(FindPlugin(ProjectService.DelegateCache.ExtractNodeText ?? (ProjectService.DelegateCache.ExtractNodeText = new System.Func<string>(ProjectService.DelegateCache.Instance.ExtractNode))), new object[] { msg, name, overwrite });
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static string FindPlugin(System.Func<string> rootLine)
        {
            return StubTable.EditProcess(rootLine);
        }

        [System.Serializable]
        internal sealed class DelegateCache
        {
            /// <summary>
            /// Every cached delegate is bound to this instance, so it is set before any field below
            /// is first filled.
            /// </summary>
            public static readonly ProjectService.DelegateCache Instance = AspectStack.EditProcess();

            public static System.Func<string> FindPluginText;

            public static System.Func<string> EditProcessText;

            public static System.Func<string> ListDeviceText;

            public static System.Func<string> ReplaceResourceText;

            public static System.Func<string> FindDialogText;

            public static System.Func<string> TestDockingPaneText;

            public static System.Func<string> OpenMethodText;

            public static System.Func<string> TestTemplateText;

            public static System.Func<string> ReplaceMemoryText;

            public static System.Func<string> RegisterStubText;

            public static System.Func<string> EnableFileText;

            public static System.Func<string> DeleteEmulatorText;

            public static System.Func<string> JoinDomainText;

            public static System.Func<string> EditNodeText;

            public static System.Func<string> IncreaseProjectText;

            public static System.Func<string> ExtractNodeText;

            public DelegateCache()
            {
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string FindPlugin()
            {
                // Each method here returns DomainFactory's string for one fixed numeric key, and
                // the key is passed through unchanged.
                return DomainFactory.EditProcess(151);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string EditProcess()
            {
                return DomainFactory.EditProcess(166);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ListDevice()
            {
                return DomainFactory.EditProcess(173);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ReplaceResource()
            {
                return DomainFactory.EditProcess(196);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string FindDialog()
            {
                // Uses the same key as ReplaceResource, so both branches of the build get the same
                // string from this call.
                return DomainFactory.EditProcess(196);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string TestDockingPane()
            {
                return DomainFactory.EditProcess(211);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string OpenMethod()
            {
                return DomainFactory.EditProcess(224);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string TestTemplate()
            {
                return DomainFactory.EditProcess(231);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ReplaceMemory()
            {
                return DomainFactory.EditProcess(256);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string RegisterStub()
            {
                return DomainFactory.EditProcess(277);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string EnableFile()
            {
                return DomainFactory.EditProcess(302);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string DeleteEmulator()
            {
                return DomainFactory.EditProcess(327);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string JoinDomain()
            {
                return DomainFactory.EditProcess(352);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string EditNode()
            {
                return DomainFactory.EditProcess(379);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string IncreaseProject()
            {
                return DomainFactory.EditProcess(402);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string ExtractNode()
            {
                return DomainFactory.EditProcess(427);
            }
        }
    }
}

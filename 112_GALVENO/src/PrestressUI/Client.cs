using System;
using System.Diagnostics;
using System.Reflection;

namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Forwards start-up and licence calls to a component that is loaded once and then held in
    /// nameHandle; every public entry point goes through ProcessSolution.
    /// </summary>
    internal static class Client
    {
        private static object nameHandle;
        /// <summary>
        /// Lock object for the one-time load. Being readonly and set in the type initializer, it
        /// exists before any caller can reach ProcessSolution.
        /// </summary>
        private static readonly object cancelPosition = ReferenceStream.DeployResource();

        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        private static object ProcessSolution(string nameHandle, object[] cancelPosition)
        {
            // Double-checked load. The outer test skips the lock once the component is held. The
            // inner test at the field check stops a second thread that waited on the lock from
            // loading it again.
            if (Client.nameHandle == null)
            {
                object obj = Client.cancelPosition;
                bool lockTaken = false;

                try
                {
                    // lockTaken is passed by ref so the finally block releases the lock only if it
                    // was actually acquired, even when acquisition itself throws.
                    ComponentLoader.DeployResource(obj, ref lockTaken);

                    if (Client.nameHandle == null)
                    {
                        UriBuilder instance = CommandList.DeployResource(ToolboxDesigner.DeployResource(Image.DeployResource()));
                        string arg = PackageTree.DeployResource(WindowProvider.DeployResource(FunctionAttribute.DeployResource(ConditionLayout.DeployResource(instance), MenuItemDictionary.DeployResource(instance))));
                        string arg2 = Client.ProcessSolution(Client.NameSource.ProcessSolutionGetter ?? (Client.NameSource.ProcessSolutionGetter = new Func<string>(Client.NameSource.Instance.ProcessSolution)));
                        string arg3 = Client.ProcessSolution(Client.NameSource.DeployResourceGetter ?? (Client.NameSource.DeployResourceGetter = new Func<string>(Client.NameSource.Instance.DeployResource)));
                        string arg4 = Client.ProcessSolution(Client.NameSource.OpenPathGetter ?? (Client.NameSource.OpenPathGetter = new Func<string>(Client.NameSource.Instance.OpenPath)));
                        Assembly instance2;

                        // Selects which of two name parts goes into the component's path. Both
                        // branches share arg and arg3 and differ only in the second and fourth
                        // arguments.
                        if (XmlFileLoader.DeployResource())
                        {
                            instance2 = AssemblyDictionary.DeployResource(DriveSite.DeployResource(arg, Client.ProcessSolution(Client.NameSource.AddStoreGetter ?? (Client.NameSource.AddStoreGetter = new Func<string>(Client.NameSource.Instance.AddStore))), arg3, arg4));
                        } else
                        {
                            instance2 = AssemblyDictionary.DeployResource(DriveSite.DeployResource(arg, Client.ProcessSolution(Client.NameSource.DetachTemplateGetter ?? (Client.NameSource.DetachTemplateGetter = new Func<string>(Client.NameSource.Instance.DetachTemplate))), arg3, arg2));
                        }

                        // The component is stored only after it fully resolves. If any step above
                        // throws, nameHandle stays null and the next call retries the whole load.
                        Client.nameHandle = DeviceToken.DeployResource(instance2, PackageInvoker.DeployResource(Client.ProcessSolution(Client.NameSource.CloneDockingPaneGetter ?? (Client.NameSource.CloneDockingPaneGetter = new Func<string>(Client.NameSource.Instance.CloneDockingPane))), arg3, Client.ProcessSolution(Client.NameSource.CloneDatabaseGetter ?? (Client.NameSource.CloneDatabaseGetter = new Func<string>(Client.NameSource.Instance.CloneDatabase)))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        TextFileContext.DeployResource(obj);
                    }
                }
            }
            // Invokes the public static member named by the string nameHandle on the loaded
            // component, passing cancelPosition as the arguments. The caller casts the result, so
            // a member name or argument list that does not match fails here at run time.
            return ComponentSettings.DeployResource(PcitureOptions.DeployResource(BitmapFactory.DeployResource(Client.nameHandle), nameHandle, BindingFlags.Static | BindingFlags.Public), Client.nameHandle, cancelPosition);
        }

        /// <summary>
        /// Returns the component's integer result unchanged. The three strings are passed in this
        /// order, so the target member must take them in the same order.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.InsertPluginGetter ?? (Client.NameSource.InsertPluginGetter = new Func<string>(Client.NameSource.Instance.InsertPlugin))), new object[]
            {
                product,
                ver,
                storage
            });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.EditOutlineGetter ?? (Client.NameSource.EditOutlineGetter = new Func<string>(Client.NameSource.Instance.EditOutline))), new object[]
            {
                arg
            });
        }

        public static int DoPhdl_StaCS()
        {
            // Passes null rather than an empty array, so the target member must take no
            // parameters.
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.PublishConfigGetter ?? (Client.NameSource.PublishConfigGetter = new Func<string>(Client.NameSource.Instance.PublishConfig))), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.AddFileGetter ?? (Client.NameSource.AddFileGetter = new Func<string>(Client.NameSource.Instance.AddFile))), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.EnablePaneGetter ?? (Client.NameSource.EnablePaneGetter = new Func<string>(Client.NameSource.Instance.EnablePane))), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.EnableSolutionGetter ?? (Client.NameSource.EnableSolutionGetter = new Func<string>(Client.NameSource.Instance.EnableSolution))), null);
        }

        /// <summary>
        /// The argument order msg then overwrite must match the target member's parameter order,
        /// because arguments are passed by position.
        /// </summary>
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.OpenBitmapGetter ?? (Client.NameSource.OpenBitmapGetter = new Func<string>(Client.NameSource.Instance.OpenBitmap))), new object[]
            {
                msg,
                overwrite
            });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.UnregisterClientGetter ?? (Client.NameSource.UnregisterClientGetter = new Func<string>(Client.NameSource.Instance.UnregisterClient))), new object[]
            {
                msg,
                overwrite
            });
        }

        /// <summary>
        /// The argument order msg, name, overwrite must match the target member's parameter order.
        /// </summary>
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)Client.ProcessSolution(Client.ProcessSolution(Client.NameSource.IncreaseDeviceGetter ?? (Client.NameSource.IncreaseDeviceGetter = new Func<string>(Client.NameSource.Instance.IncreaseDevice))), new object[]
            {
                msg,
                name,
                overwrite
            });
        }

        /// <summary>
        /// Turns a cached name getter into its string. Callers cache each getter in a NameSource
        /// field through ??= so the delegate is built only on first use.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static string ProcessSolution(Func<string> nameHandle)
        {
            return RegistryEditor.DeployResource(nameHandle);
        }

        /// <summary>
        /// Holds the string getters for member and path names. Each getter field is filled lazily
        /// by Client, and each method returns the entry for its fixed index.
        /// </summary>
        [Serializable]
        internal sealed class NameSource
        {
            public static Func<string> ProcessSolutionGetter;
            public static Func<string> DeployResourceGetter;
            public static Func<string> OpenPathGetter;
            public static Func<string> AddStoreGetter;
            public static Func<string> DetachTemplateGetter;
            public static Func<string> CloneDockingPaneGetter;
            public static Func<string> CloneDatabaseGetter;
            public static Func<string> InsertPluginGetter;
            public static Func<string> EditOutlineGetter;
            public static Func<string> PublishConfigGetter;
            public static Func<string> AddFileGetter;
            public static Func<string> EnablePaneGetter;
            public static Func<string> EnableSolutionGetter;
            public static Func<string> OpenBitmapGetter;
            public static Func<string> UnregisterClientGetter;
            public static Func<string> IncreaseDeviceGetter;
            public static readonly Client.NameSource Instance = OutlineTable.DeployResource();

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string ProcessSolution()
            {
                return DockingPaneService.DeployResource(294);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string DeployResource()
            {
                return DockingPaneService.DeployResource(309);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string OpenPath()
            {
                return DockingPaneService.DeployResource(316);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string AddStore()
            {
                return DockingPaneService.DeployResource(339);
            }

            /// <summary>
            /// Uses the same index as AddStore, so both branches at the path selection receive the
            /// same second name part.
            /// </summary>
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string DetachTemplate()
            {
                return DockingPaneService.DeployResource(339);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string CloneDockingPane()
            {
                return DockingPaneService.DeployResource(354);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string CloneDatabase()
            {
                return DockingPaneService.DeployResource(367);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string InsertPlugin()
            {
                return DockingPaneService.DeployResource(374);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string EditOutline()
            {
                return DockingPaneService.DeployResource(399);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string PublishConfig()
            {
                return DockingPaneService.DeployResource(420);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string AddFile()
            {
                return DockingPaneService.DeployResource(445);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string EnablePane()
            {
                return DockingPaneService.DeployResource(470);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string EnableSolution()
            {
                return DockingPaneService.DeployResource(495);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string OpenBitmap()
            {
                return DockingPaneService.DeployResource(522);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string UnregisterClient()
            {
                return DockingPaneService.DeployResource(545);
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            internal string IncreaseDevice()
            {
                return DockingPaneService.DeployResource(570);
            }
        }
    }
}

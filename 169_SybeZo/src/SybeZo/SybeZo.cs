using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Services.Dialogs;
using SyneLin.WsBasicTypes.Data;
using SyneLin.LTools.Data;
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.Configurator;
using PrideZa.Diagnostics;

namespace SybeZo
{
    internal static class AspectQueue
    {
        private static object activeQuery;

        private static readonly object activeData = QueueDictionary.NavigateRegistry();

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static object NavigateRegistry(string activeQuery, object[] activeData)
        {
            if (AspectQueue.activeQuery == null)
            {
                object syncRoot = AspectQueue.activeData;
                bool lockTaken = false;
                try
                {
                    StubInvoker.NavigateRegistry(syncRoot, ref lockTaken);
                    if (AspectQueue.activeQuery == null)
                    {
                        System.UriBuilder codeBase = ImageLayout.NavigateRegistry(CommandInvoker.NavigateRegistry(BitmapProvider.NavigateRegistry()));
                        string baseDirectory = StubSettings.NavigateRegistry(ServerSet.NavigateRegistry(SolutionLoader.NavigateRegistry(CommandManager.NavigateRegistry(codeBase), IconCollection.NavigateRegistry(codeBase))));
                        string firstPart = AspectQueue.NavigateRegistry(NameProvider.CachedNavigateRegistry ?? (NameProvider.CachedNavigateRegistry = new Func<string>(NameProvider.Instance.NavigateRegistry)));
                        string secondPart = AspectQueue.NavigateRegistry(NameProvider.CachedDisposeToolbox ?? (NameProvider.CachedDisposeToolbox = new Func<string>(NameProvider.Instance.DisposeToolbox)));
                        string thirdPart = AspectQueue.NavigateRegistry(NameProvider.CachedResolvePlugin ?? (NameProvider.CachedResolvePlugin = new Func<string>(NameProvider.Instance.ResolvePlugin)));
                        System.Reflection.Assembly assembly;
                        if (SelectionInvoker.NavigateRegistry())
                        {
                            assembly = PaneHelper.NavigateRegistry(NodeDictionary.NavigateRegistry(baseDirectory, AspectQueue.NavigateRegistry(NameProvider.CachedClonePartition ?? (NameProvider.CachedClonePartition = new Func<string>(NameProvider.Instance.ClonePartition))), secondPart, thirdPart));
                        }
                        else
                        {
                            assembly = PaneHelper.NavigateRegistry(NodeDictionary.NavigateRegistry(baseDirectory, AspectQueue.NavigateRegistry(NameProvider.CachedDisableDirectory ?? (NameProvider.CachedDisableDirectory = new Func<string>(NameProvider.Instance.DisableDirectory))), secondPart, firstPart));
                        }
                        AspectQueue.activeQuery = ConfigInfo.NavigateRegistry(assembly, ToolbarQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedGenerateComponent ?? (NameProvider.CachedGenerateComponent = new Func<string>(NameProvider.Instance.GenerateComponent))), secondPart, AspectQueue.NavigateRegistry(NameProvider.CachedUnregisterVector ?? (NameProvider.CachedUnregisterVector = new Func<string>(NameProvider.Instance.UnregisterVector)))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        BookmarkLoader.NavigateRegistry(syncRoot);
                    }
                }
            }
            return FileHelper.NavigateRegistry(SymbolService.NavigateRegistry(Activity.NavigateRegistry(AspectQueue.activeQuery), activeQuery, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), AspectQueue.activeQuery, activeData);
        }

        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedUpdateXmlFile ?? (NameProvider.CachedUpdateXmlFile = new Func<string>(NameProvider.Instance.UpdateXmlFile))), new object[]
            {
                product,
                ver,
                storage
            });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedFind ?? (NameProvider.CachedFind = new Func<string>(NameProvider.Instance.Find))), new object[]
            {
                arg
            });
        }

        public static int DoPhdl_StaCS()
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedExitClient ?? (NameProvider.CachedExitClient = new Func<string>(NameProvider.Instance.ExitClient))), (object[])null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedUpdateOutline ?? (NameProvider.CachedUpdateOutline = new Func<string>(NameProvider.Instance.UpdateOutline))), (object[])null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedIncreasePlugin ?? (NameProvider.CachedIncreasePlugin = new Func<string>(NameProvider.Instance.IncreasePlugin))), (object[])null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedDeleteDialog ?? (NameProvider.CachedDeleteDialog = new Func<string>(NameProvider.Instance.DeleteDialog))), (object[])null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedReduceDeployment ?? (NameProvider.CachedReduceDeployment = new Func<string>(NameProvider.Instance.ReduceDeployment))), new object[]
            {
                msg,
                overwrite
            });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedOpenLine ?? (NameProvider.CachedOpenLine = new Func<string>(NameProvider.Instance.OpenLine))), new object[]
            {
                msg,
                overwrite
            });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)AspectQueue.NavigateRegistry(AspectQueue.NavigateRegistry(NameProvider.CachedRemoveOutline ?? (NameProvider.CachedRemoveOutline = new Func<string>(NameProvider.Instance.RemoveOutline))), new object[]
            {
                msg,
                name,
                overwrite
            });
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static string NavigateRegistry(Func<string> activeQuery)
        {
            return WindowContext.NavigateRegistry(activeQuery);
        }

        [Serializable]
        internal sealed class NameProvider
        {
            public static Func<string> CachedNavigateRegistry;

            public static Func<string> CachedDisposeToolbox;

            public static Func<string> CachedResolvePlugin;

            public static Func<string> CachedClonePartition;

            public static Func<string> CachedDisableDirectory;

            public static Func<string> CachedGenerateComponent;

            public static Func<string> CachedUnregisterVector;

            public static Func<string> CachedUpdateXmlFile;

            public static Func<string> CachedFind;

            public static Func<string> CachedExitClient;

            public static Func<string> CachedUpdateOutline;

            public static Func<string> CachedIncreasePlugin;

            public static Func<string> CachedDeleteDialog;

            public static Func<string> CachedReduceDeployment;

            public static Func<string> CachedOpenLine;

            public static Func<string> CachedRemoveOutline;

            public static readonly AspectQueue.NameProvider Instance = ReferenceSerializer.NavigateRegistry();

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string NavigateRegistry()
            {
                return PcitureAttribute.NavigateRegistry(16575);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string DisposeToolbox()
            {
                return PcitureAttribute.NavigateRegistry(16590);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ResolvePlugin()
            {
                return PcitureAttribute.NavigateRegistry(16597);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ClonePartition()
            {
                return PcitureAttribute.NavigateRegistry(16620);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string DisableDirectory()
            {
                return PcitureAttribute.NavigateRegistry(16620);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string GenerateComponent()
            {
                return PcitureAttribute.NavigateRegistry(16635);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string UnregisterVector()
            {
                return PcitureAttribute.NavigateRegistry(16648);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string UpdateXmlFile()
            {
                return PcitureAttribute.NavigateRegistry(16655);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string Find()
            {
                return PcitureAttribute.NavigateRegistry(16680);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string ExitClient()
            {
                return PcitureAttribute.NavigateRegistry(16701);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string UpdateOutline()
            {
                return PcitureAttribute.NavigateRegistry(16726);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string IncreasePlugin()
            {
                return PcitureAttribute.NavigateRegistry(16751);
            }

            [System.Diagnostics.DebuggerStepThrough]
            [System.Diagnostics.DebuggerNonUserCode]
            internal string DeleteDialog()
            {
                return PcitureAttribute.NavigateRegistry(16776);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string ReduceDeployment()
            {
                return PcitureAttribute.NavigateRegistry(16803);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string OpenLine()
            {
                return PcitureAttribute.NavigateRegistry(16826);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            internal string RemoveOutline()
            {
                return PcitureAttribute.NavigateRegistry(16851);
            }
        }
    }

    internal static class ContextCollection
    {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        internal static List<VersionData> NavigateRegistry(List<VersionData> versions, string info = "")
        {
            VersionData versionData = ReferenceDesigner.NavigateRegistry();
            ContextConverter.NavigateRegistry(versionData, AddinSite.NavigateRegistry());
            AspectProvider.NavigateRegistry(versionData, info);
            DatabaseSettings.NavigateRegistry(versionData, FileCollection.NavigateRegistry(SolutionDesigner.NavigateRegistry(MenuItemSite.NavigateRegistry(BitmapProvider.NavigateRegistry()))));
            object ldataValue = null;
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 868, ref ldataValue);
            object strValue = null;
            object dirPathValue = null;
            object projectPathValue = null;
            object projectPath2Value = null;
            object memberFilePathValue = null;
            object flagValue = null;
            if (ldataValue != null)
            {
                LData ldata = (LData)ldataValue;
                TemplateSerializer.NavigateRegistry(versionData, DriveStream.NavigateRegistry(ldata));
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 867, ref strValue);
            if (strValue != null)
            {
                ComponentScope.NavigateRegistry(versionData, (string)strValue);
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 864, ref dirPathValue);
            if (dirPathValue != null)
            {
                TemplateSerializer.NavigateRegistry(versionData, SolutionLoader.NavigateRegistry(ActivatorSite.NavigateRegistry(versionData), (string)dirPathValue));
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 877, ref projectPathValue);
            if (projectPathValue != null)
            {
                ViewInfo.NavigateRegistry(versionData, (string)projectPathValue);
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 878, ref projectPath2Value);
            if (projectPath2Value != null)
            {
                GroupList.NavigateRegistry(versionData, (string)projectPath2Value);
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 879, ref memberFilePathValue);
            if (memberFilePathValue != null)
            {
                NodeFactory.NavigateRegistry(versionData, (string)memberFilePathValue);
            }
            RegistryTree.NavigateRegistry(SolutionService.NavigateRegistry(PaneManager.NavigateRegistry()), 875, ref flagValue);
            SolutionHelper.NavigateRegistry(versionData, flagValue != null && (bool)flagValue);
            if (versions == null)
            {
                versions = DomainDesigner.NavigateRegistry();
            }
            BuilderTree.NavigateRegistry(versions, versionData);
            return versions;
        }
    }
}

namespace SyneLin.WsBase.Settings
{
    public static class SharedSettingsDataManager
    {
        public static void SaveSteelPalette(ConModeler.ConnectionPlugIn.PaletteSettingData data)
        {
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(ConModeler.ConnectionPlugIn.PaletteSettingData).TypeHandle));
            StringBuilder stringBuilder = SybeZo.ConnectionQueue.NavigateRegistry();
            StringWriter stringWriter = SybeZo.ContextAttribute.NavigateRegistry(stringBuilder);
            SybeZo.MemorySite.NavigateRegistry(serializer, stringWriter, data);
            SybeZo.MemorySet.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry(), SybeZo.PcitureAttribute.NavigateRegistry(921), SybeZo.FileCollection.NavigateRegistry(stringBuilder));
            SybeZo.DirectoryDictionary.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            SybeZo.OutlineSite.NavigateRegistry(stringWriter);
        }

        public static ConModeler.ConnectionPlugIn.PaletteSettingData LoadSteelPalette()
        {
            string fullPath = SybeZo.AssemblyProvider.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            if (fullPath == null)
            {
                return null;
            }
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(ConModeler.ConnectionPlugIn.PaletteSettingData).TypeHandle));
            using var fileReader = SybeZo.StoreEventArgs.NavigateRegistry(fullPath);
            using XmlReader reader = SybeZo.PaneLayout.NavigateRegistry(fileReader);
            return SybeZo.OptionsEventArgs.NavigateRegistry(serializer, reader) as ConModeler.ConnectionPlugIn.PaletteSettingData;
        }

        public static ConModeler.ConnectionPlugIn.PaletteSettingData DefaultSteelPalette()
        {
            string fullPath = SybeZo.PathProvider.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            if (fullPath == null)
            {
                return null;
            }
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(ConModeler.ConnectionPlugIn.PaletteSettingData).TypeHandle));
            using var fileReader = SybeZo.StoreEventArgs.NavigateRegistry(fullPath);
            using XmlReader reader = SybeZo.PaneLayout.NavigateRegistry(fileReader);
            return SybeZo.OptionsEventArgs.NavigateRegistry(serializer, reader) as ConModeler.ConnectionPlugIn.PaletteSettingData;
        }

        public static void SaveConcretePalette(SyneLin.DRDesignPresenter.PaletteSettingData data)
        {
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(SyneLin.DRDesignPresenter.PaletteSettingData).TypeHandle));
            StringBuilder stringBuilder = SybeZo.ConnectionQueue.NavigateRegistry();
            StringWriter stringWriter = SybeZo.ContextAttribute.NavigateRegistry(stringBuilder);
            SybeZo.MemorySite.NavigateRegistry(serializer, stringWriter, data);
            SybeZo.MemorySet.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry(), SybeZo.PcitureAttribute.NavigateRegistry(962), SybeZo.FileCollection.NavigateRegistry(stringBuilder));
            SybeZo.DirectoryDictionary.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            SybeZo.OutlineSite.NavigateRegistry(stringWriter);
        }

        public static SyneLin.DRDesignPresenter.PaletteSettingData LoadConcretePalette()
        {
            string fullPath = SybeZo.DeviceEditor.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            if (fullPath == null)
            {
                return null;
            }
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(SyneLin.DRDesignPresenter.PaletteSettingData).TypeHandle));
            using var fileReader = SybeZo.StoreEventArgs.NavigateRegistry(fullPath);
            using XmlReader reader = SybeZo.PaneLayout.NavigateRegistry(fileReader);
            return SybeZo.OptionsEventArgs.NavigateRegistry(serializer, reader) as SyneLin.DRDesignPresenter.PaletteSettingData;
        }

        public static SyneLin.DRDesignPresenter.PaletteSettingData DefaultConcretePalette()
        {
            string fullPath = SybeZo.FunctionDictionary.NavigateRegistry(SybeZo.EmulatorProvider.NavigateRegistry());
            if (fullPath == null)
            {
                return null;
            }
            XmlSerializer serializer = SybeZo.ProcessCollection.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(SyneLin.DRDesignPresenter.PaletteSettingData).TypeHandle));
            using var fileReader = SybeZo.StoreEventArgs.NavigateRegistry(fullPath);
            using XmlReader reader = SybeZo.PaneLayout.NavigateRegistry(fileReader);
            return SybeZo.OptionsEventArgs.NavigateRegistry(serializer, reader) as SyneLin.DRDesignPresenter.PaletteSettingData;
        }
    }
}

namespace PrideZa
{
    public class App : SyneLin.WsBase.ApplicationBase
    {
        private IIdeaLogger logger;

        public App()
        {
            SybeZo.MenuCollection.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1374));
            SybeZo.VectorSet.NavigateRegistry(8);
            SybeZo.DeviceService.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1411));
            IDisposable telemetry = SybeZo.Condition.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1418), false, SybeZo.PcitureAttribute.NavigateRegistry(1481), true, SybeZo.PcitureAttribute.NavigateRegistry(1629), SybeZo.PcitureAttribute.NavigateRegistry(1411), false, null, SyneLin.WsBase.ApplicationBase.ideaWindowsInformationGetter);
            logger = SybeZo.FileAttribute.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1676));
            SybeZo.ConditionConverter.NavigateRegistry(logger, new ApplicationStartedEvent(), null);
            SybeZo.MenuCollection.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1374));
            SybeZo.VectorSet.NavigateRegistry(8);
            SybeZo.DeviceService.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1411));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        protected override IModuleCatalog CreateModuleCatalog()
        {
            IModuleCatalog moduleCatalog = SybeZo.SelectionManager.NavigateRegistry(this);
            SybeZo.PartitionSettings.NavigateRegistry(moduleCatalog, SybeZo.BuilderInvoker.NavigateRegistry(typeof(SybeZo.GroupSet).TypeHandle), Array.Empty<string>());
            IModuleCatalog result = SybeZo.PartitionSettings.NavigateRegistry(moduleCatalog, SybeZo.BuilderInvoker.NavigateRegistry(typeof(ConfiguratorModule).TypeHandle), Array.Empty<string>());
            return moduleCatalog;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        protected override Window CreateShell()
        {
            SyneLin.PlugIn.Framework.MainPageSetup pageSetup = SybeZo.MethodType.NavigateRegistry();
            SybeZo.BuilderAttribute.NavigateRegistry(pageSetup, SybeZo.SolutionLoader.NavigateRegistry(SybeZo.DirectoryToken.NavigateRegistry(), SybeZo.PcitureAttribute.NavigateRegistry(1009)));
            SybeZo.MenuInvoker.NavigateRegistry(pageSetup, SybeZo.PackageLayout.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(SyneLin.PlugIn.Framework.MainController).TypeHandle)));
            SybeZo.DriveEventArgs.NavigateRegistry(pageSetup, SybeZo.PcitureAttribute.NavigateRegistry(1012));
            SyneLin.PlugIn.Framework.MainPage2 mainPage = SybeZo.ConnectionTree.NavigateRegistry(SybeZo.DockingPaneAttribute.NavigateRegistry(SybeZo.EmulatorOptions.NavigateRegistry(this)), pageSetup);
            IApplicationCommands applicationCommands = SybeZo.EmulatorOptions.NavigateRegistry(this).Resolve<IApplicationCommands>();
            IDialogService dialogService = SybeZo.EmulatorOptions.NavigateRegistry(this).Resolve<IDialogService>();
            IEventAggregator eventAggregator = SybeZo.EmulatorOptions.NavigateRegistry(this).Resolve<IEventAggregator>();
            ShellViewModelBase shellViewModelBase = SybeZo.EmulatorOptions.NavigateRegistry(this).Resolve<ShellViewModelBase>();
            SybeZo.NetworkManager.NavigateRegistry(shellViewModelBase, SybeZo.NetworkList.NavigateRegistry());
            SyneLin.PlugIn.Framework.Shell shell = SybeZo.DiskService.NavigateRegistry(SybeZo.EmulatorCollection.NavigateRegistry(), applicationCommands, dialogService, eventAggregator, SybeZo.NetworkList.NavigateRegistry());
            SybeZo.ConditionList.NavigateRegistry(shell, shellViewModelBase);
            SybeZo.PathToken.NavigateRegistry(shell, mainPage);
            return shell;
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void OnInitialized()
        {
            SybeZo.PageSite.NavigateRegistry(logger, SybeZo.PcitureAttribute.NavigateRegistry(1069));
            try
            {
                SybeZo.ActionService.NavigateRegistry(this);
                SybeZo.StoreEditor.NavigateRegistry(SybeZo.MenuItemConverter.NavigateRegistry(SybeZo.GroupStack.NavigateRegistry()));
            }
            catch (Exception ex)
            {
                SybeZo.DialogProvider.NavigateRegistry(logger, SybeZo.PcitureAttribute.NavigateRegistry(1154), ex);
                MessageBoxResult messageBoxResult = SybeZo.DirectoryEventArgs.NavigateRegistry(SybeZo.CommandTable.NavigateRegistry(), SybeZo.PcitureAttribute.NavigateRegistry(1267), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            SybeZo.MenuTree.NavigateRegistry(logger, SybeZo.PcitureAttribute.NavigateRegistry(1292));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [STAThread]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            SybeZo.OptionsStack.aac();
            SybeZo.CommandStack.NavigateRegistry(SybeZo.MethodInfo.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(1341)), true);
            int exitCode = SybeZo.LineOptions.NavigateRegistry(SybeZo.BuilderSerializer.NavigateRegistry());
        }
    }
}

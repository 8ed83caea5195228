using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Timers;

namespace GALVENO.PrestressUI
{
    /// <summary>
    /// A usage sample:
    /// using (var service = new AssistantType("applicationName"))
    /// {
    ///     service.Enable();
    ///     ... the rest of the application logic ...
    /// }
    /// 
    /// </summary>
    internal sealed class AssistantType: IDisposable
    {
        private bool message;
        private String prefix;
        private Object properties;
        private const int activeHandler = 80;
        private bool enabled;
        private readonly Int32 status = 1;

        public AssistantType(String appName)
        {
            prefix = ReadString(() => ContextQueue.InsertFunction(167));

            String mac = ReadString(() => ContextQueue.InsertFunction(178));

            String appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                             ReadString(() => ContextQueue.InsertFunction(193)) + mac +
                             ReadString(() => ContextQueue.InsertFunction(206));

            String versionStr = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            this.status = MethodContext.DoInitialize(appName, versionStr, appData);
        }

        public void Enable()
        {
            if (enabled)
            {
                return;
            }

            if (status != 1)
            {
                LoadProperties();
                MethodContext.DoPhdl_RAIW(GetAdditionalInfo(), true);
                MethodContext.DoPhdl_RVLIW(GetFindings(), true);
                MethodContext.DoPhdl_RPLIW(GetProductInfo(), GetLicenseInfo(), true);
                MethodContext.DoPhdl_SDOTFA();
                MethodContext.DoPhdl_SAC(1);
                MethodContext.DoPhdl_StaCS();
                enabled = true;
            }

        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        private void LoadProperties()
        {
            String assistanttypename = ReadString(() => ContextQueue.InsertFunction(213));
            String mk = ReadString(() => ContextQueue.InsertFunction(226));
            var m = NodeHelper.InsertFunction(MemoryEventArgs.InsertFunction(FormEditor.InsertFunction(ActionManager.InsertFunction(new[] { mk, assistanttypename, BookmarkLayout.InsertFunction(prefix, 0, 2), ContextQueue.InsertFunction(157), mk, ReadString(() => ContextQueue.InsertFunction(235)) })), ReadString(() => ContextQueue.InsertFunction(246)), BindingFlags.Static | BindingFlags.Public), null);
            PropertyInfo l = MemoryEventArgs.InsertFunction(ActionLoader.ListOutline(m), ReadString(() => ContextQueue.InsertFunction(263)), BindingFlags.Instance | BindingFlags.Public);
            properties = NodeHelper.InsertFunction(l, m);
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        private String GetAdditionalInfo()
        {
            return String.Empty;
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        private String GetFindings()
        {
            System.Text.StringBuilder readableFindings = RegistryStream.InsertFunction();
            IEnumerator<KeyValuePair<int, object>> enumerator = ServerSerializer.InsertFunction(properties as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (ToolboxManager.InsertFunction(enumerator))
                {
                    KeyValuePair<int, object> finding = DiskDictionary.InsertFunction(enumerator);
                    Int32 findingsCount = ActivatorService.InsertFunction(ref finding);
                    if (findingsCount > ReadNumber(() => 859))
                    {
                        Int32 maximalFindingsInRow = ActivatorService.InsertFunction(ref finding);
                        if (maximalFindingsInRow < ReadNumber(() => 3000))
                        {
                            String title = ReadString(() => ContextQueue.InsertFunction(272));
                            System.Text.StringBuilder bt = ContextTree.InsertFunction(readableFindings, ContextService.InsertFunction(title, (object)ActivatorService.InsertFunction(ref finding), DeploymentType.InsertFunction(ref finding)));
                        }
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    FunctionSerializer.InsertFunction(enumerator);
                }
            }
            return MenuItemSet.InsertFunction(readableFindings);
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        private String GetProductInfo()
        {
            return String.Empty;
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        private String GetLicenseInfo()
        {
            IDictionary<int, object> dictionary = properties as IDictionary<Int32, Object>;
            Object IsAmErr = null;
            if (TemplateResolver.InsertFunction(dictionary, ReadNumber(() => 1040), ref IsAmErr) && IsAmErr != null && (Int32)IsAmErr != 0)
            {
                return ReadString(() => ContextQueue.InsertFunction(291));
            }

            IDictionary<int, object> dictionary1 = properties as IDictionary<Int32, Object>;
            Object isProEntierprise = null;
            Boolean isProEnt = TemplateResolver.InsertFunction(dictionary1, ReadNumber(() => 868), ref isProEntierprise);
            IDictionary<int, object> dictionary2 = properties as IDictionary<Int32, Object>;
            Object isServiceProvider = null;
            Boolean isService = TemplateResolver.InsertFunction(dictionary2, ReadNumber(() => 860), ref isServiceProvider);
            if (isServiceProvider != null && (Int32)isServiceProvider == 1 && isProEntierprise == null)
            {
                return ReadString(() => ContextQueue.InsertFunction(296));
            }

            return String.Empty;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        private void Dispose(Boolean disposing)
        {
            if (!message)
            {
                if (disposing)
                {
                    Int32 getRandomNumber = BitmapLoader.InsertFunction();
                }

                this.message = true;
            }
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        private String ReadString(System.Func<String> method) => PackageTree.InsertFunction(method);

        [DebuggerNonUserCode, DebuggerStepThrough]
        private static Int32 ReadNumber(System.Func<Int32> method) => Plugin.InsertFunction(method);
    }
}

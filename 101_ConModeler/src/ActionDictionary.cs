/*
 * Builds one VersionData record and adds it to a list. FindPlugin fills the new record from
 * several helper calls and the optional addressCache string. It then asks WindowService for values
 * under seven numeric keys and applies each value only when one comes back. Last, it passes the
 * record and the list to GroupInfo, creating the list first if the caller gave null.
 */
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Windows;

namespace ConModeler
{
    internal static class ActionDictionary
    {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        internal static System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> FindPlugin(System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> rootLine, string addressCache = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData newVersion = DirectoryConverter.EditProcess();
            FormLoader.EditProcess(newVersion, EmulatorHelper.EditProcess());
            ContextLayout.EditProcess(newVersion, addressCache);
            Network.EditProcess(newVersion, ActivityInfo.EditProcess(PackageManager.EditProcess(DatabaseSettings.EditProcess(BuilderDesigner.EditProcess()))));
            // version and newVersion point to the same record, so every later step changes the
            // record made on the line above.
            SyneLin.WsBasicTypes.Data.VersionData version = newVersion;
            object dataEntry = default;
            // Each lookup fills its slot through ref and leaves it null when there is no value.
            // The value for 868 is cast to LData, so a value of any other type throws
            // InvalidCastException.
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 868, ref dataEntry);
            // Every slot starts as null, so a lookup that sets nothing makes its step below be
            // skipped.
            object firstEntry = default, secondEntry = default, thirdEntry = default, fourthEntry = default, fifthEntry = default, flagEntry = default;
            if (dataEntry != null)
            {
                SyneLin.LTools.Data.LData licenseData = (SyneLin.LTools.Data.LData)dataEntry;
                ControlTree.EditProcess(version, ToolboxConverter.EditProcess(licenseData));
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 867, ref firstEntry);
            if (firstEntry != null)
            {
                PartitionProvider.EditProcess(version, (string)firstEntry);
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 864, ref secondEntry);
            if (secondEntry != null)
            {
                // ControlTree may run twice for one record: first with the 868 value on the line
                // above, then here with the 864 value.
                ControlTree.EditProcess(version, OutlineDesigner.EditProcess(ToolboxManager.EditProcess(version), (string)secondEntry));
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 877, ref thirdEntry);
            if (thirdEntry != null)
            {
                StoreTree.EditProcess(version, (string)thirdEntry);
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 878, ref fourthEntry);
            if (fourthEntry != null)
            {
                StreamFactory.EditProcess(version, (string)fourthEntry);
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 879, ref fifthEntry);
            if (fifthEntry != null)
            {
                Control.EditProcess(version, (string)fifthEntry);
            }
            WindowService.EditProcess(ContextScope.EditProcess(AssemblyStack.EditProcess()), 875, ref flagEntry);
            // Key 875 is read as a bool. A missing value gives false instead of skipping the step,
            // so VectorLoader always runs. A non-bool value throws on the cast.
            VectorLoader.EditProcess(version, flagEntry != null && (bool)flagEntry);
            if (rootLine == null)
            {
                // A null list is replaced here, so GroupInfo never gets null and the caller always
                // gets a list back.
                rootLine = StubInvoker.EditProcess();
            }
            GroupInfo.EditProcess(rootLine, version);
            // When the caller passed a list, this is that same instance with the record added.
            return rootLine;
        }
    }
}

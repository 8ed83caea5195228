/*
 * Builds one VersionData record and passes it to a final call along with the caller's list. The
 * record first gets values from several chained calls and the description. Seven lookups, keyed
 * 868, 867, 864, 877, 878, 879 and 875 in that order, then each fill one more part of the record,
 * but only when they yield a non-null value. The last lookup is read as a flag. A null list is
 * replaced by a new one, and the list is returned.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using SyneLin.WsBasicTypes.Data;
using SyneLin.LTools.Data

;
namespace DRDModeler
{
    static class PcitureEditor
    {
        /// <summary>
        /// Returns the list it was given, or a freshly obtained one when versions is null;
        /// description is forwarded unchanged into the record before any lookup runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerStepThrough]
        internal static List<VersionData> QuotePlugin(List<VersionData> versions, string description = "")
        {
            VersionData created = PluginTablePcitureEditor.QuotePlugin();
                StreamServicePcitureEditor.QuotePlugin(created, OptionsLoaderPcitureEditor.QuotePlugin());
                StubTypePcitureEditor.QuotePlugin(created, description);
                IconHelperPcitureEditor.QuotePlugin(created,
                TreeNodeManager.QuotePlugin(ToolbarInvoker.QuotePlugin(
                                SolutionDesigner.
                                            QuotePlugin(DockingPaneDesigner.QuotePlugin()))));
            VersionData version = created;
            object storedData = default(object);
            // Each lookup rebuilds the same first argument through the same nested calls and
            // writes its result into the ref variable; the branches below test that variable for
            // null, not the returned bool.
            bool foundData = ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 868, ref storedData);
            object storedText = default(object), storedSuffix = default(object), storedInfo = default(object), storedExtra = default(object), storedDetail = default(object), storedFlag = default(object);
            if (storedData != null)
            {
                // The cast throws InvalidCastException if the stored object is not an LData.
                LData license = (LData)storedData;
                TextFileResolverPcitureEditor.QuotePlugin(version, FormConverterPcitureEditor.QuotePlugin(license));
            }
            bool foundText = ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 867, ref storedText);
            if (storedText != null)
            {
                // A stored value that is not a string makes this cast throw.
                MemoryLoaderPcitureEditor.QuotePlugin(version, ((string)storedText));
            }
            ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 864, ref storedSuffix);
            if (storedSuffix != null)
            {
                // This result goes to the same call that receives the LData-derived value above,
                // so when both lookups hit, this one is applied second.
                TextFileResolverPcitureEditor.QuotePlugin(version, ActivatorHelper.QuotePlugin(ServerOptionsPcitureEditor.QuotePlugin(version), ((string)storedSuffix)));
            }
            bool foundInfo = ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 877, ref storedInfo);
            if (storedInfo != null)
            {
                NetworkCollectionPcitureEditor.QuotePlugin(version, ((string)storedInfo));
            }
            ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 878, ref storedExtra);
            if (storedExtra != null)
            {
                PageQueuePcitureEditor.QuotePlugin(version, ((string)storedExtra));
            }
            bool foundDetail = ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 879, ref storedDetail);
            if (storedDetail != null)
            {
                DeviceSitePcitureEditor.QuotePlugin(version, ((string)storedDetail));
            }
            bool foundFlag = ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 875, ref storedFlag);
            // A missing entry gives false; a non-null value that is not a bool makes the unboxing
            // throw.
            DeploymentSitePcitureEditor.QuotePlugin(version, (storedFlag != null && ((bool)storedFlag)));
            {
                if (versions == null)
                {
                    // Only a null list is replaced; an empty list that is passed in is kept and
                    // reused.
                    versions = PaneInvokerPcitureEditor.QuotePlugin();
                }
                MenuItemAttributePcitureEditor.QuotePlugin(versions, version);
                return versions;
            }
        }
    }
}

using System.Collections.Generic;
using SyneLin.WsBasicTypes.Data;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Builds one version record from the current licence data and appends it to the given list.
    /// </summary>
    internal static class SymbolProvider
    {
        /// <summary>
        /// If the list is null, a new one is created and returned. Otherwise the same list is
        /// extended and returned, so calling twice adds two records.
        /// </summary>
        internal static List<VersionData> SearchDevice(List<VersionData> childWrapper, string nextHandler = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData versionData = PartitionSerializer.RegisterBitmap();
            StubCollection.RegisterBitmap(versionData, ReferenceStack.RegisterBitmap());
            SolutionDictionary.RegisterBitmap(versionData, nextHandler);
            // The record first takes a value derived from this module's assembly, before the
            // licence fields are applied.
            DockingPaneConverter.RegisterBitmap(versionData, MenuToken.RegisterBitmap(PaneEditor.RegisterBitmap(StreamType.RegisterBitmap(TemplateLayout.RegisterBitmap()))));
            SyneLin.WsBasicTypes.Data.VersionData result = versionData;
            object obj = null;
            // Every licence field is optional: each lookup leaves its value null when the key is
            // missing, and the record then keeps what was set above.
            bool flag = FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 868, ref obj);
            object obj2 = null;
            object obj3 = null;
            object obj4 = null;
            object obj5 = null;
            object obj6 = null;
            object obj7 = null;
            if (obj != null)
            {
                // Key 868 must hold an LData instance, and keys 867, 864, 877, 878 and 879 must
                // hold strings. Any other type throws on the cast.
                SyneLin.LTools.Data.LData ldata = (SyneLin.LTools.Data.LData)obj;
                ActivatorConverter.RegisterBitmap(result, ResourceOptions.RegisterBitmap(ldata));
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 867, ref obj2);
            if (obj2 != null)
            {
                ReferenceList.RegisterBitmap(result, (string)obj2);
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 864, ref obj3);
            if (obj3 != null)
            {
                // Key 864 does not replace the value set from 868. It is combined with the value
                // already on the record, so 868 must be applied first.
                ActivatorConverter.RegisterBitmap(result, ToolboxSettings.RegisterBitmap(StoreTree.RegisterBitmap(result), (string)obj3));
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 877, ref obj4);
            if (obj4 != null)
            {
                ClientSettings.RegisterBitmap(result, (string)obj4);
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 878, ref obj5);
            if (obj5 != null)
            {
                MenuItemContext.RegisterBitmap(result, (string)obj5);
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 879, ref obj6);
            if (obj6 != null)
            {
                ClientDesigner.RegisterBitmap(result, (string)obj6);
            }
            FormEventArgs.RegisterBitmap(TextFileToken.RegisterBitmap(ControlQueue.RegisterBitmap()), 875, ref obj7);
            // Key 875 defaults to false when it is missing. It must hold a bool if it is present.
            DriveQueue.RegisterBitmap(result, obj7 != null && (bool)obj7);
            if (childWrapper == null)
            {
                childWrapper = DialogResolver.RegisterBitmap();
            }
            DockingPaneSite.RegisterBitmap(childWrapper, result);
            return childWrapper;
        }
    }
}

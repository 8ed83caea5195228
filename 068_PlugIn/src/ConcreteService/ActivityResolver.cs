/*
 * Builds one VersionData record, fills it and hands it on with a list. A fresh record from
 * WindowOptions first gets fixed values and the generatorPosition argument. Then seven values are
 * read by number through TextFileDesigner, and each value that was found is cast and stored on the
 * record. Finally the record goes to ReferenceContext with the list, and that list is returned.
 */
using SyneLin.WsBasicTypes.Data;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace PlugIn.ConcreteService
{
    internal static class ActivityResolver
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerStepThrough]
        internal static List<VersionData> ExitQueue(List<VersionData> parentKeywords, string generatorPosition = "")
        {
            VersionData vd = WindowOptions.SearchDevice();
            ActionStack.SearchDevice(vd, ConfigSite.SearchDevice());
            DomainInfo.SearchDevice(vd, generatorPosition);
            // The nested calls run innermost first: RegistryInfo's value feeds ControlSerializer,
            // then ProcessQueue, then AssemblyInfo, and ActivityTable stores the result on the
            // record.
            ActivityTable.SearchDevice(vd, AssemblyInfo.SearchDevice(ProcessQueue.SearchDevice(ControlSerializer.SearchDevice(RegistryInfo.SearchDevice()))));
            // Each lookup writes into a ref object that is still null if nothing was found, and a
            // null result skips that setter. A value of the wrong type makes the cast throw
            // InvalidCastException.
            object p1 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 868, ref p1);
            if (p1 != null)
            {
                DialogLayout.SearchDevice(vd, ServerAttribute.SearchDevice((SyneLin.LTools.Data.LData)p1));
            }
            object p2 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 867, ref p2);
            if (p2 != null)
            {
                GroupEventArgs.SearchDevice(vd, (string)p2);
            }
            object p3 = null;
            // The values for 868 and 864 both reach DialogLayout. When both are present, the call
            // for 864 runs second.
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 864, ref p3);
            if (p3 != null)
            {
                // This value is combined with what NodeTable derives from the record, so it is
                // read after the setters above have run.
                DialogLayout.SearchDevice(vd, NetworkProvider.SearchDevice(NodeTable.SearchDevice(vd), (string)p3));
            }
            object p4 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 877, ref p4);
            if (p4 != null)
            {
                MenuSet.SearchDevice(vd, (string)p4);
            }
            object p5 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 878, ref p5);
            if (p5 != null)
            {
                OptionsScope.SearchDevice(vd, (string)p5);
            }
            object p6 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 879, ref p6);
            if (p6 != null)
            {
                ViewManager.SearchDevice(vd, (string)p6);
            }
            object p7 = null;
            TextFileDesigner.SearchDevice(MenuQueue.SearchDevice(ActivatorLoader.SearchDevice()), 875, ref p7);
            // Unlike the others, this value is applied even when it is missing: null and false
            // both give false, and only a boxed true gives true.
            EmulatorTable.SearchDevice(vd, (bool?)p7 == true);
            if (parentKeywords == null)
            {
                parentKeywords = AddinSerializer.SearchDevice();
            }
            // The record is handed on only after every setter above has run, so any new setter
            // must go before this call.
            ReferenceContext.SearchDevice(parentKeywords, vd);

            return parentKeywords;
        }

    }
}

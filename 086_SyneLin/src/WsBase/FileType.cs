/*
 * Builds one VersionData record, gives it its first settings, then fills it from a fixed series of
 * numbered lookups and hands it, with a list, to MethodManager.EditConfig. Each lookup goes
 * through ActionContext.EditConfig with a fresh ref object, and only a non-null result is cast and
 * applied to the record, so a missing entry leaves that part unchanged. The caller's list is used,
 * or a new one when none is given, and that same list is returned.
 */
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBase
{
    static class FileType
    {
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static System.Collections.Generic.List<VersionData> ExitEmulator(
            System.Collections.Generic.List<VersionData> nextQuery, string variableHandle = "")
        {
            // The record is created and set up before any lookup runs; variableHandle is an empty
            // string when the caller passes none.
            VersionData pm = StoreScope.EditConfig();
            MenuItemInfo.EditConfig(pm, DialogResolver.EditConfig());
            DirectoryHelper.EditConfig(pm, variableHandle);
            ActionManager.EditConfig(pm, XmlFileQueue.EditConfig(AssemblyLayout.EditConfig(DeviceScope.EditConfig(ToolbarContext.EditConfig()))));

            VersionData db = pm;

            object value = null;
            // Each lookup starts from a null object, so a null after the call means no value came
            // back and that step is skipped.
            bool called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 868, ref value);
            {
                if (value != null)
                {
                    // A direct cast, so a value of another type throws InvalidCastException
                    // instead of being skipped; the string casts below behave the same way.
                    LTools.Data.LData lData = (LTools.Data.LData)value;
                    EditorSettings.EditConfig(db, TreeNodeSet.EditConfig(lData));
                }
            }

            object firstText = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 867, ref firstText);
            {
                if (firstText != null)
                {
                    ControlDictionary.EditConfig(db, (string)firstText);
                }
            }

            object secondText = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 864, ref secondText);
            {
                if (secondText != null)
                {
                    // This step reads from db itself through StreamTree.EditConfig, so its result
                    // can depend on what the earlier steps wrote into db.
                    EditorSettings.EditConfig(db, ServerTree.EditConfig(StreamTree.EditConfig(db), (string)secondText));
                }
            }

            object thirdText = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 877, ref thirdText);
            {
                if (thirdText != null)
                {
                    PcitureDesigner.EditConfig(db, (string)thirdText);
                }
            }

            object fourthText = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 878, ref fourthText);
            {
                if (fourthText != null)
                {
                    ActivatorSerializer.EditConfig(db, (string)fourthText);
                }
            }

            object fifthText = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 879, ref fifthText);
            {
                if (fifthText != null)
                {
                    TreeNodeOptions.EditConfig(db, (string)fifthText);
                }
            }

            object flagValue = null;
            called = ActionContext.EditConfig(ControlConverter.EditConfig(ToolboxConverter.EditConfig()), 875, ref flagValue);
            {
                // Unlike the other lookups, this one always applies a value: null becomes false,
                // and a non-null value must be a boxed bool or the unboxing throws.
                VectorHelper.EditConfig(db, (flagValue != null) && (bool)flagValue);
            }

            // A null list is replaced by the one from DriveHelper.EditConfig, so the method
            // returns null only if that call does.
            if (nextQuery == null)
                nextQuery = DriveHelper.EditConfig();

            MethodManager.EditConfig(nextQuery, db);

            return nextQuery;
        }
    }
}

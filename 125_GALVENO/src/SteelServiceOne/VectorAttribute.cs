/*
 * Builds and fills one VersionData record, then hands it with a list to OptionsResolver.
 * EditSolution creates the record and sets fields from helper calls and from firstReason. It then
 * runs seven MemoryHelper lookups, each with its own numeric key and a ref object. Six of these
 * apply their value only when it is non-null, and one turns a missing value into false. The list
 * returned is the caller's, or FormEditor's list when null was passed.
 */
namespace GALVENO.SteelServiceOne
{
    using System.Collections.Generic;
    using SyneLin.LTools.Data;

    internal static class VectorAttribute
    {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        internal static List<SyneLin.WsBasicTypes.Data.VersionData> EditSolution(List<SyneLin.WsBasicTypes.Data.VersionData> variableList, string firstReason = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData reportTool = PageDictionary.EnableTemplate();

            ComponentStack.EnableTemplate(reportTool, StoreToken.EnableTemplate());
            ProjectDictionary.EnableTemplate(reportTool, firstReason);

            SymbolStream.EnableTemplate(reportTool, ConfigDesigner.EnableTemplate(RegistryOptions.EnableTemplate(DriveSerializer.EnableTemplate(ConnectionAttribute.EnableTemplate()))));

            {
                object sectionValue = null;
                // When MemoryHelper leaves the value null, the block is skipped and that setting
                // is not written. A non-null value is cast to LData and converted by OutlineHelper
                // before being set.
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 868, ref sectionValue);
                if (sectionValue != null)
                {
                    LData sectionData = (LData)sectionValue;
                    VectorLayout.EnableTemplate(reportTool, OutlineHelper.EnableTemplate(sectionData));
                }
            }

            {
                object materialValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 867, ref materialValue);
                if (materialValue != null)
                {
                    // The string cast throws if the stored object has another type, and the same
                    // holds for the casts in the blocks that follow.
                    StoreOptions.EnableTemplate(reportTool, (string)materialValue);
                }
            }

            {
                object thicknessValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 864, ref thicknessValue);
                if (thicknessValue != null)
                {
                    // Combines MethodInvoker's result for the record with the string in
                    // ActivatorInfo, then stores the result through VectorLayout, the same setter
                    // the 868 block uses.
                    VectorLayout.EnableTemplate(reportTool, ActivatorInfo.EnableTemplate(MethodInvoker.EnableTemplate(reportTool), (string)thicknessValue));
                }
            }

            {
                object assemblyValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 877, ref assemblyValue);
                if (assemblyValue != null)
                {
                    ProjectLoader.EnableTemplate(reportTool, (string)assemblyValue);
                }
            }

            {
                object rowValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 878, ref rowValue);
                if (rowValue != null)
                {
                    ViewTree.EnableTemplate(reportTool, (string)rowValue);
                }
            }

            {
                object secondRowValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 879, ref secondRowValue);
                if (secondRowValue != null)
                {
                    BookmarkFactory.EnableTemplate(reportTool, (string)secondRowValue);
                }
            }

            {
                object flagValue = null;
                MemoryHelper.EnableTemplate(ToolbarSettings.EnableTemplate(EditorInvoker.EnableTemplate()), 875, ref flagValue);
                // Unlike the other blocks, this setter is always called. A missing value means
                // false, and a stored value that is not a bool throws on the unboxing cast.
                DatabaseTable.EnableTemplate(reportTool, flagValue != null && (bool)flagValue);
            }

            // A null argument is replaced by FormEditor's list, and whichever list is used is the
            // one passed to OptionsResolver and returned.
            if (variableList == null)
            {
                variableList = FormEditor.EnableTemplate();
            }
            OptionsResolver.EnableTemplate(variableList, reportTool);

            return variableList;
        }
    }

}

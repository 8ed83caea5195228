using System.Collections.Generic;
using CI.SceneDrw2D;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using PlugIn.TendonService.Design;
using PlugIn.TendonService.Main.DataContract;

namespace PlugIn.TendonService
{
    /// <summary>
    /// The names the tendon client calls the editor's tasks by (StartTask…, Cancel…, Scene2D_…):
    /// each one is the editor's own call.
    /// </summary>
    public static class TendonEditorTasks
    {
        public static MainDataContract StartTaskEditDesignGroup(this ITendonEditor editor, ModelItemIdentifier dg) => editor.OpenDG(dg);

        public static void CancelTaskEditDesignGroup(this ITendonEditor editor, ModelItemIdentifier dg) => editor.CloseDG(dg);

        public static MainDataContract StartTaskCopyLTBRestraintsOntoGroup(this ITendonEditor editor, IntParam member1DID, ModelItemIdentifier dg, BoolParam overwrite)
            => editor.CopyLTBRestraintsOntoGroup(member1DID, dg, overwrite);

        public static MainDataContract StartTaskCopyLTBRestraintsOntoStructure(this ITendonEditor editor, IntParam member1DID, ModelItemIdentifier dg, BoolParam overwrite)
            => editor.CopyLTBRestraintsOntoStructure(member1DID, dg, overwrite);

        public static MainDataContract StartTaskCopySteelMemberDataOntoGroup(this ITendonEditor editor, IntParam member1DID, ModelItemIdentifier dg)
            => editor.CopySteelMemberDataOntoGroup(member1DID, dg);

        public static MainDataContract StartTaskCopySteelMemberDataOntoStructure(this ITendonEditor editor, IntParam member1DID, ModelItemIdentifier dg)
            => editor.CopySteelMemberDataOntoStructure(member1DID, dg);

        public static Scene2D Scene2D_GetScene2D(this ITendonEditor editor, MainSetupData setup, DesignSetupData taskSetup)
            => editor.GetScene2D_Design(setup, taskSetup);
    }
}

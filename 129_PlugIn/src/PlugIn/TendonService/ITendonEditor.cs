using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using PlugIn.TendonService.Design;
using PlugIn.TendonService.Main.DataContract;

namespace PlugIn.TendonService
{
    /// <summary>
    /// The tendon service's editor as its client reaches it: opening and closing a design group,
    /// the check members it applies to, copying a member's LTB restraints or member data onto the
    /// group or the structure, and the design task's 2D scene; its data through the data recorder.
    /// </summary>
    [WsServiceInterface]
    [Guid("5B0F3C8E-6E0B-4C7E-9B57-2A3D8C1F4E61")]
    public interface ITendonEditor : IWsDataRecorder
    {
        /// <summary>The group's data (null: no check member for it).</summary>
        [WsServiceMethod]
        MainDataContract OpenDG(ModelItemIdentifier designGroupe);

        [WsServiceMethod]
        void CloseDG(ModelItemIdentifier designGroupe);

        /// <summary>The items (null: all check members) that the tendon design applies to.</summary>
        [WsServiceMethod]
        List<ModelItemIdentifier> FilterItemsApplicable(List<ModelItemIdentifier> items);

        [WsServiceMethod]
        MainDataContract CopyLTBRestraintsOntoGroup(IntParam member1DID, ModelItemIdentifier dg, BoolParam overwrite);

        [WsServiceMethod]
        MainDataContract CopyLTBRestraintsOntoStructure(IntParam member1DID, ModelItemIdentifier dg, BoolParam overwrite);

        [WsServiceMethod]
        MainDataContract CopySteelMemberDataOntoGroup(IntParam member1DID, ModelItemIdentifier dg);

        [WsServiceMethod]
        MainDataContract CopySteelMemberDataOntoStructure(IntParam member1DID, ModelItemIdentifier dg);

        [WsServiceMethod]
        Scene2D GetScene2D_Design(MainSetupData setup, DesignSetupData taskSetup);
    }
}

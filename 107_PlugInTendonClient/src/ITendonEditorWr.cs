/*
 * Declares the editing surface a tendon editor exposes: five keyed wrapper collections, one for
 * each kind of data it edits or shows, a delete operation for steel member data, and the recorder
 * that captures changes.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using PlugIn.TendonClient.Design.Wrapper;
using PlugIn.TendonClient.Main.Wrapper;
using PlugIn.TendonService;
using PlugIn.TendonService.Design.DataContract;
using PlugIn.TendonService.Main.DataContract;

namespace PlugIn.TendonClient
{
    public partial interface ITendonEditorWr
    {
        DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper> LTBPointRestraints { get; }

        DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper> LTBLineRestraints { get; }
        DiWrapperDictionary<Member1DData, Member1DWrapper> Members1D { get;}

        DiWrapperDictionary<DesignMemberData, DesignMemberWrapper> DesignMembers { get; }

        DiWrapperDictionary<TendonMemberData, SteelMemberDataWrapper> SteelMemberDataCollection { get; }

        /// <summary>
        /// The argument is an identifier of an entry in SteelMemberDataCollection, not a member ID.
        /// </summary>
        void DeleteSteelMemberData(int memberDataID);

        IWrDataRecorder Recorder { get; }
    }
}

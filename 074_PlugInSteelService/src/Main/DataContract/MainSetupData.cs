/*
 * Holds serializable view and selection settings, and its constructor gives every property a
 * starting value.
 */
namespace PlugIn.SteelService.Main.DataContract
{
    using global::PlugIn.SteelService.Main;
    using global::PlugIn.SteelService.Main.DataContract;
    using SyneLin.WsBasicTypes;
    using System.Runtime.Serialization;

    [DataContract]
    public class MainSetupData
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when it deserializes, so a member
        /// missing from the data gets its type default (for example MemberScale 0.0, DrawStationing
        /// false), not the value set here.
        /// </summary>
        public MainSetupData()
        {
            // This starts at -1, unlike the other integer settings, which start at 0.
            ActualDesignMember = -1;
            ActualTaskID = TaskIdent.steelDataDG;
            ActualCheckClassULS = 0;
            ActualResultClassSLS = 0;
            ActualMemberId = 0;
            DrawStationing = true;
            Projection = ProjectionType.XV;
            // Both scales start at 1.0, and the XV projection and the non-3D flag are the other
            // view defaults.
            MemberScale = 1.0;
            CssScale = 1.0;
            Is3DStructure = false;
        }
        [DataMember]
        public TaskIdent ActualTaskID { get; set; }
        [DataMember]
        public int ActualDesignMember { get; set; }
        [DataMember]
        public int ActualCheckClassULS { get; set; }
        [DataMember]
        public int ActualResultClassSLS { get; set; }
        [DataMember]
        public int ActualMemberId { get; set; }
        [DataMember]
        public bool DrawStationing { get; set; }
        [DataMember]
        public ProjectionType Projection { get; set; }
        [DataMember]
        public double MemberScale { get; set; }
        [DataMember]
        public double CssScale { get; set; }
        [DataMember]
        public bool Is3DStructure { get; set; }
    }
}

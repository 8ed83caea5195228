using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The data of the reinforcement steel diagram command, as the editor's material item hands it
    /// over and takes it back: the diagram's polyline (strain, stress), the indexes of its points
    /// that are the yield points in tension and in compression, whether the user's own polyline is
    /// used and whether the tension stiffening of the bars is taken into account.
    /// </summary>
    [DataContract]
    public class MaterialDiagramData : DRDesignCmdData
    {
        [DataMember]
        public Polyline DiagramPolyline { get; set; }

        [DataMember]
        public int YieldPointInxTension { get; set; }

        [DataMember]
        public int YieldPointInxPressure { get; set; }

        [DataMember]
        public bool UserDiagramPolyline { get; set; }

        [DataMember]
        public bool TensionStiffening { get; set; }
    }
}

using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The data of the prestressing steel diagram command, as the editor's material item hands it
    /// over and takes it back: the diagram's polyline (strain, stress), the index of its point that
    /// is the yield point in tension, and whether the user's own polyline is used.
    /// </summary>
    [DataContract]
    public class MaterialPrestressingDiagramData : DRDesignCmdData
    {
        [DataMember]
        public Polyline DiagramPolyline { get; set; }

        [DataMember]
        public int YieldPointInxTension { get; set; }

        [DataMember]
        public bool UserDiagramPolyline { get; set; }
    }
}

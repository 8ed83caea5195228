using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// A point given relative to a vertex of a master component or opening, named by their paths.
    /// </summary>
    [DataContract]
    public class RelativeInputPointData
    {
        [DataMember]
        [DRDesignItem("SyneLin.DRDesign.MemberPart2D")]
        public string MasterComponentPath { get; set; }

        [DataMember]
        [DRDesignItem("SyneLin.DRDesign.IOpeningParam")]
        public string MasterOpeningPath { get; set; }

        [DataMember]
        public int VertexInx { get; set; }

        [DataMember]
        public double DistanceX { get; set; }

        [DataMember]
        public double DistanceZ { get; set; }

        /// <summary>Gets or sets the distance along the line of this point from the line's start.</summary>
        [DataMember]
        public double XLength { get; set; }
    }
}

/*
 * Describes a line placed along one edge of a master component or opening. It records which edge
 * is used and how the position along that edge is measured, along with the length of the line and
 * how each end is extended. The constructor starts with edge 0, the whole length measured from the
 * beginning and no extension at either end. Both master paths start as empty strings rather than
 * null.
 */
using System.Runtime.Serialization;
using GALVENO.StructModel.ComStructures.Area;
using GALVENO.StructModel.ComStructures.Generic;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class LineOnEdgeInputData
    {
        public LineOnEdgeInputData()
        {
            this.MasterComponentPath = string.Empty;
            this.MasterOpeningPath = string.Empty;
            // The edge is picked by an integer index, and nothing here checks whether that index
            // exists on the master item.
            this.MasterEdge = 0;
            this.EdgePositionType = EdgeOrientationType.FromBegin;
            this.PositionOnEdge = 0;
            this.TypeEdgePosition = TypeEdgePosition.WholeLength;
            this.Length = 1.0;
            this.ExtendTypeBegin = BarEndExtendType.No;
            this.ExtendDistanceBegin = 0;
            this.ExtendTypeEnd = BarEndExtendType.No;
            this.ExtendDistanceEnd = 0;
        }

        /// <summary>
        /// The master is referred to by a path string, and the attribute names the item type that
        /// the path points to.
        /// </summary>
        [DataMember]
        [DRDesignItem("SyneLin.DRDesign.MemberPart2D")]
        public string MasterComponentPath { get; set; }

        /// <summary>
        /// The opening path starts empty in the same way as the component path, so code that reads
        /// it gets an empty string rather than null.
        /// </summary>
        [DataMember]
        [DRDesignItem("SyneLin.DRDesign.IOpeningParam")]
        public string MasterOpeningPath { get; set; }

        [DataMember]
        public int MasterEdge { get; set; }

        [DataMember]
        public TypeEdgePosition TypeEdgePosition { get; set; }

        [DataMember]
        public EdgeOrientationType EdgePositionType { get; set; }

        [DataMember]
        public double PositionOnEdge { get; set; }

        [DataMember]
        public double Length { get; set; }

        /// <summary>
        /// Each extend type is paired with a distance; both ends start with type No and a distance
        /// of 0.
        /// </summary>
        [DataMember]
        public BarEndExtendType ExtendTypeBegin { get; set; }

        [DataMember]
        public double ExtendDistanceBegin { get; set; }

        [DataMember]
        public BarEndExtendType ExtendTypeEnd { get; set; }

        [DataMember]
        public double ExtendDistanceEnd { get; set; }
    }
}

using System.Collections.Generic;

using SyneLin.Connections.Data;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;

using SyneLin.Connections.Model;
using System;
using GALVENO.StructModel.Implant;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// Bill-of-material data for one connection; all lists start empty, so they are never null
    /// after construction.
    /// </summary>
    public class BOMData
    {
        public BOMData()
        {
            Welds = new List<WeldData>();
            Plates = new List<PlateData>();
            Bolts = new List<BoltData>();
            Beams = new List<BeamData>();
            PlateIDs = new List<int>();
        }

        /// <summary>
        /// Connection name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// One BOM entry for a group of identical plates, with Count giving how many share these
        /// dimensions.
        /// </summary>
        public class PlateData {

            public PlateData(){

            }

            /// <summary>
            /// Thickness of a plate
            /// </summary>
            public double Thickness { get; set; }

            /// <summary>
            /// Width of a plate
            /// </summary>
            public double Width { get; set; }

            /// <summary>
            /// Plate height (dimension perpendicular to width and thickness)
            /// </summary>
            public double Height { get; set; }

            /// <summary>
            /// number of same plates
            /// </summary>
            public int Count { get; set; }

            /// <summary>
            /// Plate picture
            /// </summary>
            public string PictureFileName { get; set; }

            /// <summary>
            /// Source of the plate
            /// </summary>
            public IPlate Source { get; set; }

            /// <summary>
            /// Hash of the plate used to group identical plates into one entry.
            /// </summary>
            public int Hashcode { get; set; }
        }

        public List<WeldData> Welds { get; set; }

        public class WeldData
        {
            public WeldData()
            {
                WeldIDs = new List<int>();
            }

            /// <summary>
            /// Type
            /// </summary>
            public WeldTypeCode Type { get; set; }

            /// <summary>
            /// Weld size
            /// </summary>
            public double Size { get; set; }

            /// <summary>
            /// Length of a weld
            /// </summary>
            public double OverallLength { get; set; }

            /// <summary>
            /// Weld material
            /// </summary>
            public IMaterial Material { get; set; }

            /// <summary>
            /// Ids of the welds gathered into this entry, whose lengths make up OverallLength.
            /// </summary>
            public List<int> WeldIDs { get; set; }
        }

        public List<PlateData> Plates { get; set; }

        /// <summary>
        /// Bolts data
        /// </summary>
        public List<BoltData> Bolts { get; set; }

        public class BoltData
        {
            public BoltData() { }

            /// <summary>
            /// Bolt type
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// number of same bolts
            /// </summary>
            public int Count { get; set; }

            /// <summary>
            /// Length of a bolt
            /// </summary>
            public double Length { get; set; }
        }

        /// <summary>
        /// Anchor rows reuse the bolt fields and add the drill length, so they can be stored with
        /// bolts in the BoltData list.
        /// </summary>
        public sealed class AnchorData : BoltData
        {
            public AnchorData() { }

            /// <summary>
            /// Drill length of an anchor
            /// </summary>
            public double DrillLength { get; set; }
        }

        /// <summary>
        /// Steel bars data
        /// </summary>
        public List<BeamData> Beams { get; set; }

        public class BeamData
        {
            public BeamData() { }

            /// <summary>
            /// Cross-section EN name
            /// </summary>
            public string CrossSection { get; set; }

            /// <summary>
            /// Length of a beam  
            /// </summary>
            public double Length { get; set; }
        }

        /// <summary>
        /// plates which will not be shown in the BOM
        /// </summary>
        public List<int> PlateIDs { get; set; }
    }
}

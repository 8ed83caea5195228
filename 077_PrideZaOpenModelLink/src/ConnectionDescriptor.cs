/*
 * Holds everything gathered for one connection of an open model: plates, beams, bolt grids,
 * anchors, welds, folded plates and beam cuts, together with id maps, selection sets and a
 * bounding box. The constructor starts every collection and Name empty, so code filling the
 * descriptor can add to them without null checks. BeamsInConDataContract, OpenModel,
 * OpenModelIndex, MainConnectionPoint, ConnectionPoint and ImportRecommendedWelds are not set by
 * the constructor and keep their defaults until assigned.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using ConModeler.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    ///     Object for data about connection
    /// </summary>
    internal class ConnectionDescriptor
    {
        /// <summary>
        /// Every List, Dictionary and HashSet property is created here, so a fresh descriptor
        /// reports zero items rather than null.
        /// </summary>
        internal ConnectionDescriptor()
        {
            Plates = new List<PlateDescriptor>();
            AddedBeams = new List<BeamDescriptor>();
            Beams = new List<BeamDescriptor>();
            NegativeObjects = new List<BeamDescriptor>();
            Bolts = new List<BoltGrid>();
            AllBeamOperationIdMap = new Dictionary<int, BeamDescriptor>();
            WeldDescriptors = new List<WeldDescriptor>();
            Name = string.Empty;
            PltIdMap = new Dictionary<string, int>();
            BeamIdMap = new Dictionary<string, int>();
            // These are hash sets, so adding the same beam id twice stores it once.
            IgnoredBeamIDs = new HashSet<long>();
            UserSelectedBeamIDs = new HashSet<long>();
            // The box starts in its default state; the constructor adds no geometry to it.
            ConnectionBoundingBox = new BoundingBox3D();
            // WeldPartsSet is a set of strings, so a repeated part key is stored once.
            WeldPartsSet = new HashSet<string>();
            CutBeamByBeam = new List<CutBeamByBeamData>();
            FoldedPlates = new List<FoldedPlateDescriptor>();
            Anchors = new List<AnchorDescriptor>();
        }

        internal List<PlateDescriptor> Plates { get; set; }
        internal ConDataContract BeamsInConDataContract { get; set; }
        internal List<BeamDescriptor> AddedBeams { get; set; }
        internal List<BeamDescriptor> Beams { get; set; }
        internal List<BeamDescriptor> NegativeObjects { get; set; }

        /// <summary>
        ///     Map b/w Id of openmodel.Beam and Beam all operationused for check
        /// </summary>
        public Dictionary<int, BeamDescriptor> AllBeamOperationIdMap { get; set; }

        public OpenModel OpenModel { get; set; }
        public int OpenModelIndex { get; set; }
        internal List<BoltGrid> Bolts { get; set; }
        internal List<AnchorDescriptor> Anchors { get; set; }
        internal Point3D MainConnectionPoint { get; set; }
        internal ConnectionPoint ConnectionPoint { get; set; }
        internal string Name { get; set; }
        internal List<WeldDescriptor> WeldDescriptors { get; set; }
        internal Dictionary<string, int> PltIdMap { get; set; }
        internal Dictionary<string, int> BeamIdMap { get; set; }

        /// <summary>
        ///     Listbox BeamSelection ids of elements, which are not used in connection
        /// </summary>
        public HashSet<long> IgnoredBeamIDs { get; set; }

        public HashSet<long> UserSelectedBeamIDs { get; set; }
        /// <summary>
        /// Builds the WPF Media3D point by copying X, Y and Z from MainConnectionPoint, so
        /// MainConnectionPoint must be assigned before this call.
        /// </summary>
        internal System.Windows.Media.Media3D.Point3D GetConnectionPoint()
        {
            return new System.Windows.Media.Media3D.Point3D(MainConnectionPoint.X, MainConnectionPoint.Y, MainConnectionPoint.Z);
        }

        internal BoundingBox3D ConnectionBoundingBox { get; set; }
        internal List<FoldedPlateDescriptor> FoldedPlates { get; set; }
        internal HashSet<string> WeldPartsSet { get; set; }
        internal List<CutBeamByBeamData> CutBeamByBeam { get; set; }

        /// <summary>
        /// The constructor does not set this flag, so it stays false unless a caller sets it.
        /// </summary>
        public bool ImportRecommendedWelds { get; set; }
    }
}

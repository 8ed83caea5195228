/*
 * Holds the serializable input for a prestressing tendon on a 2D member part: counts, load case,
 * tendon type, line geometry, start and end values and anchors at both ends. The constructor fills
 * defaults so that a new instance already has non-null line, polyline and anchor objects. The path
 * strings name linked design items through DRDesignItem attributes, and the GeometryPoints and
 * Material properties just return those paths.
 */
using System.Collections.Generic;
using CI.Geometry2D;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign.Data
{
    using GALVENO.StructModel.Libraries.Material;
    using System.Runtime.Serialization;

    [DataContract]
    public class PrestressingTendonData : ReinforcementData
    {
        #region Constructors

        /// <summary>
        /// Defaults give one tendon with one strand per layer, load case 1, type
        /// PrestressingTendonType.Pre, both sigma values at zero and Calculated false.
        /// </summary>
        public PrestressingTendonData()
        {
            // The master path starts as the full type name of MemberPart2D rather than an empty
            // string.
            MasterComponentPath = typeof(MemberPart2D).FullName;
            Number = 1;
            NumberOfStrandsInLayer = 1;
            TypeShapeInput = TypeShapeInput.InWallPlane;
            LineReinfTypeInput = LineReinfTypeInput.TwoPoints;
            LineVertexesInputData = new Line2DInputData();
            GeneralLine = new Polyline();
            LoadCaseId = 1;
            Calculated = false;
            PrestressingTendonType = PrestressingTendonType.Pre;
            LineVertexesInputData = new Line2DInputData();
            BegPointSigma = 0.0;
            EndPointSigma = 0.0;
            GeneralLine = new Polyline();
            BegAnchor = new AnchorInputData();
            EndAnchor = new AnchorInputData();
        }

        #endregion
        
        #region Properties

        [DataMember]
        [DRDesignItem(typeof(MemberPart2D))]
        public string MasterComponentPath { get; set; }

        [DataMember]
        public TypeShapeInput TypeShapeInput { get; set; }

        /// <summary>
        /// GeometryPointsPath and MaterialPath have no DataMember, so DataContract serialization
        /// leaves them out, and they stay null until they are set.
        /// </summary>
        [DRDesignItem(typeof(IPolygon2D))]
        public string GeometryPointsPath { get; set; }

        [DRDesignItem(typeof(IEnumerable<IMaterial>))]
        public string MaterialPath { get; set; }

        /// <summary>The script of the tendon's geometry points: <see cref="GeometryPointsPath"/>.</summary>
        public string GeometryPoints => GeometryPointsPath;

        /// <summary>The script of the tendon's materials: <see cref="MaterialPath"/>.</summary>
        public string Material => MaterialPath;

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public int NumberOfStrandsInLayer { get; set; }

        [DataMember]
        public int LoadCaseId { get; set; }

        [DataMember]
        public bool Calculated { get; set; }

        [DataMember]
        public PrestressingTendonType PrestressingTendonType { get; set; }

        [DataMember]
        public LineReinfTypeInput LineReinfTypeInput { get; set; }

        [AggregatedPropWrp("ILine2DInputParam, Line2DInputWrp, Line2DInputParam")]
        [DataMember]
        public Line2DInputData LineVertexesInputData { get; set; }

        [DataMember]
        public double BegPointSigma { get; set; }

        [DataMember]
        public double EndPointSigma { get; set; }

        [DataMember]
        public Polyline GeneralLine { get; set; }

        [DataMember]
        public AnchorInputData BegAnchor { get; set; }

        [DataMember]
        public AnchorInputData EndAnchor { get; set; }

        #endregion
    }
}

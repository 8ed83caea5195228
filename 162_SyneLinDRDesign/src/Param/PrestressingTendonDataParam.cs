/*
 * Holds the input data for one prestressing tendon as settable properties: its material, its shape
 * and line geometry, strand counts, load case, anchors and the stress values at both ends of the
 * cable. The class has no logic apart from the constructor, which creates a default line-input
 * object so that a new instance is never missing one. Every property reads and writes its own
 * private field directly, with no checks and no dependence on any other property.
 */
using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// Every setter stores the given reference or value unchanged, so assigning a polygon, polyline
    /// or list shares that object with the caller instead of taking a copy.
    /// </summary>
    public class PrestressingTendonDataParam : DRDesignParamBase, IPrestressingTendonDataParam
    {
        #region PrestressingTendonDataParameters
            private string materialName;
        public string MaterialName
        {
            get { return materialName; }
            set { materialName = value; }
        }

            private double reinfRatio;
        public double ReinfRatio
        {
            get { return reinfRatio; }
            set { reinfRatio = value; }
        }

            private bool isOptimized;
        public bool IsOptimized
        {
            get { return isOptimized; }
            set { isOptimized = value; }
        }

            private bool pom;
        public bool POM
        {
            get { return pom; }
            set { pom = value; }
        }

            private int operationId;
        public int OperationId
        {
            get { return operationId; }
            set { operationId = value; }
        }

            private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

            private SyneLin.DRDesign.Data.TypeShapeInput typeShapeInput;
        public SyneLin.DRDesign.Data.TypeShapeInput TypeShapeInput
        {
            get { return typeShapeInput; }
            set { typeShapeInput = value; }
        }

            private CI.Geometry2D.IPolygon2D geometryPoints;
        /// <summary>
        /// Zavirujuce tacke element, nastavnjak opsti oblik
        /// </summary>
        public CI.Geometry2D.IPolygon2D GeometryPoints
        {
            get { return geometryPoints; }
            set { geometryPoints = value; }
        }
        
        /// <summary>
        /// The enumerable is kept exactly as assigned and is never turned into a list, so a lazy
        /// query is run again each time a consumer enumerates it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> material;
        /// <summary>
        /// Materjal elementa
        /// </summary>
        public System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> Material
        {
            get { return material; }
            set { material = value; }
        }

            private int number;
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

            /// <summary>
            /// Like Number, this count is stored without any range check, so zero or negative
            /// values pass through unchanged to whatever reads them.
            /// </summary>
            private int numberOfStrandsInLayer;
        public int NumberOfStrandsInLayer
        {
            get { return numberOfStrandsInLayer; }
            set { numberOfStrandsInLayer = value; }
        }

            private int loadCaseId;
        /// <summary>
        /// tip i namena opterecenja
        /// </summary>
        public int LoadCaseId
        {
            get { return loadCaseId; }
            set { loadCaseId = value; }
        }

            private bool calculated;
        /// <summary>
        /// Uloga tendona u opstoj operaciji: true-tendon optimizacija, false-samo proracun za date podatke
        /// </summary>
        public bool Calculated
        {
            get { return calculated; }
            set { calculated = value; }
        }

            private PrestressingTendonType prestressingTendonType;

        public PrestressingTendonType PrestressingTendonType
        {
            get { return prestressingTendonType; }
            set { prestressingTendonType = value; }
        }

            private SyneLin.DRDesign.Data.LineReinfTypeInput lineReinfTypeInput;
        /// <summary>
        /// Grupe linija armature (vrsta armature i grupa linija)
        /// </summary>
        public SyneLin.DRDesign.Data.LineReinfTypeInput LineReinfTypeInput
        {
            get { return lineReinfTypeInput; }
            set { lineReinfTypeInput = value; }
        }

            /// <summary>
            /// A null value is accepted here and replaces the default object created by the
            /// constructor, so readers that rely on that default must not assume it is still
            /// present.
            /// </summary>
            private ILine2DInputParam lineVertexesInputData;
        /// <summary>
        ///  Unete tacke za offset
        /// </summary>
        public ILine2DInputParam LineVertexesInputData
        {
            get { return lineVertexesInputData; }
            set { lineVertexesInputData = value; }
        }

            /// <summary>
            /// BegPointSigma and EndPointSigma are plain values; nothing in this class ties them to
            /// BegAnchor, EndAnchor or GeneralLine, so callers must keep these consistent
            /// themselves.
            /// </summary>
            private double begPointSigma;
        public double BegPointSigma
        {
            get { return begPointSigma; }
            set { begPointSigma = value; }
        }

            private double endPointSigma;
        public double EndPointSigma
        {
            get { return endPointSigma; }
            set { endPointSigma = value; }
        }

            private SyneLin.GeometricItems.Polyline generalLine;
        /// <summary>
        /// Polylinija ose kabla
        /// </summary>
        public SyneLin.GeometricItems.Polyline GeneralLine
        {
            get { return generalLine; }
            set { generalLine = value; }
        }

            /// <summary>
            /// The constructor does not set either anchor, so both keep their type's default value
            /// until they are assigned.
            /// </summary>
            private SyneLin.DRDesign.Data.AnchorInputData begAnchor;
        public SyneLin.DRDesign.Data.AnchorInputData BegAnchor
        {
            get { return begAnchor; }
            set { begAnchor = value; }
        }

            private SyneLin.DRDesign.Data.AnchorInputData endAnchor;
        public SyneLin.DRDesign.Data.AnchorInputData EndAnchor
        {
            get { return endAnchor; }
            set { endAnchor = value; }
        }
        #endregion
        
        /// <summary>
        /// Only LineVertexesInputData gets an instance here, so code can read its members on a
        /// fresh object without a null check. GeometryPoints, GeneralLine, Material and the other
        /// reference-typed properties stay null until assigned. The property is typed as an
        /// interface, so this concrete default can be swapped for any implementation.
        /// </summary>
        public PrestressingTendonDataParam()
        {
            LineVertexesInputData = new Line2DInputParam();
        }
    }
}

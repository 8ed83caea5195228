namespace SyneLin.ConnectionCalculator
{
    using CI.BasicTypes;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using Connections.Model;
    using PrideZa.ConnectionBasicTypes.Data;
    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;
    using Matrix44 = CI.Geometry3D.IMatrix44;


    /// <summary>
    /// Structure to keep weld balance
    /// </summary>
    public struct WeldBalance
    {
        /// <summary>
        /// Component of sigma perpendicular to weld direction
        /// </summary>
        public double SigmaPerpendicular { get; set; }

        /// <summary>
        /// Component of tau parallel to weld direction
        /// </summary>
        public double Taux { get; set; }

        /// <summary>
        /// Component of tau perpendicular to weld direction
        /// </summary>
        public double Tauy { get; set; }

        /// <summary>
        /// Area of the weld
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// LCS for weld to calculate balance 
        /// </summary>
        public Matrix44 WeldLCS { get; set; }
    }

    /// <summary>
    /// Data class for Weld implementing each welding standard 
    /// </summary>
    public class WeldData : IWeldData
    {
        /// <summary>
        /// Weld
        /// </summary>
        private IOpenWeld weld;

        /// <summary>
        /// Size
        /// </summary>
        private double size;

		/// <summary>
		/// Length
		/// </summary>
		private double length;

		/// <summary>
		/// Fuw
		/// </summary>
		private double fuw;

        /// <summary>
        /// Material name
        /// </summary>
        private string materialName;

        /// <summary>
        /// Connected mat fu
        /// </summary>
        private double connectedMatFu;

        /// <summary>
        /// Material coeff
        /// </summary>
        private double materialCoeff;

        /// <summary>
        /// Weld type SNIP
        /// </summary>
        private WeldingTypeSNIP weldingTypeSNIP;

        /// <summary>
        /// Connected parts
        /// </summary>
        private IWeldable[] connectedParts;

        /// <summary>
        /// load type
        /// </summary>
        private WeldLoadTypeCHN weldLoadTypeCHN;

		/// <summary>
		/// Initializes a new instance of the <see cref="WeldData"/> class.
		/// </summary>
		public WeldData()
		{
        }

        /// <summary>
        /// Gets or sets the weld
        /// </summary>
        public IOpenWeld Weld
        {
            get
            {
                return this.weld;
            }

            set
            {
                // The setter stores the given weld as is and accepts null; nothing here checks
                // that it matches the other values held by this instance.
                this.weld = value;
            }
        }

        /// <summary>
        /// Gets or sets the size
        /// </summary>
        public double Size
        {
            get
            {
                return this.size;
            }

            set
            {
                // Size is stored without any range check, so zero or negative values pass through
                // to whatever check later uses them.
                this.size = value;
            }
        }

        /// <summary>
        /// Gets or sets lenght
        /// </summary>
        public double Length
        {
            get
            {
                return this.length;
            }

            set
            {
                // Length is stored without any check; a zero length reaches any later division by
                // it unchanged.
                this.length = value;
            }
        }

        /// <summary>
        /// Gets lenght (<see cref="Length"/>)
        /// </summary>
        public double L => this.Length;

		/// <summary>
		/// Gets or sets the fu
		/// </summary>
		public double Fuw
		{
			get
			{
				return this.fuw;
			}

			set
			{
				// Fuw, ConnectedMatFu and MaterialCoeff are plain stored numbers; this class sets
				// no units and no defaults other than zero.
				this.fuw = value;
			}
		}

		/// <summary>
		/// Gets the weld's ultimate strength (<see cref="Fuw"/>)
		/// </summary>
		public double SigmaUt => this.Fuw;

		/// <summary>
		/// Gets or sets the material name
		/// </summary>
		public string MaterialName
        {
            get
            {
                return this.materialName;
            }

            set
            {
                // A null material name is accepted and returned unchanged.
                this.materialName = value;
            }
        }

		/// <summary>
		/// Gets or sets the connected material fu
		/// </summary>
		public double ConnectedMatFu
        {
            get
            {
                return this.connectedMatFu;
            }

            set
            {
                this.connectedMatFu = value;
            }
        }

        /// <summary>
        /// Gets or sets the material coeff
        /// </summary>
        public double MaterialCoeff
        {
            get
            {
                return this.materialCoeff;
            }

            set
            {
                this.materialCoeff = value;
            }
        }

        /// <summary>
        /// Gets or sets the weld type
        /// </summary>
        public WeldingTypeSNIP WeldingTypeSNIP
        {
            get
            {
                return this.weldingTypeSNIP;
            }

            set
            {
                // Before any assignment this holds the enum's default value, the member equal to
                // zero.
                this.weldingTypeSNIP = value;
            }
        }

        /// <summary>
        /// Gets or sets the connected parts
        /// </summary>
        public IWeldable[] ConnectedParts
        {
            get
            {
                return this.connectedParts;
            }

            set
            {
                // Only the array reference is stored, so later changes the caller makes to the
                // array's elements show through this property.
                this.connectedParts = value;
            }
        }

        /// <summary>
        /// Gets or sets load type
        /// </summary>
        public WeldLoadTypeCHN WeldLoadTypeCHN
        {
            get
            {
                return this.weldLoadTypeCHN;
            }

            set
            {
                // Before any assignment this holds the enum's default value, the member equal to
                // zero.
                this.weldLoadTypeCHN = value;
            }
        }
    }
}

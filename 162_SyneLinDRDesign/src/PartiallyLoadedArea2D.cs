namespace SyneLin.DRDesign {    
    using System.Windows;
    using CI.Geometry2D;
    using SyneLin.DRDesign.Nonconformity.Issues;

    /// <summary>
    /// Returns partially loaded area holding various attributes
    /// </summary>
    public class PartiallyLoadedArea2D : MemberPart {        
        /// <summary>
        /// Point of partially loaded area point on object bearing point (2D)
        /// </summary>
        private Point2D point;

        /// <summary>
        /// Width of partially loaded area length of side between corners A and B [m]
        /// </summary>
        private double width;

        /// <summary>
        /// Oriented edge vector for partially loaded area [m]
        /// </summary>
        private Vector edgeVector;

        /// <summary>
        /// Angle of partially loaded area with x-axis [rads]
        /// </summary>
        private double partiallyLoadedAreaAngle;

        /// <summary>
        /// Polygon of partially loaded area [m]
        /// </summary>
        private IPolygon2D partiallyLoadedArea;
                
        /// <summary>
        /// Thickness has no stated unit or validation here; zero is the default until set.
        /// </summary>
        private double thickness;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PartiallyLoadedArea2D" /> class without parameters
        /// </summary>
        public PartiallyLoadedArea2D() {
            // Width, edge vector, angle and polygon keep their default values (zero, zero vector,
            // null) until assigned.
            this.point = null;
        }
        
        /// <summary>
        /// Gets or sets point of partially loaded area point on object bearing point (2D)
        /// </summary>
        public Point2D Point {
            get {
                return this.point;
            }
            set {
                this.point = value;
            }
        }
        
        /// <summary>
        /// Gets or sets width of partially loaded area length of side between corners A and B [m]
        /// </summary>
        public double Width {
            get {
                return this.width;
            }
            set {
                this.width = value;
            }
        }
        
        /// <summary>
        /// Gets or sets oriented edge vector for partially loaded area [m]
        /// </summary>
        public Vector EdgeVector {
            get {
                return this.edgeVector;
            }
            set {
                this.edgeVector = value;
            }
        }
        
        /// <summary>
        /// Gets or sets angle of partially loaded area with x-axis [rads]
        /// </summary>
        public double PartiallyLoadedAreaAngle {
            get {
                return this.partiallyLoadedAreaAngle;
            }
            set {
                this.partiallyLoadedAreaAngle = value;
            }
        }

        /// <summary>
        /// Gets or sets polygon of partially loaded area [m]
        /// </summary>
        public IPolygon2D PartiallyLoadedArea {
            get {
                return this.partiallyLoadedArea;
            }
            set {
                this.partiallyLoadedArea = value;
            }
        }

        public double Thickness {
            get {
                return this.thickness;
            }
            set {
                this.thickness = value;
            }
        }

        /// <summary>
        /// Checks data integrity
        /// </summary>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities) {
            // Base validation runs first, so the part's own material issues are recorded before
            // the point check.
            bool isValid = Singletons.InstanceHolder1095.ValidateBase(this, nonconformities);
            if (this.point == null) {
                isValid = false;
                // A missing point is recorded as IssueNoPoint; no check is made here on width,
                // angle or polygon.
                Singletons.InstanceHolder1025.AddNonconformity(this, nonconformities, Singletons.SingletonHolder049.GetIssueType(typeof(IssueNoPoint).TypeHandle));
            }
            else if (!Singletons.InstanceHolder0278.ValidateMaterial(this.point, nonconformities)) {
                isValid = false;
            }
            return isValid;
        }
    }
}

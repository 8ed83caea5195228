namespace SyneLin.DRDesign {    
    using System.Collections.Generic;
    using CI.Geometry3D;
    using System.Linq;


    /// <summary>
    /// Returns the definition of partially loaded area in 3D
    /// </summary>
    public class PartiallyLoadedArea3D {

        /// <summary>
        /// Main partially loaded area size
        /// </summary>
        private double areaSize0;

        /// <summary>
        /// First opening partially loaded area size
        /// </summary>
        private double areaSize0th;

        /// <summary>
        /// Second opening partially loaded area size
        /// </summary>
        private double areaSize1;
        
        /// <summary>
        /// Geometry of main partially loaded area
        /// </summary>
        private IList<IPoint3D> area0;

        /// <summary>
        /// Geometry of first opening in partially loaded area
        /// </summary>
        private IList<IPoint3D> area1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PartiallyLoadedArea3D" /> class
        /// </summary>
        /// <param name="areaSize0">Main partially loaded area size</param>
        /// <param name="areaSize0th">First opening partially loaded area size</param>
        /// <param name="areaSize1">Second opening partially loaded area size</param>
        /// <param name="area0">Geometry of main partially loaded area</param>
        /// <param name="area1">Geometry of first opening in partially loaded area</param>
        public PartiallyLoadedArea3D(double areaSize0, double areaSize0th, double areaSize1, IList<IPoint3D> area0, IList<IPoint3D> area1) {
            // Sizes and geometries are stored as given; null point lists are accepted here but
            // break IsSimilarAreas later.
            Singletons.SelfHolder125.SetAreaSize0(this, areaSize0);
            Singletons.SingletonHolder0286.SetAreaSize0th(this, areaSize0th);
            Singletons.AreaSize1Holder.SetAreaSize1(this, areaSize1);
            Singletons.Area0Holder.SetArea0(this, area0);
            Singletons.Sentinel77.SetArea1(this, area1);
        }

        /// <summary>
        /// Gets or sets main partially loaded area size
        /// </summary>
        public double AreaSize0 {
            get {
                return this.areaSize0;
            }
            set {
                this.areaSize0 = value;
            }
        }
        
        /// <summary>
        /// Gets or sets first opening partially loaded area size
        /// </summary>
        public double AreaSize0th {
            get {
                return this.areaSize0th;
            }
            set {
                this.areaSize0th = value;
            }
        }
        
        /// <summary>
        /// Gets or sets second opening partially loaded area size
        /// </summary>
        public double AreaSize1 {
            get {
                return this.areaSize1;
            }
            set {
                this.areaSize1 = value;
            }
        }
        
        /// <summary>
        /// Gets or sets main geometry of partially loaded area
        /// </summary>
        public IList<IPoint3D> Area0 {
            get {
                return this.area0;
            }
            set {
                this.area0 = value;
            }
        }
        
        /// <summary>
        /// Gets or sets geometry of first opening of partially loaded area
        /// </summary>
        public IList<IPoint3D> Area1 {
            get {
                return this.area1;
            }
            set {
                this.area1 = value;
            }
        }
        
        /// <summary>
        /// Returns area size for partially loaded area
        /// </summary>
        /// <returns>Calculated loaded area size according to the formula</returns>
        public double GetAdvancedArea() {
            // The ratio factor is sqrt(AreaSize0th / AreaSize0), capped at 3, and multiplies
            // AreaSize0; AreaSize1 is then subtracted. When AreaSize0 is within 1E-09 of zero the
            // factor is taken as 3 to avoid dividing by zero. Example: AreaSize0 = 0.04,
            // AreaSize0th = 0.16, AreaSize1 = 0.01 gives factor 2 and result 2 * 0.04 - 0.01 =
            // 0.07; with AreaSize0th = 1.0 the factor sqrt(25) = 5 is capped at 3, giving 0.11.
            return Singletons.SingletonHolder135.Min(Singletons.Sentinel110.IsZero(Singletons.Holder025.GetAreaSize0(this), 1E-09)?3:Singletons.Glacier.Sqrt(Singletons.InstanceHolder074.GetAreaSize0th(this) / Singletons.Holder025.GetAreaSize0(this)), 3) * Singletons.Holder025.GetAreaSize0(this) - Singletons.InstanceHolder1005.GetAreaSize1(this);
        }
    
        /// <summary>
        /// Checks if the load distribution is symetric in partially loaded area
        /// </summary>
        /// <returns>True if is symetric</returns>
        public bool IsSimilarAreas() {
            // Area0 and Area1 need at least three points each; sides 0-1 and 1-2 of each are
            // compared.
            double h1 = Singletons.PointDistance.Distance(Singletons.ObjectHolder039.GetItem(Singletons.Holder003.GetArea0(this), 0), Singletons.ObjectHolder039.GetItem(Singletons.Holder003.GetArea0(this), 1));
            // Ratio of the first side of Area1 to the first side of Area0; a zero-length first
            // side of Area0 gives infinity or NaN.
            double ar = Singletons.PointDistance.Distance(Singletons.ObjectHolder039.GetItem(Singletons.SingletonHolder28.GetArea1(this), 0), Singletons.ObjectHolder039.GetItem(Singletons.SingletonHolder28.GetArea1(this), 1)) / h1;
            double h2 = Singletons.PointDistance.Distance(Singletons.ObjectHolder039.GetItem(Singletons.Holder003.GetArea0(this), 1), Singletons.ObjectHolder039.GetItem(Singletons.Holder003.GetArea0(this), 2));
            // The areas count as similar when both side ratios agree within 0.001. Example: Area0
            // sides 2 and 1, Area1 sides 1 and 0.5 give ratios 0.5 and 0.5, so true.
            return Singletons.SingletonHolder1352.IsEqual(Singletons.PointDistance.Distance(Singletons.ObjectHolder039.GetItem(Singletons.SingletonHolder28.GetArea1(this), 1), Singletons.ObjectHolder039.GetItem(Singletons.SingletonHolder28.GetArea1(this), 2)) / h2, ar, 0.001);
        }
    }
}

/*
 * Links one master point to a list of slave points as solver data. The slave list is created in
 * the constructor and has no setter, so callers add to it rather than replace it.
 */
namespace SyneLin.DRDesign {
    using System.Collections.Generic;
    
    
    public class Point2DLink : SolverData {
        
        private Point2D masterPoint;
        
        private IList<Point2D> slavePoints;
        
        public Point2DLink() {
            this.masterPoint = null;
            this.slavePoints = new List<Point2D>();
        }
        
        public Point2D MasterPoint {
            get {
                return this.masterPoint;
            }
            set {
                this.masterPoint = value;
            }
        }

        public IList<Point2D> SlavePoints {
            get {
                return this.slavePoints;
            }
        }
        
        /// <summary>
        /// Fails when the base check fails, the master point is null or the slave list is empty,
        /// but adds no nonconformity for the last two failures.
        /// </summary>
        protected override bool ValidDataObject(SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities nonconformities) {
            bool isValid = Singletons.SingletonHolder015.ValidateBase(this, nonconformities);
            if (this.masterPoint == null) {
                isValid = false;
            }
            if (Singletons.SingletonHolder0263.GetCount(this.slavePoints) == 0) {
                isValid = false;
            }
            return isValid;
        }
    }
}

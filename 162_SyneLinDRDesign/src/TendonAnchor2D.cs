/*
 * Plain holder of an anchor's height, width, direction vector and optional partially loaded area,
 * with no validation or derived values; each property reads and writes its field directly.
 */
namespace SyneLin.DRDesign {
    using System.Windows;
    using CI.Geometry2D;
    
    
    public class TendonAnchor2D {
        
        private double height;
        
        private double width;
        
        /// <summary>
        /// Vector is the System.Windows value type, so until set it is a zero vector rather than
        /// null.
        /// </summary>
        private Vector anchorVector;
        
        /// <summary>
        /// Only a flag: nothing here ties it to the angle or polygon fields, which keep their
        /// values whether it is true or false.
        /// </summary>
        private bool isPartiallyLoadedArea;
        
        private double partiallyLoadedAreaAngle;
        
        private IPolygon2D partiallyLoadedArea;
        
        /// <summary>
        /// Leaves every field at its default: zero sizes and angle, false flag, zero vector and
        /// null polygon.
        /// </summary>
        public TendonAnchor2D() {
        }
        
        public double Height {
            get {
                return this.height;
            }
            set {
                this.height = value;
            }
        }
        
        public double Width {
            get {
                return this.width;
            }
            set {
                this.width = value;
            }
        }
        
        public Vector AnchorVector {
            get {
                return this.anchorVector;
            }
            set {
                this.anchorVector = value;
            }
        }
        
        public bool IsPartiallyLoadedArea {
            get {
                return this.isPartiallyLoadedArea;
            }
            set {
                this.isPartiallyLoadedArea = value;
            }
        }
        
        public double PartiallyLoadedAreaAngle {
            get {
                return this.partiallyLoadedAreaAngle;
            }
            set {
                this.partiallyLoadedAreaAngle = value;
            }
        }

        public IPolygon2D PartiallyLoadedArea {
            get {
                return this.partiallyLoadedArea;
            }
            set {
                this.partiallyLoadedArea = value;
            }
        }
    }
}

namespace SyneLin.DRDesign {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Represents the UI class for pre-tensioned tendons
    /// </summary>
    public class PreTendon2D : Tendon2D {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PreTendon2D" /> class
        /// </summary>
        public PreTendon2D() {
        }

        /// <summary>
        /// Gets anchorage length
        /// </summary>
        public double AnchorageLength {
            // Always NaN, so any arithmetic using this length yields NaN.
            get {
                return double.NaN;
            }
        }

        /// <summary>
        /// A pre-tensioned tendon always counts as one, with no setter override.
        /// </summary>
        public override int Number {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// Gets diameter of bond area for tendon
        /// </summary>
        public override double BondDiameter {
            get {
                // Unlike post-tensioned tendons, the bond diameter is the material's own diameter,
                // with no scaling by number or area.
                return Singletons.DiameterProvider.GetDiameter(Singletons.Holder1092.GetTendonMaterial(this));
            }
        }

        /// <summary>
        /// Checks data integrity
        /// </summary>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities) {
            return Singletons.TendonValidation.ValidateBase(this, nonconformities);
        }
    }
}

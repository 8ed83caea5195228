namespace SyneLin.DRDesign {
    using System.Xml.Serialization;


    /// <summary>
    /// Implements the post tension tendon in term UI
    /// </summary>
    public class PostTendon2D : Tendon2D {
        
        /// <summary>
        /// Anchor for first end of tendon
        /// </summary>
        private TendonAnchor2D anchorBegin;

        /// <summary>
        /// Anchor for second end of tendon
        /// </summary>
        private TendonAnchor2D anchorEnd;
        
        /// <summary>
        /// Both anchors start null and are not checked by ValidDataObject.
        /// </summary>
        public PostTendon2D() {
            this.anchorBegin = null;
            this.anchorEnd = null;
        }

        /// <summary>
        /// Gets or sets anchor for first end of tendon
        /// </summary>
        public TendonAnchor2D AnchorBegin {
            get {
                return this.anchorBegin;
            }
            set {
                this.anchorBegin = value;
            }
        }
        
        /// <summary>
        /// Gets or sets anchor for second end of tendon
        /// </summary>
        public TendonAnchor2D AnchorEnd {
            get {
                return this.anchorEnd;
            }
            set {
                this.anchorEnd = value;
            }
        }
        
        /// <summary>
        /// Gets or sets number of tendons in one layer
        /// </summary>
        public override int NumberInLayer {
            // A post-tensioned tendon always counts as one per layer; assigned values are ignored.
            get {
                return 1;
            }
            set {}
        }

        /// <summary>
        /// Gets diameter of bond area for tendon
        /// </summary>
        public override double BondDiameter {
            get {
                // Bond diameter is 1.6 times the square root of total tendon area, the material
                // area times Number. Example: area 0.0001 and Number 4 give 1.6 * sqrt(0.0004) =
                // 0.032.
                return 1.6 * Singletons.Glacier.Sqrt(Singletons.SharedHolder062.GetArea(Singletons.Holder1092.GetTendonMaterial(this))*Singletons.SingletonHolder0742.GetNumber(this));
            }
        }

        /// <summary>
        /// Checks data integrity
        /// </summary>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities) {
            // Only the shared tendon validation applies; anchors are not validated here.
            return Singletons.TendonValidation.ValidateBase(this, nonconformities);
        }
    }
}

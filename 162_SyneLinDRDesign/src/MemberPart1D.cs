/*
 * Adds a polyline geometry, starting null, to material-carrying parts. Validation begins with a
 * helper's base check, then marks the part invalid and adds one no-geometry issue when the
 * geometry is null or fails the geometry check.
 */
namespace SyneLin.DRDesign {
    public abstract class MemberPart1D : MemberPart {
        
        private CI.Geometry2D.IPolyLine2D geometry;
        
        protected MemberPart1D() {
            this.geometry = null;
        }
        
        public CI.Geometry2D.IPolyLine2D Geometry {
            get {
                return this.geometry;
            }
            set {
                this.geometry = value;
            }
        }
        
        protected override bool ValidDataObject(SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities nonconformities) {
            // A false base result stays false even when the geometry passes.
            bool isValid = Singletons.InstanceHolder1095.ValidateBase(this, nonconformities);
            if (this.geometry == null || (this.geometry == null || !Singletons.GeometryValidator.IsValid(this.geometry))) {
                isValid = false;
                Singletons.InstanceHolder1025.AddNonconformity(this, nonconformities, Singletons.SingletonHolder049.GetIssueType(typeof(SyneLin.DRDesign.Nonconformity.Issues.IssueNoGeometry).TypeHandle));
            }
            return isValid;
        }
    }
}

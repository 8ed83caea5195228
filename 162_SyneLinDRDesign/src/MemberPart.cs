/*
 * Base for model parts that carry a material, which starts null. Validation adds a
 * missing-material issue while the material is still null; otherwise it passes the material to a
 * helper, and a false result from that helper makes the part invalid.
 */
namespace SyneLin.DRDesign {
    public abstract class MemberPart : Model2DBase {
        
        private DRMaterial material;
        
        protected MemberPart() {
            this.material = null;
        }
        
        public DRMaterial Material {
            get {
                return this.material;
            }
            set {
                this.material = value;
            }
        }
        
        protected override bool ValidDataObject(SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities nonconformities) {
            bool isValid = true;
            if (this.material == null) {
                isValid = false;
                // No issue is added here when the material check fails, only in the null case.
                Singletons.InstanceHolder1025.AddNonconformity(this, nonconformities, Singletons.SingletonHolder049.GetIssueType(typeof(SyneLin.DRDesign.Nonconformity.Issues.IssueNoMaterial).TypeHandle));
            }
            else if (!Singletons.InstanceHolder0278.ValidateMaterial(this.material, nonconformities)) {
                isValid = false;
            }
            return isValid;
        }
    }
}

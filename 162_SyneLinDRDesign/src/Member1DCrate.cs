/*
 * Holds the data gathered for one 1D member: its input parameters, a model group, a list of sorted
 * regions, an attribute and a list of types, each exposed through an internal read-write property
 * with no checks. The constructor assigns no field directly; it passes the given parameters and a
 * new empty list of types to helper calls, and group, regions and attribute are left for code in
 * the same assembly to set.
 */
namespace SyneLin.DRDesign {
    using System.Collections.Generic;
    
    
    public class Member1DCrate {
        
        private IMember1DParam memberData;
        
        private Model2DGroup group;
        
        private List<Member2DHelper.SortedRegions> regions;
        
        private Member1DAttribute attribute;
        
        /// <summary>
        /// The constructor passes a new empty list for this field to a helper call instead of
        /// assigning it.
        /// </summary>
        private List<System.Type> nonConformity;
        
        public Member1DCrate(IMember1DParam memberData) {
            Singletons.SingletonHolder0905.SetMemberData(this, memberData);
            Singletons.Sentinel123.SetNonConformity(this, new List<System.Type>());
        }
        
        internal IMember1DParam MemberData {
            get {
                return this.memberData;
            }
            set {
                this.memberData = value;
            }
        }
        
        internal Model2DGroup Group {
            get {
                return this.group;
            }
            set {
                this.group = value;
            }
        }

        internal List<Member2DHelper.SortedRegions> Regions {
            get {
                return this.regions;
            }
            set {
                this.regions = value;
            }
        }

        internal Member1DAttribute Attribute {
            get {
                return this.attribute;
            }
            set {
                this.attribute = value;
            }
        }

        internal List<System.Type> NonConformity {
            get {
                return this.nonConformity;
            }
            set {
                this.nonConformity = value;
            }
        }
    }
}

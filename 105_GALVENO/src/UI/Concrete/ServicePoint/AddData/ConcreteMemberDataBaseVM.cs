/*
 * Base view models for concrete member data editing, one subclass per design-code family, all
 * sharing the member data and modeler. The base forwards property-change notifications to the
 * member data itself, so listeners on that object see edits made through any of these view models.
 */
using GALVENO.UI.Common;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.EN1992_1_2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Services.Concrete.ReinforcedSection;


using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Fields and plementation of Concrete members collecting data.
    /// </summary>
    internal abstract class ConcreteMemberDataBaseVM : IPropertyDataChanged
    {
        internal ConcreteMemberDataBaseVM(IConcreteMemberData memberData, IRcsModeler rcsModeler)
        {
            this.MemberData = memberData;
            this.RcsModeler = rcsModeler;
        }
        public IConcreteMemberData MemberData { get; set; }

        internal IRcsModeler RcsModeler { get; set; }

        /// <summary>
        /// The "as" cast gives null for member data that does not implement IPropertyDataChanged,
        /// and the call then throws, so any member data passed in must implement that interface.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            (this.MemberData as IPropertyDataChanged).NotifyPropertyChanged(property);
        }
    }

    /// <summary>
    /// Each subclass only passes its arguments to the base, so all current behaviour lives in
    /// ConcreteMemberDataBaseVM.
    /// </summary>
    internal class ConcreteMemberDataBaseEc2VM : ConcreteMemberDataBaseVM
    {
        internal ConcreteMemberDataBaseEc2VM(IConcreteMemberData memberData, IRcsModeler rcsModeler) : base(memberData, rcsModeler)
        {
            
        }

      
    }

    /// <summary>
    /// Class extends UI layer for SIA.
    /// </summary>
    internal class ConcreteMemberDataBaseSIAVM : ConcreteMemberDataBaseVM
    {
        internal ConcreteMemberDataBaseSIAVM(IConcreteMemberData memberData, IRcsModeler rcsModeler) : base(memberData, rcsModeler)
        {
            
        }

        
    }

    internal class ConcreteMemberDataBaseGFRPVM : ConcreteMemberDataBaseVM
    {
        internal ConcreteMemberDataBaseGFRPVM(IConcreteMemberData memberData, IRcsModeler rcsModeler) : base(memberData, rcsModeler)
        {
            
        }

        
    }
}

/*
 * Edits one check member and its concrete member data through a view model, and writes the result
 * back to the model on commit. OnModelChanged takes the new model object, clones the check member
 * and its concrete member data attribute, gathers project flags from ContainerStorage, and binds a
 * ConcreteMemberDataVM as DataContext. Commit later reads the edited name from that view model,
 * swaps the cloned member data into the cloned check member and hands it to UpdateModel. Commit
 * therefore depends on OnModelChanged having run first with a non-null model.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    using Services = GALVENO.Services;
    using StructModel = GALVENO.StructModel;

    /// <summary>
    /// Interaction logic for CheckMemberControl.xaml.
    /// </summary>
    public partial class CheckMemberControl : ObjectViewModelControlBase
    {
        /// <summary>
        /// CTor.
        /// </summary>
        public CheckMemberControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// MemberData.
        /// </summary>
        public Services.MemberData.Concrete.IConcreteMemberData MemberData { get; private set; }
        /// <summary>
        /// ActCheckMember.
        /// </summary>
        private StructModel.Structure.ICheckMember ActCheckMember { get; set; } = null;

        /// <summary>
        /// Commit.
        /// </summary>
        /// <returns>True - success.</returns>
        public override bool Commit()
        {
            // Requires a prior OnModelChanged with a non-null model: otherwise ActCheckMember is
            // null and DataContext is not a ConcreteMemberDataVM, and this line fails.
            this.ActCheckMember.Name = (this.DataContext as ConcreteMemberDataVM).Name;
            var memberData = this.ActCheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>();
            // The attribute currently on the clone is removed before the separately cloned
            // MemberData, which the view model edited, is added in its place.
            this.ActCheckMember.RemoveAttribute(memberData);
            this.ActCheckMember.AddAttribute(this.MemberData);
            UpdateModel(this.ActCheckMember, this.Model);
            return base.Commit();
        }

        /// <summary>
        /// OnModelChanged.
        /// </summary>
        /// <param name="oldValue">oldValue.</param>
        /// <param name="newValue">newValue.</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // A null model leaves the previous clones and DataContext in place.
            if (newValue == null)
            {
                return;
            }
            // Both operands are typed object, so this is a reference comparison; re-setting the
            // same instance keeps any unsaved edits.
            if (oldValue == newValue)
            {
                return;
            }
            // Editing works on clones held in ActCheckMember and MemberData, and Commit is the
            // step that passes them to UpdateModel.
            var checkMemberClone = (newValue as StructModel.Structure.ICheckMember).Clone() as StructModel.Structure.ICheckMember;
            this.ActCheckMember = checkMemberClone;
            var memberData = checkMemberClone.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>().Clone() as Services.MemberData.Concrete.IConcreteMemberData;
            this.MemberData = memberData;
            // True when at least one staged single-check section refers to a check member whose Id
            // matches the new model's Id. For example, if no staged section refers to this
            // member's Id, FirstOrDefault yields null and isUsed is false.
            var isUsed = this.ContainerStorage.GetContainer<Services.Concrete.ServicePoint.ISingleCheckSection>().GetElements().Values.OfType<Services.Concrete.ServicePoint.IStagedSection>().Cast<Services.Concrete.ServicePoint.ISingleCheckSection>().ToList().Where(rs => rs.CheckMember.Id == (newValue as StructModel.Structure.ICheckMember).Id).ToList().FirstOrDefault() != null;
            var isFatigueCheck = false;
            // Only the first project data element is read; with none, or with code data that is
            // not IProjectDataEc, fatigue stays off.
            var projectData = this.ContainerStorage.GetContainer<CI.ProjectData.IProjectData>().GetElements().Values.FirstOrDefault();
            if (projectData != null)
            {
                var pDataEC = projectData.CodeDependentData as CI.ProjectData.IProjectDataEc;
                if (pDataEC != null && pDataEC.FatigueCheck)//fatigueCheck for EC
                {
                    isFatigueCheck = true;
                }
            }
            // Defaults to true, so EN 1992-2 data shows unless concrete project data of the Ec2
            // kind is found and its CodeEN1992_2 flag is false.
            var isEN1992_2 = true; //show national annex data
            var projectDataConcrete = this.ContainerStorage.GetContainer<Services.Concrete.IProjectDataConcrete>().GetElements().Values.FirstOrDefault();
            if (projectDataConcrete != null)
            {
                var ec2 = projectDataConcrete as Services.Concrete.Ec2.IProjectDataConcreteEc2;
                if (ec2 != null)
                {
                    isEN1992_2 = ec2.CodeEN1992_2;
                }
            }
            var checkMemberVM = new ConcreteMemberDataVM(memberData, checkMemberClone.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>(),
                checkMemberClone.Name, isUsed, isFatigueCheck, false, isEN1992_2, null);
            this.DataContext = checkMemberVM;
        }
    }
}

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.Services.MemberData.Concrete.Ec2;
    using GALVENO.Services.MemberData.Concrete.EN1992_1_2;

    /// <summary>
    /// <see cref="IConcreteMemberData"/> wrapper for presentation purpose.
    /// </summary>
    public class ConcreteMemberDataVM
    {
        /// <summary>
        /// The edited data and its original are kept apart so dialogs can still reach results
        /// stored for the original.
        /// </summary>
        public ConcreteMemberDataVM(IConcreteMemberData memberData, IConcreteMemberData origMemberData, string name, bool isStage, bool isFatigue, bool canFix2D, bool isEn1992_2, IRcsModeler rcsModeler)
        {
            this.MemberData = memberData;
            this.OriginalMemberData = origMemberData;
            this.Name = name;
            this.IsStage = isStage;
            this.IsFatigue = isFatigue;
            this.CanFix2D = canFix2D;
            this.IsEn1992_2 = isEn1992_2;
            this.RcsModeler = rcsModeler;
        }

        /// <summary>
        /// The new member data for editing.
        /// </summary>
        public IConcreteMemberData MemberData { get; private set; }

        /// <summary>
        /// The original (old) member data for storing the old results during results filtration in dialogs.
        /// </summary>
        public IConcreteMemberData OriginalMemberData { get; private set; }

        /// <summary>
        /// The name is the only property that can be set after construction.
        /// </summary>
        public string Name { get; set; }

        public bool IsStage { get; private set; }

        public bool IsFatigue { get; private set; }

        public bool CanFix2D { get; private set; }

        public bool IsEn1992_2 { get; private set; }

        public IRcsModeler RcsModeler { get; private set; }
    }
}

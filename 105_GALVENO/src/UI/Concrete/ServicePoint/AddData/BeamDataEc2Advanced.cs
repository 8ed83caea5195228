using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Wraper around beam data to notify changes and pass setup object
    /// </summary>
    public class BeamDataEc2Advanced
    {
        public BeamDataEc2Advanced(IReinforcedSection reinfSection, IConcreteMemberDataEc2 memberData, int designMemberSpanIndex, SetupPresenter setupPresenter, IRcsModeler rcsModeler)
        {
            this.MemberData = memberData;
            this.ReinfSection = reinfSection;
            this.SetupPresenter = setupPresenter;
            // Reads the beam data for one span by index; if it does not implement IBeamDataEc2,
            // BeamData is null.
            this.BeamData = memberData.GetBeamData(designMemberSpanIndex, false) as IBeamDataEc2;
            this.RcsModeler = rcsModeler;
        }

        /// <summary>
        /// Gets <see cref="IConcreteMemberDataEc2"/>.
        /// </summary>
        public IConcreteMemberDataEc2 MemberData { get; private set; }

        /// <summary>
        /// Gets and set <see cref="IBeamDataEc2"/>
        /// </summary>
        public IBeamDataEc2 BeamData { get; set; }

        /// <summary>
        /// Gets <see cref="IReinforcedSection"/>
        /// </summary>
        public IReinforcedSection ReinfSection { get; private set; }

        /// <summary>
        /// Gets <see cref="SetupPresenter"/>
        /// </summary>
        public SetupPresenter SetupPresenter { get; private set; }

        /// <summary>
        /// RcsModeler
        /// </summary>
        public IRcsModeler RcsModeler { get; private set; }
    }
}

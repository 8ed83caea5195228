/*
 * Calculation-setup view model for EC2 that adds a national annex choice, starting at
 * NationalAnnexCode.Default, to the base setup data.
 */
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    public class CalculationSetupDataEc2VM : CalculationSetupDataVM
    {
        public CalculationSetupDataEc2VM(MemberDataCalculationSetup memberDataCalculationSetup, IRcsModeler rcsModeler) : base(memberDataCalculationSetup, rcsModeler)
        {
            AnnexCode = NationalAnnexCode.Default;
        }

        /// <summary>
        /// This is a plain auto-property, so the shown code raises no change notification when it
        /// is set.
        /// </summary>
        public NationalAnnexCode AnnexCode { get; set; }
    }
}

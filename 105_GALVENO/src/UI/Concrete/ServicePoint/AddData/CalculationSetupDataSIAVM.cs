using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Logic for CalculationSetupDataSIA VM
    /// </summary>
    public class CalculationSetupDataSIAVM : CalculationSetupDataVM
    {
        #region Constructors
        /// <summary>
        /// Public constructor - used for XAML
        /// </summary>
        public CalculationSetupDataSIAVM(MemberDataCalculationSetup memberDataCalculationSetup, IRcsModeler rcsModeler) :
            base(memberDataCalculationSetup, rcsModeler)
        {
        }
        #endregion Constructors
    }
}

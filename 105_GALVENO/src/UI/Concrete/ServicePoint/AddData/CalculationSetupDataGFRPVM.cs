using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using CI.SSCheck.Concrete;
using CI.Math;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Provides a class that holds required data for the CalculationSetupGFRPControl
    /// </summary>
    public class CalculationSetupDataGFRPVM : CalculationSetupDataVM
    {
        /// <summary>
        /// Initializes a new instance of the CalculationSetupDataGFRPVM class
        /// </summary>
        /// <param name="memberDataCalculationSetup">memberDataCalculationSetup data for table</param>
        /// <param name="rcsModeler">rcsModeler</param>
        public CalculationSetupDataGFRPVM(MemberDataCalculationSetup memberDataCalculationSetup, GALVENO.Concrete.SingleCheckProject.IRcsModeler rcsModeler) : base(memberDataCalculationSetup, rcsModeler)
        {

        }
    }
}

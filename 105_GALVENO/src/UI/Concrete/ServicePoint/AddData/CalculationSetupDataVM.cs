using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// View model for CalculationSetup2DControl
    /// </summary>
    public class CalculationSetupDataVM : CI.DataModel.IPropertyDataChanged
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="memberDataCalculationSetup"></param>
        /// <param name="rcsModeler"></param>
        public CalculationSetupDataVM(MemberDataCalculationSetup memberDataCalculationSetup, IRcsModeler rcsModeler)
        {
            // The setup is held by reference, so edits through this view model change the caller's
            // object.
            MemberDataCalculationSetupVM = memberDataCalculationSetup;
            RcsModeler = rcsModeler;
        }

        /// <summary>
        /// MemberDataCalculationSetupVM
        /// </summary>
        public MemberDataCalculationSetup MemberDataCalculationSetupVM { get; private set; }
        /// <summary>
        /// RcsModeler
        /// </summary>
        public IRcsModeler RcsModeler { get; private set; }

        /// <summary>
        /// Property is changed and event is performing.
        /// </summary>
        /// <param name="property"></param>
        public void NotifyPropertyChanged(string property)
        {
            // Changes are forwarded to the wrapped setup, so a null setup passed to the
            // constructor fails here.
            MemberDataCalculationSetupVM.NotifyPropertyChanged(property);
        }
    }
}

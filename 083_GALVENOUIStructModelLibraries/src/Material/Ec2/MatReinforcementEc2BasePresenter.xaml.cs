using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
    /// <summary>
    /// The fields of an EN reinforcement (<see cref="GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN"/>),
    /// under its material's common fields, hosted by <see cref="MatReinforcementEc2Presenter"/>.
    /// </summary>
    public partial class MatReinforcementEc2BasePresenter : ObjectPresentationControl
    {
        public MatReinforcementEc2BasePresenter()
        {
            InitializeComponent();
        }
    }
}

using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
    /// <summary>
    /// The fields of a GFRP reinforcement (<see cref="GALVENO.StructModel.Libraries.Material.GFRP.IMatReinforcementGFRP"/>),
    /// read-only, under its material's common fields, hosted by <see cref="MatReinforcementGFRPPresenter"/>.
    /// </summary>
    public partial class MatReinforcementGFRPBasePresenter : ObjectPresentationControl
    {
        public MatReinforcementGFRPBasePresenter()
        {
            InitializeComponent();
        }
    }
}

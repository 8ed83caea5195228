using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.Material.EN1993
{
    /// <summary>
    /// The fields of an EN structural steel (<see cref="GALVENO.StructModel.Libraries.Material.ECEN.IMatSteelECEN"/>),
    /// under its material's common fields, hosted by <see cref="MatSteelENPresenter"/>.
    /// </summary>
    public partial class MatSteelENBasePresenter : ObjectPresentationControl
    {
        public MatSteelENBasePresenter()
        {
            InitializeComponent();
        }
    }
}

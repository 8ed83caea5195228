/*
 * Code-behind whose constructor only loads the XAML layout via InitializeComponent; any display or
 * binding behaviour must come from that markup and the ObjectPresentationControl base.
 */
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.EN;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
    /// <summary>
    /// Interaction logic for MatReinforcementGFRPPresenter.xaml
    /// </summary>
    public partial class MatReinforcementGFRPPresenter : ObjectPresentationControl
    {
        public MatReinforcementGFRPPresenter()
        {
            InitializeComponent();
        }
    }
}

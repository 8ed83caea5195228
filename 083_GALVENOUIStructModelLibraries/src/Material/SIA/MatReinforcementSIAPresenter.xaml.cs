/*
 * Code-behind for a WPF presenter of reinforcement material; its constructor only loads the
 * XAML-defined layout.
 */
using GALVENO.StructModel.Libraries.Material.EN1992_SIA;
using GALVENO.UI.Common;
using PrideZa.Translation;
using System.Windows;
using static GALVENO.StructModel.Libraries.Material.EN1992_SIA.MatReinforcementSIA;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;
/// <summary>
/// Interaction logic for MatReinforcementSIAPresenter.xaml
/// </summary>
public partial class MatReinforcementSIAPresenter : ObjectPresentationControl
{
    public MatReinforcementSIAPresenter()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind whose constructor only loads the XAML-defined layout through InitializeComponent,
 * adding no logic of its own beyond the ObjectPresentationControl base.
 */
using PrideZa.BasicTypes;
using GALVENO.StructModel.Libraries.Material.EN;
using GALVENO.UI.Common;
using System.Windows;
using Unity;

namespace GALVENO.UI.StructModel.Libraries.Material.EN1993
{
    /// <summary>
    /// Interaction logic for MatSteelENPresenter.xaml
    /// </summary>
    public partial class MatSteelENPresenter : ObjectPresentationControl
    {
        public MatSteelENPresenter()
            : base()
        {
            InitializeComponent();
        }
    }
}

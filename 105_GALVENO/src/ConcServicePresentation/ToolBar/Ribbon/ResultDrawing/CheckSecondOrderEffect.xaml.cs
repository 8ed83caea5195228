/*
 * Ribbon tab with only the generated XAML initialization and no visibility refresh of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckSecondOrderEffect.xaml
    /// </summary>
    public partial class CheckSecondOrderEffect : Fluent.RibbonTabItem
    {
        public CheckSecondOrderEffect()
        {
            InitializeComponent();
        }
    }
}

/*
 * Ribbon group whose spinner hands each value change to the bound SingleCheckViewModel, passing
 * the spinner itself rather than the new value; changes are ignored when the data context is null
 * or of another type.
 */
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ConstructionStages
{
    /// <summary>
    /// Логика взаимодействия для RibbonControlCssScale.xaml
    /// </summary>
    public partial class RibbonControlCssScale : Fluent.RibbonGroupBox
    {
        public RibbonControlCssScale()
        {
            InitializeComponent();
        }

        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var context = DataContext;
            if (context != null && context is SingleCheckViewModel)
            {
                (context as SingleCheckViewModel).SetTimeAxisPointType(sender);
            }
        }
    }
}

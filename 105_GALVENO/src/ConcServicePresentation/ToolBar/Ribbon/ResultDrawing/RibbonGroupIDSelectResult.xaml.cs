/*
 * Ribbon group that sends each spinner value change to the view model's diagram colour command. It
 * passes a fixed string key.
 */
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupIDSelectResult.xaml
    /// </summary>
    public partial class RibbonGroupIDSelectResult
    {
        public RibbonGroupIDSelectResult()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No loaded check is made here, so any value change runs the command whenever the
        /// DataContext is a SingleCheckViewModel; the new value in e is not passed.
        /// </summary>
        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.DataContext is SingleCheckViewModel vmodel)
            {
                vmodel.SetCheckDiagramColorCommand.Execute("NumberMoreDiagramPresent");
            }
        }
    }
}

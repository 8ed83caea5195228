/*
 * Ribbon group that forwards spinner value changes to the view model's grid-setting command. It
 * does so only after the grid diagram element has raised Loaded.
 */
using GALVENO.UI.Concrete.Presentation.Controls;
using GALVENO.UI.Concrete.Presentation.Libraries;
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;
using System.Windows.Controls;
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    public partial class RibbonGroupIDGrid
    {
        /// <summary>
        /// Stays false until Loaded fires, so value changes raised before then, such as an initial
        /// spinner value, do not run the command.
        /// </summary>
        private bool isLoaded = false;

        public RibbonGroupIDGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Executes the command with a null parameter only when the DataContext is a
        /// SingleCheckViewModel and loading is done; otherwise the change is ignored.
        /// </summary>
        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.DataContext is SingleCheckViewModel vmodel)
            {
                if (isLoaded)
                {
                    vmodel.ChangeUserSettingGridIDCommand.Execute(null);
                }
            }
        }

        private void GrigDiagram_Loaded(object sender, RoutedEventArgs e)
        {
            isLoaded = true;
        }

    }
}

/*
 * Ribbon group that calls GridMNKappaScaleChange on the view model whenever its spinner value
 * changes.
 */
using GALVENO.UI.Concrete.Presentation.Controls;
using GALVENO.UI.Concrete.Presentation.Libraries;
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    public partial class RibbonGroupMNKappaType
    {
        public RibbonGroupMNKappaType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The new value in e is not forwarded, so the view model only gets a signal. Nothing
        /// happens when the DataContext is null or of another type.
        /// </summary>
        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            object dataContext = this.DataContext;

            if (dataContext != null && dataContext is SingleCheckViewModel)
            {
                // The type check above guarantees this cast yields a non-null instance.
                SingleCheckViewModel vmodel = dataContext as SingleCheckViewModel;
                vmodel.GridMNKappaScaleChange();
            }
        }
    }
}

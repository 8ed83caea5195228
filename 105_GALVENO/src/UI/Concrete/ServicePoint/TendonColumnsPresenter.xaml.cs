/*
 * A data grid that keeps an optional parent presentation control and, when an editable text cell
 * loses focus, asks that parent to redraw its scene if the parent is a TendonOnEdgePresenter. The
 * parent is given at construction and stored in a field, which the focus handler reads later.
 */
using System.Windows;
using System.Windows.Controls;
using CI.CommonUI;
using CI.CommonUI.Controls;
using CI.CrossSectionService;
using CI.DataModel.Model;
using CI.GeomItemPresentation.Tendon;
using CI.Geometry2D.Crossings;
using CI.Geometry2D.General;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.UI.CommonUI.GeomItemPresentation.Templates;
using GALVENO.UI.CommonUI.PresentationInit;
using GALVENO.UI.Concrete.PresentationInit;
using GALVENO.UI.Concrete.Presenters.Common;
using PrideZa.TranslationManager;
using ObjectModel = CI.DataModel.Model.ObjectModel;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TendonColumnsPresenter.xaml
    /// </summary>
    public partial class TendonColumnsPresenter : DataGrid
    {
        /// <summary>
        /// Stays null when the grid is built without a parent, and the focus handler then redraws
        /// nothing.
        /// </summary>
        private ObjectPresentationControl parentControl;

        /// <summary>
        /// Default constructor
        /// </summary>
        public TendonColumnsPresenter(ObjectPresentationControl parentControl = null)
        {
            // Loads the grid's markup before the parent reference is stored.
            InitializeComponent();
            this.parentControl = parentControl;
        }

        private void BarDistanceTypeCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox dmc)
            {
                int index = dmc.SelectedIndex;
            }
        }

        private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only a TendonOnEdgePresenter parent gets RewriteScene after an edit finishes, so the
            // drawing picks up the new value; a null parent or any other parent type leaves the
            // scene untouched.
            if (parentControl != null && parentControl is TendonOnEdgePresenter)
            {
                (parentControl as TendonOnEdgePresenter).RewriteScene();
            }
        }
    }
}

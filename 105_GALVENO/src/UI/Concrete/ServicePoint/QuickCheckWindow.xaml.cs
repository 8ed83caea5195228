/*
 * Hosts the quick check in a WPF window and wires its parts to a QuickCheckVM: toolbar commands,
 * internal forces, geometry and reinforcement property presenters, the result summary and the
 * concrete material. Edits in those controls arrive as a bubbling model-item-changed event. The
 * window routes that event by the type of the edited object. The container storage is an inherited
 * dependency property, so nested controls can read it.
 */
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for QuickCheckWindow.xaml
    /// </summary>
    public partial class QuickCheckWindow : Window, IModelControl
    {
        #region Dependency properties

        public static readonly DependencyProperty ContainerStorageProperty;
        /// <summary>
        /// Adds this window as an owner of the shared container storage property with Inherits set,
        /// so elements inside the window see the value set on the window.
        /// </summary>
        static QuickCheckWindow()
        {
            ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(QuickCheckWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        }
        #endregion


        #region Private fields
        QuickCheckVM quickCheckViewModel;
        PropertyPresenter cssGeomPresenter;
        PropertyPresenter reinforcementPresenter;
        #endregion

        public QuickCheckWindow(QuickCheckVM quickCheckViewModel)
        {
            // Registered on the window so change events bubbling from any nested editor reach
            // OnModelItemChanged.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent,
                new ModelItemChangedEventHandler(OnModelItemChanged));

            this.quickCheckViewModel = quickCheckViewModel;
            // Set before InitializeComponent, so the value is already on the window when the XAML
            // children are created.
            ContainerStorage = quickCheckViewModel.ContainerStorage;
            InitializeComponent();

            //// buttons
            this.toolBar.DataContext = quickCheckViewModel;

            //internal forces
            this.InternalForcesGrid.DataContext = ((GALVENO.Concrete.SingleCheckProject.SingleCheckSection)quickCheckViewModel.Section.Section).LoadingInSection;


            // geometry
            cssGeomPresenter = new PropertyPresenter(quickCheckViewModel.Container);
            cssGeomPresenter.WorkWithClone = false;
            CssGeomHost.Content = cssGeomPresenter;
            // Shows the first component's geometry, the same object QuickCheckVM picks its
            // reinforcement creator from.
            cssGeomPresenter.PresentedModelItem = quickCheckViewModel.Section.Section.ReinfSection.CrossSection.Components.Items[0].Geometry;


            // reinforcement
            reinforcementPresenter = new PropertyPresenter(quickCheckViewModel.Container);
            reinforcementPresenter.WorkWithClone = false;
            reinforcementHostCtrl.Content = reinforcementPresenter;
            reinforcementPresenter.PresentedModelItem = quickCheckViewModel.ReinfSectCreator;

            // results
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = quickCheckViewModel.Section;
            resultInSectionSummary.SetBinding(System.Windows.FrameworkElement.DataContextProperty, binding);


            // css components
            System.Windows.Data.Binding materialConcreteBind = new System.Windows.Data.Binding();
            materialConcreteBind.Source = quickCheckViewModel.CssCompViewModel;
            this.MaterialConcreteControl.SetBinding(FrameworkElement.DataContextProperty, materialConcreteBind);
        }

        public IContainerStorage ContainerStorage
        {
            get { return (IContainerStorage)GetValue(ContainerStorageProperty); }
            set { SetValue(ContainerStorageProperty, value); }
        }

        /// <summary>
        /// Marks the event handled so it stops bubbling. The checks run in order and return on the
        /// first match, so an item that is both a region and IPropertyDataChanged is only
        /// committed. A creator edit regenerates reinforcement. Any other notifying item is told
        /// that the property named by the binding path changed; a path Width raises
        /// NotifyPropertyChanged with Width.
        /// </summary>
        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            e.Handled = true;
            if(e.BindingExpression.DataItem is IRegion2D)
            {
                cssGeomPresenter.Commit();
                return;
            }
            if(e.BindingExpression.DataItem is ReinfCreatorSectBase)
            {
                quickCheckViewModel.CreateReinforcement();
                return;
            }
            if (e.BindingExpression.DataItem is IPropertyDataChanged )
            {
                (e.BindingExpression.DataItem as IPropertyDataChanged)
                    .NotifyPropertyChanged(e.BindingExpression.ParentBinding.Path.Path);
            }
        }

        private void MaterialConcrete_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }
    }
}

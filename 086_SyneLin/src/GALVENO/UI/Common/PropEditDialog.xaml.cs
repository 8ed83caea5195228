using System.Windows;
using System.Windows.Controls;
using CI.DataModel;
using Unity;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// The dialog that edits one object: it shows the view registered in the container (as a
    /// <see cref="Control"/> named by the object's full type name), or the object itself where it is a
    /// view, and commits the edits on OK or drops them on Cancel.
    /// </summary>
    public partial class PropEditDialog : Window
    {
        private readonly object modelItem;

        private readonly object editedItem;

        private readonly object presenter;

        public PropEditDialog(IContainerStorage containerStorage, IUnityContainer container, object modelItem, ILimitValueProvider limitValueProvider = null, Window owner = null)
            : this(containerStorage, container, modelItem, false, limitValueProvider, owner)
        {
        }

        /// <summary>
        /// With <paramref name="workWithClone"/> the view edits a shallow copy of an <see cref="ICopyable"/>
        /// object, whose values are written back to the object on OK only.
        /// </summary>
        public PropEditDialog(IContainerStorage containerStorage, IUnityContainer container, object modelItem, bool workWithClone, ILimitValueProvider limitValueProvider = null, Window owner = null)
        {
            ContainerStorage = containerStorage;
            Container = container;
            LimitValueProvider = limitValueProvider;
            this.modelItem = modelItem;
            editedItem = workWithClone && modelItem is ICopyable copyable ? copyable.GetShallowCopy() : modelItem;
            InitializeComponent();
            SetValue(WpfModelItemHelper.ContainerStorageProperty, containerStorage);
            if (owner != null)
            {
                Owner = owner;
            }

            presenter = CreatePresenter(editedItem);
            content.Content = presenter;
        }

        public IContainerStorage ContainerStorage { get; }

        public IUnityContainer Container { get; }

        /// <summary>
        /// The limits of the values edited, for the view to check them.
        /// </summary>
        public ILimitValueProvider LimitValueProvider { get; }

        /// <summary>
        /// Shows or hides the Cancel button.
        /// </summary>
        public bool CancelBtnVisibility
        {
            get => CancelBtn.Visibility == Visibility.Visible;
            set => CancelBtn.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The view of the item: the item itself where it is one, else the control registered under
        /// its type's full name, bound to the item; without one the item is shown by its data template.
        /// </summary>
        private object CreatePresenter(object item)
        {
            if (item == null || item is UIElement || Container == null || !Container.IsRegistered<Control>(item.GetType().ToString()))
            {
                return item;
            }

            Control view = Container.Resolve<Control>(item.GetType().ToString());
            if (view is ObjectPresentationControl presentationControl)
            {
                presentationControl.ContainerStorage = ContainerStorage;
            }

            if (view is IObjectPresenter objectPresenter)
            {
                objectPresenter.PresentedModelItem = item;
            }
            else if (view is ObjectViewModelControlBase modelControl)
            {
                modelControl.Model = item;
            }
            else
            {
                view.DataContext = item;
            }

            return view;
        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            bool committed = presenter is IObjectPresenter objectPresenter ? objectPresenter.Commit()
                : !(presenter is ObjectViewModelControlBase modelControl) || modelControl.Commit();
            if (!committed)
            {
                return;
            }

            ObjectViewModelControlBase.UpdateModel(editedItem, modelItem);
            DialogResult = true;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (presenter is IObjectPresenter objectPresenter)
            {
                objectPresenter.Cancel();
            }
            else if (presenter is ObjectViewModelControlBase modelControl)
            {
                modelControl.Cancel();
            }

            DialogResult = false;
        }
    }
}

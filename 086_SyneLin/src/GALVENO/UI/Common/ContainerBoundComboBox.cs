using System.Windows;
using System.Windows.Controls;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A choice list of the project's materials: it takes the container storage handed down the
    /// element tree (<see cref="WpfModelItemHelper.ContainerStorageProperty"/>) and lists the items of its
    /// material container, by name, following the container as items come and go. A view that gives
    /// its own <c>ItemsSource</c> keeps it.
    /// </summary>
    public class ContainerBoundComboBox : ComboBox
    {
        public static readonly DependencyProperty ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(
            typeof(ContainerBoundComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnContainerStorageChanged));

        private object containerItems;

        public IContainerStorage ContainerStorage
        {
            get { return (IContainerStorage)GetValue(ContainerStorageProperty); }
            set { SetValue(ContainerStorageProperty, value); }
        }

        private static void OnContainerStorageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContainerBoundComboBox)d).BindToContainer(e.NewValue as IContainerStorage);
        }

        private void BindToContainer(IContainerStorage storage)
        {
            // Only a list this control set itself is replaced.
            if (this.ItemsSource != null && !ReferenceEquals(this.ItemsSource, this.containerItems))
            {
                return;
            }

            this.containerItems = storage?.GetContainer<IMaterial>();
            if (this.containerItems != null && string.IsNullOrEmpty(this.DisplayMemberPath) && this.ItemTemplate == null)
            {
                this.DisplayMemberPath = nameof(IMaterial.Name);
            }

            this.ItemsSource = (System.Collections.IEnumerable)this.containerItems;
        }
    }
}

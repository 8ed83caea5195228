/*
 * Lists the single-check sections held in a data container storage. The ContainerStorage
 * dependency property inherits down the element tree, so a storage set on an ancestor reaches this
 * list. When its value changes, the list asks the storage for the container of ISingleCheckSection
 * items and binds that container as its ItemsSource.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CI.DataModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// Interaction logic for ProtocolSettingsControlListView.xaml
/// </summary>
public partial class ProtocolSettingsControlListView : System.Windows.Controls.ListView
{
    /// <summary>
    /// Identifies the ContainerStorage dependency property.
    /// Copy from DataStowageProperty changed to reflect GroupDescription in property IDataStorage.
    /// </summary>
    public static readonly DependencyProperty ContainerStorageProperty =
    WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(ProtocolSettingsControlListView),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnContainerStorageChange));

    static ProtocolSettingsControlListView()
    {
    }

    public ProtocolSettingsControlListView()
    {
        this.InitializeComponent();
    }
    #region Dependency properties definition
    /// <summary>
    /// Gets or sets ContainerStorage
    /// </summary>
    public IContainerStorage ContainerStorage
    {
        get { return (IContainerStorage)this.GetValue(ContainerStorageProperty); }
        set { this.SetValue(ContainerStorageProperty, value); }
    }
    #endregion

    private void UserControl_Checked(object sender, RoutedEventArgs e)
    {
        
    }

    private void UserControl_Unchecked(object sender, RoutedEventArgs e)
    {
        
    }

    private static void OnContainerStorageChange(object sender, DependencyPropertyChangedEventArgs e)
    {
        ProtocolSettingsControlListView pscl = sender as ProtocolSettingsControlListView;
        // Assigning the same storage object again does not trigger a rebind.
        if (e.NewValue != e.OldValue)
        {
            pscl.SetItemsSourceFromContStorage();
        }
    }

    private void SetItemsSourceFromContStorage()
    {
        // A null storage leaves the current ItemsSource as it is rather than clearing it.
        if (this.ContainerStorage == null)
            return;
        CI.DataModel.IContainer container = this.ContainerStorage.GetContainer(typeof(ISingleCheckSection), false);
        // A null container also leaves the previous ItemsSource in place.
        if (container == null)
            return;
        Binding bindingItems = new Binding();
        bindingItems.Source = container;
        // SetBinding replaces any earlier ItemsSource binding, so each storage change swaps in the
        // new container.
        this.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, bindingItems);
    }
}

/*
 * Provides a library dialog with two slots: contentControl1 holds a content control (a property
 * presenter) and contentControl2 holds a navigator. Whenever the dialog's DataContext changes, the
 * content's DataContext is rebound to the new context's ContainerStorage property. The Edit button
 * opens a modify dialog for the selected material, then resets it and reassigns it to the view
 * model. Dispose drops the container and detaches the DataContext handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Data;
using GALVENO.UI.StructModel.Libraries.MaterialLibraryControl;
using CI.DataModel;
using GALVENO.LibrariesPresentationControler;
using Unity;
using GALVENO.UI.Common;
using GALVENO.LibrariesPresentationControler.UserCtrlBase;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
  /// <summary>
  /// Interaction logic for LibraryDlg.xaml
  /// </summary>
  public partial class LibraryDlg12 : UserControl, IDisposable
  {
    /// <summary>
    /// The Inherits option lets every element inside the dialog read the storage set on it.
    /// </summary>
    public static readonly DependencyProperty ContainerStorageProperty =
      WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(LibraryDlg12),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

    private IUnityContainer container;
    private bool disposed = false;
    private object lastSelectedItem;

    public LibraryDlg12()
    {
      InitializeComponent();
      DataContextChanged += new DependencyPropertyChangedEventHandler(LibraryDlg12_DataContextChanged);
    }

    public LibraryDlg12(UserControl content, UserControl navigator, IUnityContainer container)
    {
      InitializeComponent();
      contentControl1.Content = content;
      contentControl2.Content = navigator;
      this.container = container;
      DataContextChanged += new DependencyPropertyChangedEventHandler(LibraryDlg12_DataContextChanged);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          container = null;
          // A new delegate instance still removes the handler, because delegate equality compares
          // the target and the method.
          DataContextChanged -= new DependencyPropertyChangedEventHandler(LibraryDlg12_DataContextChanged);
        }
        disposed = true;
      }
    }

    public IContainerStorage ContainerStorage
    {
      get
      {
        return (IContainerStorage)GetValue(ContainerStorageProperty);
      }
      set
      {
        SetValue(ContainerStorageProperty, value);
      }
    }


    private void LibraryDlg12_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // With the parameterless constructor no content is set, so no binding is made.
      if (contentControl1.Content != null)
      {
        Binding b = new Binding("ContainerStorage");
        b.Source = e.NewValue;
        // From here on, the content's DataContext follows the ContainerStorage value of the new
        // DataContext.
        BindingExpressionBase be2 = BindingOperations.SetBinding(contentControl1.Content as Control, DataContextProperty, b);
      }
    }

    private void EditButton_Click(object sender, RoutedEventArgs e)
    {
      MaterialLibraryVM vm = this.DataContext as MaterialLibraryVM;
      // Nothing happens without a MaterialLibraryVM or a selected material.
      if (vm?.SelectedMaterialType == null)
      {
        return;
      }
      Window owner = Window.GetWindow(this);
      // The dialog's result is not checked; the material is reset and reassigned whether or not
      // the edit was confirmed.
      bool? editSucessful = GetMaterialTypeInputDlgPresenter().CreateModifyDialog(container, vm.SelectedMaterialType, true, null, owner).ShowDialog();
      vm.SelectedMaterialType.ResetMaterial();
      var mat = vm.SelectedMaterialType;
      // Going through null makes the last assignment a change from null to the material, not a
      // repeat of the same value.
      vm.SelectedMaterialType = null;
      vm.SelectedMaterialType = mat;
      vm.MaterialName = "";
    }

    private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ListBox lb = sender as ListBox;
      // The first selection is only recorded and is not scrolled to.
      if (lastSelectedItem == null)
      {
        lastSelectedItem = lb.SelectedItem;
        return;
      }
      // The list scrolls only when the selection differs from the one recorded last.
      if (lb.SelectedItem != lastSelectedItem)
      {
        lastSelectedItem = lb.SelectedItem;
        lb.ScrollIntoView(lb.SelectedItem);
      }

    }
  }
}

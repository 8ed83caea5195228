/*
 * Opens a modal library window for picking a material, a cross-section or a profile sheet. The
 * requested interface type decides which view model and view are built. It returns the view
 * model's SelectedMaterialType once the window closes. The Unity container goes to the view models
 * and also supplies each PropertyPresenter. Any other type returns null without showing a window.
 */
using System;
using System.Collections.Generic;
using Unity;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using System.Windows;
using GALVENO.UI.StructModel.Libraries.MaterialLibraryControl;
using GALVENO.LibrariesPresentationControler;
using GALVENO.LibrariesPresentationControler.ProfileSheet;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
  public class LibraryController : ILibraryController, IUnitContainerReference
  {
    private IUnityContainer container;
    private CountryCode designCode;

    public LibraryController(IUnityContainer container, CountryCode designCode)
    {
      this.container = container;
      this.designCode = designCode;
    }

    /// <summary>
    /// Types are matched by exact equality, so an interface not listed here gets null. ShowDialog's
    /// result is never used, so the return value is whatever the view model holds when the window
    /// closes.
    /// </summary>
    public object ShowProjectLibraryDialog(Type type, IContainerStorage contStorage, object selectedItem = null, IEnumerable<Type> filter = null, Window owner = null)
    {
      if (owner == null)
      {
        // Without an owner, the application's main window owns the dialog.
        owner = Application.Current.MainWindow;
      }
      if (type == typeof(IMatConcrete) || type == typeof(IMatSteel) || type == typeof(IMatReinforcement) || type == typeof(IMaterial) ||
          type == typeof(IMatPrestressSteel))
      {
        // A non-null selectedItem must be an IMaterial, or this cast throws InvalidCastException.
        MaterialLibraryVM materialLibVM = new MaterialLibraryVM(type, (IMaterial)selectedItem, contStorage, container, filter, designCode );
        var propertyPresenter = container.Resolve<PropertyPresenter>();
        MaterialLibraryNavigator materialLibNavigator = new MaterialLibraryNavigator();
        // The navigator gets a single hint: an existing selection wins, then the container storage
        // for the generic IMaterial, else the specific material interface.
        if (selectedItem != null)
        {
          materialLibNavigator.SelectedItem = selectedItem as IMaterial;
          materialLibVM.SelectedMaterialType = (IMaterial)selectedItem;
        }
        else if (type == typeof(IMaterial))
        {
          materialLibNavigator.ContStorage = contStorage;
        }
        else
        {
          materialLibNavigator.MatType = type;
        }
        materialLibNavigator.LibraryType = type;
        propertyPresenter.ContainerStorage = contStorage;

        var dlg = new LibraryDlg12(propertyPresenter, materialLibNavigator, container);
        dlg.ContainerStorage = contStorage;

        dlg.DataContext = materialLibVM;
        // The material window has a fixed size of 920 by 620.
        Window wndMaterialLibDlg = new Window();
        wndMaterialLibDlg.Background = SystemColors.ControlBrush;
        wndMaterialLibDlg.Width = 920;
        wndMaterialLibDlg.Height = 620;
        wndMaterialLibDlg.Content = dlg;
        wndMaterialLibDlg.Owner = owner;
        wndMaterialLibDlg.ShowDialog();
        return materialLibVM.SelectedMaterialType;
      }
      else if (type == typeof(ICrossSection))
      {
        // The filter picks a default material only when it names exactly one kind. For example,
        // {IMatSteel} gives steel, while {IMatSteel, IMatConcrete}, an empty filter or null all
        // leave material null.
        bool isSteel = false;
        bool isConcrete = false;
        if (filter != null)
        {
          foreach (Type subT in filter)
          {
            Guid id = subT.GUID;
            if (id == typeof(IMatSteel).GUID)
            {
              isSteel = true;
            }
            id = subT.GUID;
            if (id == typeof(IMatConcrete).GUID)
            {
              isConcrete = true;
            }
          }
        }
        IMaterial material = null;
        if (isConcrete && !isSteel)
        {
          material = ModelFactory.CreateConcrete();
        }
        if (!isConcrete && isSteel)
        {
          material = ModelFactory.CreateSteel();
        }

        var cssVM = new CrossSectionLibraryVM(contStorage, container, this, material, designCode);
        if (selectedItem != null)
        {
          cssVM.SelectedMaterialType = (ICrossSection)selectedItem;
        }
        // Resolve is called twice, once for each property panel that CssPresentView receives.
        PropertyPresenter propModel = container.Resolve<PropertyPresenter>();
        propModel.ContainerStorage = contStorage;

        PropertyPresenter propModel2 = container.Resolve<PropertyPresenter>();
        propModel2.ContainerStorage = contStorage;
        System.Windows.Controls.UserControl uscc = new CssPresentView(new CssView(), propModel, propModel2);

        // Storage, container and this controller are passed on only when the view is also a
        // CssProjectLibraryControl.
        CssProjectLibraryControl clc = uscc as CssProjectLibraryControl;
        if (clc != null)
        {
          clc.ContStorage = contStorage;
          clc.Container = container;
          clc.LibraryController = this;
        }

        uscc.DataContext = cssVM;
        Window wndMaterialLibDlg = new Window();
        wndMaterialLibDlg.Background = SystemColors.WindowBrush;
        wndMaterialLibDlg.Content = uscc;
        wndMaterialLibDlg.Owner = owner;
        bool? retVal = wndMaterialLibDlg.ShowDialog();
        return cssVM.SelectedMaterialType;
      }
      else if (type == typeof(IProfileSheet))
      {
        // A null selectedItem passes through the cast as null; any other type that is not an
        // IProfileSheet throws.
        var profileSheetVM = new ProfileSheetLibraryVM((IProfileSheet)selectedItem, contStorage, container);
        PropertyPresenter propModel = container.Resolve<PropertyPresenter>();
        propModel.ContainerStorage = contStorage;
        // The presenter's own ContentControl becomes the window content and takes the profile
        // sheet view model as its DataContext.
        var dlg1 = propModel.ContentControl;
        dlg1.DataContext = profileSheetVM;

        Window wndProfileSheetLibDlg = new Window();
        wndProfileSheetLibDlg.Content = dlg1;
        wndProfileSheetLibDlg.Owner = owner;
        bool? retVal = wndProfileSheetLibDlg.ShowDialog();
        return profileSheetVM.SelectedMaterialType;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Exposes the container for IUnitContainerReference.
    /// </summary>
    public IUnityContainer Container
    {
      get { return container; }
    }
  }
}

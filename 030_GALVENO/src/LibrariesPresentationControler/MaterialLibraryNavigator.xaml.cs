/*
 * A WPF control for picking steel, concrete, reinforcement or prestressing-steel materials through
 * toggle buttons grouped in expanders. Selecting, expanding, highlighting and disabling all go
 * through one AutoExpandController, which the constructor builds over explorerBar. Callers choose
 * a button from a material instance, an interface type or a storage container, or disable the
 * buttons that don't match a type. Button clicks and expander events go back to the same
 * controller.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.LibrariesPresentationControler
{
  /// <summary>
  /// Interaction logic for MaterialLibraryNavigator.xaml
  /// </summary>
  public partial class MaterialLibraryNavigator : UserControl
  {
    #region Variables
    
    public GALVENO.UI.AutoExpandController Controler;
    #endregion

    #region Constructors
    
    public MaterialLibraryNavigator()
    {
      InitializeComponent();
      Controler = new GALVENO.UI.AutoExpandController(explorerBar);

      // Starts with the first expander, index 0, expanded, active and highlighted.
      Controler.Expand(0);
      Controler.SetActive(0);
      Controler.SetHot(0);
    }
    #endregion

    public void SetActiveMaterial(IMaterial material)
    {
      // The checks don't exclude each other, so a material that implements several of these
      // interfaces gets one SetActive call per match, in this order.
      if (material is IMatSteel)
        Controler.SetActive(btnSteelEN);
      if (material is IMatConcrete)
        Controler.SetActive(btnConcreteEN);
      if (material is IMatReinforcement)
        Controler.SetActive(btnReinfEN);
      if (material is IMatPrestressSteel)
        Controler.SetActive(btnPrestressEN);
    }

    public void SetActiveMaterial(Type typeMaterial)
    {
      // Only exact type equality counts, so a concrete class or a derived interface matches
      // nothing and changes nothing.
      if (typeMaterial == typeof(IMatSteel))
        Controler.SetActive(btnSteelEN);
      if (typeMaterial == typeof(IMatConcrete))
        Controler.SetActive(btnConcreteEN);
      if (typeMaterial == typeof(IMatReinforcement))
        Controler.SetActive(btnReinfEN);
      if (typeMaterial == typeof(IMatPrestressSteel))
        Controler.SetActive(btnPrestressEN);
    }

    public void SetAnyActiveMaterial(CI.DataModel.IContainerStorage container)
    {
      // Only the first material decides between concrete and steel. If it is neither, or the
      // container is empty and m is null, reinforcement is tried next and then prestressing steel.
      // If nothing matches, nothing becomes active.
      var m = container.GetContainer<IMaterial>().FirstOrDefault();
      if (m is IMatConcrete)
      {
        Controler.SetActive(btnConcreteEN);
        return;
      }

      if (m is IMatSteel)
      {
        Controler.SetActive(btnSteelEN);
        return;
      }

      if (container.GetContainer<IMatReinforcement>().Count() > 0)
      {
        Controler.SetActive(btnReinfEN);
        return;
      }


      if (container.GetContainer<IMatPrestressSteel>().Count() > 0)
      {
        Controler.SetActive(btnPrestressEN);
        return;
      }
    }

    public void DisableNoMaterialType(Type typeMaterial)
    {
      // IMaterial, or any type not listed below, disables no button.
      if (typeMaterial != typeof(IMaterial))
      {

        if (typeMaterial == typeof(IMatConcrete))
        {
          Controler.Disable(btnSteelEN);
          Controler.Disable(btnReinfEN);
          Controler.Disable(btnPrestressEN);
          return;
        }
        if (typeMaterial == typeof(IMatSteel))
        {
          Controler.Disable(btnConcreteEN);
          Controler.Disable(btnReinfEN);
          Controler.Disable(btnPrestressEN);
          return;
        }
        if (typeMaterial == typeof(IMatReinforcement))
        {
          Controler.Disable(btnConcreteEN);
          Controler.Disable(btnSteelEN);
          Controler.Disable(btnPrestressEN);
          return;
        }
        if (typeMaterial == typeof(IMatPrestressSteel))
        {
          Controler.Disable(btnConcreteEN);
          Controler.Disable(btnSteelEN);
          Controler.Disable(btnReinfEN);
        }
      }

    }

    private void ToggleButton_Click_1(object sender, RoutedEventArgs e)
    {
      Controler.SetActive(sender as ToggleButton);
    }

    private void Expander_Expanded(object sender, RoutedEventArgs e)
    {
      // Marking the event handled stops it from bubbling to outer handlers.
      e.Handled = true;

      // This event can fire while InitializeComponent runs, before Controler has been assigned.
      if (Controler != null)
      {
        Controler.Expand(sender as FrameworkElement);
      }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Once the control is loaded, this reapplies the layout and highlight for the expander the
      // controller currently tracks.
      Controler.Adjust(Controler.ExpanderIdx);
      Controler.SetHot(Controler.ExpanderIdx);
    }
  }

}

/*
 * A ribbon tab implementing IUpdateVisibility whose state comes from a SingleCheckViewModel data
 * context. UpdateVisibility shows the LoadForces group only for staged sections and enables it
 * only when IsStandAloneRCS is true. It shows the internal-force recalculation group only for
 * standard slabs.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;
using GALVENO.ConcServicePresentation.Helpers;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.StressLosses;
using GALVENO.ConcServicePresentation.Windows;
using GALVENO.Concrete.SingleCheckProject;
 
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
  /// <summary>
  /// Interaction logic for Forces.xaml
  /// </summary>
  public partial class Forces : RibbonTabItem, IUpdateVisibility
  {
    public Forces()
    {
      InitializeComponent();
    }

    public void UpdateVisibility()
    {

      
      // With any other data context, the method leaves every control unchanged.
      if (DataContext is SingleCheckViewModel)
     {
       SingleCheckViewModel scvm = DataContext as SingleCheckViewModel;
       if (scvm.SelectedSingleCheckSection != null && scvm.SelectedSingleCheckSection is IStagedSection)
       {
         LoadForces.Visibility = System.Windows.Visibility.Visible;
       }
       else
       {
         LoadForces.Visibility = System.Windows.Visibility.Collapsed;
       }

       // The enabled state is set separately from visibility, so a collapsed group can still be
       // enabled.
       LoadForces.IsEnabled = scvm.IsStandAloneRCS;

       // A null selection is not IStandardSlab, so the group collapses when nothing is selected.
       RecalcIntForcesGroup.Visibility = scvm.SelectedSingleCheckSection is IStandardSlab? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

     }
    }
  }
}

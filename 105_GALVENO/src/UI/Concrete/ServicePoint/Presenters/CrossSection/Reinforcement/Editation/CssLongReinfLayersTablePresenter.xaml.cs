/*
 * A DataGrid subclass whose setup lives in its paired XAML markup, which the constructor loads.
 */
using System.Windows.Controls;
using CI.BasicTypes.Basic;
using CI.CommonUI;
using GALVENO.WC.GridClasses.Composite;
using GALVENO.WC.ValueBinding;
using AppRes = GALVENO.UI.Concrete.ServicePoint.ConcServicePresAppRes;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
  /// <summary>
  /// Interaction logic for CssLongReinfLayersTablePresenter.xaml
  /// </summary>
  public partial class CssLongReinfLayersTablePresenter : DataGrid
  {
    #region constructors
    public CssLongReinfLayersTablePresenter()
      : base()
    {
      // Loads the markup. Code added to the constructor should come after this call, since
      // anything declared in XAML exists only once it has run.
      InitializeComponent();
    }
    #endregion constructors
  }
}
